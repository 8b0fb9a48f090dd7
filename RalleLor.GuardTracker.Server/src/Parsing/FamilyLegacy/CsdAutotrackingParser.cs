/*
 * Decodes a "GPSTRACK=" packet into autotracking settings. ParseInternal turns the first four hex
 * characters of the data into two bytes. ParseAutotracking splits those bytes into a period with
 * its time unit, a transport and an on/off flag. The result is attached to a new CsdIncomingInfo.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    class CsdAutotrackingParser : CsdParserBase
    {
        /// <summary>
        /// Exactly six hex digits must follow the header, ended by a carriage return; any other
        /// length does not match.
        /// </summary>
        static readonly Regex primaryRegex = new Regex(
            @"^(?<packet>GPSTRACK=[0-9a-fA-F]{6})\r");

        public CsdAutotrackingParser()
        {
        }

        public override string Header
        {
            get { return "GPSTRACK="; }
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

        private void ParsePeriod(byte value, out int period, out TimeUnits timeUnits)
        {
            // Bits 7-6 select the unit: 0 is seconds, 1 is minutes and 2 is hours, while 3 leaves
            // the out-of-range value -1.
            byte last2bits = (byte)(value >> 6);

            timeUnits = (TimeUnits)(-1);
            if (last2bits == 0)
                timeUnits = TimeUnits.Seconds;

            if (last2bits == 1)
                timeUnits = TimeUnits.Minutes;

            if (last2bits == 2)
                timeUnits = TimeUnits.Hours;

            byte[] bytes = new byte[1];
            // BitArray indexes bits from the least significant one, so clearing indexes 6 and 7
            // keeps the low six bits and gives a period of 0 to 63. Example: 0x4A yields unit 1
            // (minutes) and period 10.
            BitArray array = new BitArray(new byte[] { value });

            array.Set(6, false);
            array.Set(7, false);
            array.CopyTo(bytes, 0);

            period = bytes[0];
        }

        private AutotrackingIncomingInfo ParseAutotracking(byte[] bytes)
        {
            int period;
            TimeUnits timeUnit;

            ParsePeriod(bytes[0], out period, out timeUnit);

            BitArray bits = new BitArray(new byte[] { bytes[1] });

            // Bit 0 of the second byte chooses GPRS when set and GSM otherwise; bit 1 is the
            // autotracking flag.
            Transport transport = bits[0] ? Transport.GPRS : Transport.GSM;
            bool autotracking = bits[1];

            return new AutotrackingIncomingInfo(autotracking, transport, period, timeUnit);
        }

        protected override CsdIncomingInfo ParseInternal(String header, String data, String footer, String rawData, IUnit unit, Direction connectionDirection)
        {
            // Substring throws if data has fewer than four characters, and byte.Parse throws on
            // non-hex digits; only characters 0 to 3 are read.
            byte[] bytes = new byte[] { byte.Parse(data.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
                                        byte.Parse(data.Substring(2, 2), System.Globalization.NumberStyles.HexNumber)};

            AutotrackingIncomingInfo result = ParseAutotracking(bytes);

            CsdIncomingInfo csdIncomingInfo = new CsdIncomingInfo(rawData, IsEncrypted);

            csdIncomingInfo.AutotrackingInfo = result;
            return csdIncomingInfo;
        }
    }
}
