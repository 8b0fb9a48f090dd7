/*
 * Parses encrypted packets with header "09" using the CsdInfoParser_07 logic unchanged; only the
 * header, the pattern and the encryption flag differ.
 */
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    class CsdInfoEncryptedParser_09 : CsdInfoParser_07
    {
        /// <summary>
        /// Singleline lets the body span line breaks, and the greedy .+ runs to the last "END\r" in
        /// the input.
        /// </summary>
        static readonly Regex primaryRegex = new Regex(
            @"^(?<packet>09.+)END\r", RegexOptions.Singleline);

        public CsdInfoEncryptedParser_09()
        {
        }

        public override string Header
        {
            get { return "09"; }
        }

        protected override Regex PrimaryRegex
        {
            get { return primaryRegex; }
        }

        protected override bool IsEncrypted
        {
            get { return true; }
        }
    }
}
