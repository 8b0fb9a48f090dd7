namespace RalleLor.GuardTracker.Server.Parsing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NLog;
    using RalleLor.GuardTracker.Common;
    using RalleLor.GuardTracker.Common.Extensions;
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
    using RalleLor.GuardTracker.Common.Utils;
    using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
    using RalleLor.GuardTracker.Server.Licensing;
    using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
    using RalleLor.GuardTracker.Server.Parsing.FamilyLegacy;
    using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
    using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

    /// <summary>
    /// Entry point of the parsing: picks the parsers that fit the transport and the unit's
    /// protocols, and turns what they cannot read into the invalid results the loggers know: no
    /// parser takes the packet or a parser rejects it (ParseException) - InvalidIncomingInfo (for
    /// Modbus, which the log has no such text for, ErrorIncomingInfo); no key for the device -
    /// InvalidLicenseIncomingInfo; any other failure while reading - ErrorIncomingInfo.
    /// </summary>
    internal static class ParseHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// SMS parsers in the order they are tried; the legacy info parser takes any text, so it
        /// comes last.
        /// </summary>
        private static readonly Parser[] smsParsers =
        {
            new SmsGeoParser_03(),
            new SmsGeoEncryptedParser_04(),
            new FamilyBinary.SmsInfoParser(),
            new FamilyLegacy.SmsInfoParser(),
        };

        /// <summary>
        /// Data-call parsers every exchange knows; a task may put its own in front of them.
        /// </summary>
        private static readonly CsdParser[] csdParsers =
        {
            new CsdInfoParser_03(),
            new CsdInfoParser_07(),
            new CsdInfoEncryptedParser_09(),
            new CsdGeoParser_06(),
            new CsdGeoEncryptedParser_08(),
            new CsdAutotrackingParser(),
            new CsdRegistratorParser(),
            new CsdInfoParser(),
        };

        private static readonly TcpInfoParser tcpParser = new TcpInfoParser();
        private static readonly RelayProtoTcpInfoParser relayProtoTcpParser = new RelayProtoTcpInfoParser();
        private static readonly ModbusInfoParser modbusParser = new ModbusInfoParser();

        public static VoiceCallIncomingInfo ParseVoiceCallMessage(VoiceCallMessage message)
        {
            var info = new VoiceCallIncomingInfo();
            switch (message)
            {
                case VoiceCallMessage.Arm:
                    info.Events.Add(new ArmEvent());
                    break;
                case VoiceCallMessage.Disarm:
                    info.Events.Add(new DisarmEvent());
                    break;
                case VoiceCallMessage.Alarm:
                    info.Events.Add(new AlarmCallEvent());
                    break;
                case VoiceCallMessage.TestFail:
                    info.Events.Add(new TestVoiceCallFailEvent());
                    break;
                case VoiceCallMessage.TestOk:
                    info.Events.Add(new TestVoiceCallOkEvent());
                    break;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(message);
            }
            return info;
        }

        public static IncomingInfoBase ParseSms(string text, IUnit unit, ILicense license)
        {
            var parameters = new ParserParameters(unit, license, null, null);
            return ParseFirst(GetCompatibleParsers(smsParsers, unit.Device.GetFeatures()), text, parameters, Transport.Sms);
        }

        /// <summary>
        /// A failed or unread data-call packet is reported as GSM data.
        /// </summary>
        public static IncomingInfoBase ParseCsd(string packet, Parser[] parsers, IUnit unit, ILicense license, Direction connectionDirection)
        {
            var parameters = new ParserParameters(unit, license, connectionDirection, null);
            return ParseFirst(GetCompatibleCsdParsers(parsers, unit.Device.GetFeatures()), packet, parameters, Transport.Gsm);
        }

        /// <summary>
        /// Reads a message of a unit not known yet (hello, authentication, device info): the result
        /// is real only when it carries the device info.
        /// </summary>
        public static IncomingInfoBase ParseTcp(byte[] data, bool encrypted, bool relayProto)
        {
            return RequireDeviceInfo(ParseTcp(data, encrypted, relayProto, null));
        }

        public static IncomingInfoBase ParseTcp(byte[] data, bool encrypted, bool relayProto, IUnit unit)
        {
            Parser parser = relayProto ? (Parser)relayProtoTcpParser : tcpParser;
            string rawData = TcpInfoParser.DataEncoding.GetString(data);
            return ParseOne(parser, rawData, new ParserParameters(unit, null, null, encrypted), Transport.Tcp);
        }

        /// <summary>
        /// The configuration read from the device, kept whole for the unit.
        /// </summary>
        public static IncomingInfoBase ParseTcpConfiguration(byte[] data, bool encrypted)
        {
            return new TcpIncomingInfo(TcpInfoParser.DataEncoding.GetString(data), encrypted) { Configuration = data };
        }

        public static IncomingInfoBase ParseModbus(byte[] data, bool encrypted)
        {
            return RequireDeviceInfo(ParseModbus(data, encrypted, null));
        }

        public static IncomingInfoBase ParseModbus(byte[] data, bool encrypted, IUnit unit)
        {
            string rawData = ModbusInfoParser.DataEncoding.GetString(data);
            return ParseOne(modbusParser, rawData, new ParserParameters(unit, null, null, encrypted), Transport.Modbus);
        }

        public static IncomingInfoBase ParseModbusConfiguration(byte[] data, bool encrypted)
        {
            return new ModbusIncomingInfo(ModbusInfoParser.DataEncoding.GetString(data), encrypted) { Configuration = data };
        }

        /// <summary>
        /// Accepts a data-call answer that one of the parsers fitting the device can read.
        /// </summary>
        public static IPrimaryValidator GetCompatiblePrimaryValidator(Parser[] parsers, DeviceFeatures features)
        {
            return new PrimaryModemValidator(GetCompatibleCsdParsers(parsers, features).OfType<IPrimaryValidator>().ToArray());
        }

        /// <summary>
        /// The task's own parsers (null: none) in front of the common ones, those the device speaks.
        /// </summary>
        private static Parser[] GetCompatibleCsdParsers(Parser[] parsers, DeviceFeatures features)
        {
            IEnumerable<Parser> all = parsers == null ? csdParsers : parsers.Concat(csdParsers);
            return GetCompatibleParsers(all, features);
        }

        private static Parser[] GetCompatibleParsers(IEnumerable<Parser> parsers, DeviceFeatures features)
        {
            return parsers.Where(parser => features.IsProtocolSupported(parser.ProtocolFamily)).ToArray();
        }

        private static IncomingInfoBase ParseFirst(Parser[] parsers, string packet, IParserParameters parameters, Transport transport)
        {
            foreach (var parser in parsers)
            {
                IncomingInfoBase info = ParseOne(parser, packet, parameters, transport);
                if (info != null)
                    return info;
            }
            return Unrecognized(transport, packet);
        }

        /// <summary>
        /// Null when the parser does not take the packet.
        /// </summary>
        private static IncomingInfoBase ParseOne(Parser parser, string packet, IParserParameters parameters, Transport transport)
        {
            try
            {
                return parser.Parse(packet, parameters);
            }
            catch (GuardTrackerLicenseException ex)
            {
                logger.Warn(ex.Message);
                return new InvalidLicenseIncomingInfo(transport, ex.Imei, packet);
            }
            catch (ParseException ex)
            {
                logger.Warn(ex, "{0} rejected the packet", parser.GetType().Name);
                return Unrecognized(transport, packet);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "{0} failed on the packet", parser.GetType().Name);
                return new ErrorIncomingInfo(transport, packet);
            }
        }

        private static IncomingInfoBase RequireDeviceInfo(IncomingInfoBase info)
        {
            if (info is RealIncomingInfo realInfo && realInfo.DeviceInfo == null)
                return Unrecognized(info.Transport, info.RawData);
            return info;
        }

        private static IncomingInfoBase Unrecognized(Transport transport, string rawData)
        {
            if (transport == Transport.Modbus)
                return new ErrorIncomingInfo(transport, rawData);
            return new InvalidIncomingInfo(transport, rawData);
        }
    }
}
