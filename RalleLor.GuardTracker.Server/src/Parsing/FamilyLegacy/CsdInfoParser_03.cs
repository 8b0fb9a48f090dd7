/*
 * Parses unencrypted "03" packets with the CsdInfoParser_07 logic. It differs in having a hex-only
 * body ended by a carriage return, no footer, and power voltage reported as unsupported.
 */
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    class CsdInfoParser_03 : CsdInfoParser_07
    {
        /// <summary>
        /// Unlike the encrypted "09" form, the body must be hex digits only and ends at the first
        /// carriage return, with no END marker.
        /// </summary>
        static readonly Regex primaryRegex = new Regex(
            @"^(?<packet>03[0-9a-fA-F]+)\r");

        public CsdInfoParser_03()
        {
        }

        public override string Header
        {
            get { return "03"; }
        }

        protected override Regex PrimaryRegex
        {
            get { return primaryRegex; }
        }

        protected override int FooterLength
        {
            get { return 0; }
        }

        protected override bool IsEncrypted
        {
            get { return false; }
        }

        protected override bool IsPowerVoltageSupported
        {
            get { return false; }
        }
    }
}
