/*
 * Parses an unencrypted "CONTROL=" packet whose hex data is read as a single byte. That byte is
 * passed to the base class's output and arm decoders, and both results go into one
 * CsdIncomingInfo.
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
    class CsdControlOutputsParser : CsdParserBase
    {
        /// <summary>
        /// The header is followed by one or more hex digits up to a carriage return, and there is
        /// no footer.
        /// </summary>
        static readonly Regex primaryRegex = new Regex(
            @"^(?<packet>CONTROL=[0-9a-fA-F]+)\r");

        public CsdControlOutputsParser()
        {
        }

        public override string Header
        {
            get { return "CONTROL="; }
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

        protected byte GetByte(string data)
        {
            // The whole data string is parsed as one value, so more than two significant hex
            // digits, such as "1FF", overflow a byte and throw.
            byte bytedata = byte.Parse(data, System.Globalization.NumberStyles.HexNumber);
            return bytedata;
        }

        protected override CsdIncomingInfo ParseInternal(String header, String data, String footer, String rawData, IUnit unit, Direction connectionDirection)
        {
            byte bytedata = GetByte(data);

            CsdIncomingInfo csdIncomingInfo = new CsdIncomingInfo(rawData, IsEncrypted);
            // unit must not be null, since its Device is read here.
            csdIncomingInfo.OutputsInfo.AddRange(ParseOutputs(bytedata, unit.Device));
            csdIncomingInfo.ArmInfo = ParseArm(bytedata);

            return csdIncomingInfo;
        }
    }
}
