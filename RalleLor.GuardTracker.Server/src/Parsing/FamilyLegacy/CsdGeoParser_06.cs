/*
 * Decodes 06 geo packets. The regex accepts text starting with 06 and ending in END and a carriage
 * return. ParseInternal then wraps GeoParser's reading of the data section in a CsdIncomingInfo
 * marked as not encrypted. The 08 encrypted subclass overrides the header, regex, footer length,
 * encryption flag and IMEI extraction, and inherits ParseInternal unchanged.
 */
using System;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    class CsdGeoParser_06 : CsdParserBase
    {
        /// <summary>
        /// Singleline lets "." match newlines inside the packet body up to the END marker.
        /// </summary>
        static readonly Regex primaryRegex = new Regex(@"^(?<packet>06.+)END\r", RegexOptions.Singleline);

        public CsdGeoParser_06()
        {
        }

        public override String Header
        {
            get { return "06"; }
        }

        protected override Regex PrimaryRegex
        {
            get { return primaryRegex; }
        }

        /// <summary>
        /// The footer is the IMEI followed by one extra character, which ExtractImei removes.
        /// </summary>
        protected override int FooterLength
        {
            get { return 16; }
        }

        protected override bool IsEncrypted
        {
            get { return false; }
        }

        protected override string ExtractImei(string footer)
        {
            // Drops the final character, so a 16-character footer yields a 15-character IMEI; an
            // empty footer makes Substring throw.
            return footer.Substring(0, footer.Length - 1);
        }

        protected override CsdIncomingInfo ParseInternal(String header, String data, String footer, String rawData, IUnit unit, Direction connectionDirection)
        {
            // IsEncrypted is read through the virtual property, so the 08 subclass gets true here
            // without overriding this method.
            CsdIncomingInfo csdIncomingInfo = new CsdIncomingInfo(rawData, IsEncrypted);
            csdIncomingInfo.GeoInfo = GeoParser.Parse(data);

            return csdIncomingInfo;
        }
    }
}
