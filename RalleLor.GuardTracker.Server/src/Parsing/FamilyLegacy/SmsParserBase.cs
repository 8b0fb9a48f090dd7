/*
 * Shared parse flow for SMS parsers of the first protocol family. Parse rejects packets without
 * the subclass Header, then lets the subclass Split the packet into lines and an IMEI. When
 * IsEncrypted is set, it decrypts the first line with that IMEI's key, then hands the lines to
 * ParseInternal. Subclasses supply those four members, while the base fixes family and transport.
 */
using System;
using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    internal abstract class SmsParserBase : Parser
    {
        protected const int imeiLength = 15;

        protected abstract bool IsEncrypted { get; }

        public abstract string Header { get; }

        protected abstract void Split(string packet, out string[] lines, out string imei);

        protected abstract SmsIncomingInfo ParseInternal(string packet, string[] lines, IUnit unit);

        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.Protocol1; }
        }

        public override Transport Transport
        {
            get { return Transport.Sms; }
        }

        private string Decrypt(string data, byte[] key)
        {
            // Drops the first and last characters and puts commas back around the result, so
            // ",XYZ," is decrypted as "XYZ" and returned comma-wrapped. CryptoUtils.Decrypt
            // changes the buffer in place, which is why that same buffer is read back. A line
            // shorter than two characters makes Substring throw.
            byte[] decrypted = Encoding.ASCII.GetBytes(data.Substring(1, data.Length - 2));

            CryptoUtils.Decrypt(key, decrypted);

            return ',' + Encoding.ASCII.GetString(decrypted) + ',';
        }

        public override IncomingInfoBase Parse(string packet, IParserParameters parserParameters)
        {
            // A null Header accepts every packet, while a wrong header yields null rather than an
            // error result.
            if (Header != null && !packet.StartsWith(Header))
                return null;
            string imei;
            string[] lines;
            Split(packet, out lines, out imei);

            if (IsEncrypted)
            {
                // Either a missing key source or a null key for this IMEI throws the licence
                // exception carrying the IMEI.
                if (parserParameters.KeySource == null)
                    throw new GuardTrackerLicenseException(imei);

                byte[] key = parserParameters.KeySource[imei];
                if (key == null)
                    throw new GuardTrackerLicenseException(imei);

                // Only the first line is decrypted; the other lines pass through as Split produced
                // them.
                lines[0] = Decrypt(lines[0], key);
            }

            return ParseInternal(packet, lines, parserParameters.Unit);
        }
    }
}
