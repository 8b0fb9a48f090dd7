/*
 * Parses CSD-family packets whose layout is a fixed header, a data part and a fixed-length footer.
 * Parse checks the header, cuts the packet into these three parts and, for encrypted variants,
 * decrypts the data with a key looked up by the identifier taken from the footer. It then hands
 * all parts to the subclass's ParseInternal. Validation is separate: ValidateDataCore matches
 * PrimaryRegex and sends its "packet" group to the checksum check. The static helpers read output
 * states and the arm flag from bits of a data byte for subclasses.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    internal abstract class CsdParserBase : CsdParser
    {
        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.CSD; }
        }

        public abstract string Header { get; }

        protected abstract Regex PrimaryRegex { get; }

        protected abstract int FooterLength { get; }

        #region CODING

        protected abstract bool IsEncrypted { get; }

        #region HELPERS

        private void Split(string packet, out string header, out string data, out string footer)
        {
            header = packet.Substring(0, Header.Length);
            // The data length is whatever is left between header and footer, e.g. "GPSREG=1A" with
            // a 7-char header and footer length 0 gives data "1A"; a packet shorter than header
            // plus footer makes Substring throw.
            data = packet.Substring(Header.Length, packet.Length - Header.Length - FooterLength);
            footer = packet.Substring(Header.Length + data.Length, FooterLength);
        }

        private string Decrypt(string data, byte[] key)
        {
            // The decrypted text is read back from the same byte array that was passed to
            // CryptoUtils.Decrypt.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);
            CryptoUtils.Decrypt(key, bytes);
            return System.Text.Encoding.ASCII.GetString(bytes);
        }

        protected virtual string ExtractImei(string footer)
        {
            return footer;
        }

        #endregion

        #endregion

        #region PARSING

        #region HELPERS

        protected static OutputIncomingInfo[] ParseOutputs(byte dataByte, IDevice device)
        {
            List<OutputIncomingInfo> outputs = new List<OutputIncomingInfo>();

            // Bit n (0 to 6) gives the state of output number n + 1, so 0x05 marks outputs 1 and 3
            // active; numbers the device has no output for are skipped, and bit 7 is left to
            // ParseArm.
            for (int number = 0; number < 7; number++)
            {
                IOutput output = device.GetOutputByNumber(number + 1);
                if (output == null)
                    continue;

                bool active = (dataByte & (1 << number)) != 0;
                outputs.Add(new OutputIncomingInfo(output.Number, active));
            }

            return outputs.ToArray();
        }

        protected static ArmIncomingInfo ParseArm(byte data)
        {
            // Shift binds tighter than &, so this tests bit 7 (0x80): 0x85 gives armed, 0x05 not
            // armed.
            return new ArmIncomingInfo((data & 1 << 7) > 0);
        }

        #endregion

        #region MAIN

        public override IncomingInfoBase Parse(string packet, IParserParameters parserParameters)
        {
            // A packet with another header yields null rather than an exception.
            if (!packet.StartsWith(Header))
                return null;

            Split(packet, out string header, out string data, out string footer);
            if (IsEncrypted)
            {
                string imei = ExtractImei(footer);
                // Both a missing key source and a null key for this identifier raise the license
                // exception, so encrypted data is never parsed without a key.
                if (parserParameters.KeySource == null)
                    throw new GuardTrackerLicenseException(imei);
                byte[] key = parserParameters.KeySource[imei];
                if(key == null)
                    throw new GuardTrackerLicenseException(imei);
                data = Decrypt(data, key);
            }
            return ParseInternal(header, data, footer, packet, parserParameters.Unit, parserParameters.ConnectionDirection.Value);
        }

        protected abstract CsdIncomingInfo ParseInternal(string header, string data, string footer, string rawData, IUnit unit, Direction connectionDirection);

        protected override string ValidateDataCore(string data)
        {
            // Without a regex match the result is null; otherwise the checksum check on the
            // "packet" group decides what is returned.
            Match match = PrimaryRegex.Match(data);
            if (match.Success)
                return MiscUtils.CheckDataChecksum(match.Result("${packet}"));
            return null;
        }

        #endregion

        #endregion
    }
}
