/*
 * Handles unencrypted "GPSREG=" packets with no footer, whose data is one hex settings byte
 * holding the registrator's period and time unit.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    internal class CsdRegistratorParser : CsdParserBase
    {
        /// <summary>
        /// The packet group is the header and four hex digits; the closing carriage return must
        /// follow but is left out of the group.
        /// </summary>
        private static readonly Regex primaryRegex = new Regex(@"^(?<packet>GPSREG=[0-9a-fA-F]{4})\r");

        public override string Header { get { return "GPSREG="; } }

        protected override Regex PrimaryRegex { get { return primaryRegex; } }

        protected override int FooterLength { get { return 0; } }

        protected override bool IsEncrypted { get { return false; } }

        private RegistratorIncomingInfo ParseRegistrator(byte data)
        {
            // BitArray index 0 is the least significant bit, so bit 6 is 0x40; clearing bits 6 and
            // 7 leaves a period of 0 to 63. For 0x4A: bit 6 set gives minutes, and 0x0A gives
            // period 10; a period of 0 marks the registrator inactive.
            BitArray bits = new BitArray(new byte[] { data });

            TimeUnits timeUnits = bits[6] ? TimeUnits.Minute : TimeUnits.Second;
            bits[6] = false;
            bits[7] = false;
            byte[] periodBytes = new byte[1];
            bits.CopyTo(periodBytes, 0);
            int period = periodBytes[0];

            bool active = period != 0; 
            return new RegistratorIncomingInfo(active, period, timeUnits);
        }

        protected override CsdIncomingInfo ParseInternal(string header, string data, string footer, string rawData, IUnit unit, Direction connectionDirection)
        {
            // The validator has cut the two checksum digits off the four, so data is the one
            // settings byte.
            byte codes = Byte.Parse(data, NumberStyles.HexNumber);
            RegistratorIncomingInfo registratorInfo = ParseRegistrator(codes);

            return new CsdIncomingInfo(rawData, IsEncrypted) { RegistratorInfo = registratorInfo };
        }
    }
}
