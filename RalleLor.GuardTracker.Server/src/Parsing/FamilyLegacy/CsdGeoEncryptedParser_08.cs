/*
 * Recognizes packets that start with 08 and end with END and a carriage return. All geo decoding
 * comes from the inherited CsdGeoParser_06.ParseInternal, so only the header, footer length,
 * encryption flag and IMEI extraction differ here.
 */
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    /// <summary>
    /// Encrypted form of the 06 GEO packet; the footer is 15 characters and is the IMEI itself.
    /// </summary>
    class CsdGeoEncryptedParser_08 : CsdGeoParser_06
    {
        static readonly Regex primaryRegex = new Regex(
            @"^(?<packet>08.+)END\r", RegexOptions.Singleline);

        public CsdGeoEncryptedParser_08()
        {
        }

        public override string Header
        {
            get { return "08"; }
        }

        protected override Regex PrimaryRegex
        {
            get { return primaryRegex; }
        }

        protected override int FooterLength
        {
            get { return 15; }
        }

        /// <summary>
        /// The inherited ParseInternal reads IsEncrypted through this override, so every result
        /// built for an 08 packet is marked encrypted.
        /// </summary>
        protected override bool IsEncrypted
        {
            get { return true; }
        }

        /// <summary>
        /// Replaces the base trimming of the last footer character, so the 15-character footer
        /// comes back unchanged.
        /// </summary>
        protected override string ExtractImei(string footer)
        {
            return footer;
        }
    }
}
