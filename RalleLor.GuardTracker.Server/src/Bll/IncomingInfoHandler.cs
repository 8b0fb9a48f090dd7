/*
 * Takes in what tracked units send: GSM calls, SMS, CSD packets, TCP and Modbus frames, and test
 * voice-call results. Each public entry point returns early in demo mode and opens a server data
 * session. It then resolves the unit by mobile number, IMEI or id, turns away unknown or blocked
 * senders, parses the payload with ParseHelper and passes the result to HandleIncomingInfo. That
 * shared tail logs the message and, for a known unit, syncs the unit manager, notifies
 * responsibles and records a geo point. The TCP and Modbus handshake methods also look up a
 * per-IMEI key and report a missing one as invalid-license info.
 */
using System;
using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Extensions;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.Notifications;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;
using RalleLor.GuardTracker.Server.Communications.Gsm;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Utils;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Extensions;

namespace RalleLor.GuardTracker.Server.Bll
{
    internal static class IncomingInfoHandler
    {
        /// <summary>
        /// Decides what happens to a ringing call. Unknown callers, blocked units and unexpected
        /// modes only produce a log record. Voice calls are handled later on the executor. Data
        /// calls are decided right away.
        /// </summary>
        public static void HandleIncomingCall(AsyncSequentialExecutor executor, ObjectId modemId, IncomingCallEventArgs args)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElements<IUnit>().GetUnitByMobile(args.CallInfo.Phone);
                // The modem is read before any checks but is used only by the voice and data
                // branches.
                var modem = session.GetElement<IModem>(modemId);

                if (unit == null)
                {
                    // The number and mode are copied into locals so the queued lambda uses only
                    // plain values, not objects read through a session that the using block
                    // disposes, possibly before the work runs.
                    var number = args.CallInfo.Phone;
                    var callMode = args.CallInfo.Mode;
                    // Both ids are ObjectId.DontCare because no unit matched the caller's number.
                    executor.Enqueue(() => LogHelper.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.UnknownPhoneCall), number, callMode.ConvertToString().ToLower()), RecordType.Info));
                    return;
                }

                if (unit.Blocked)
                {
                    // Same capture pattern as above: only the id and mode go into the deferred log
                    // call.
                    var unitId = unit.Id;
                    var callMode = args.CallInfo.Mode;
                    executor.Enqueue(() => LogHelper.AddRecord(unitId, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.BlockedPhoneCall), callMode.ConvertToString().ToLower()), RecordType.Info));
                    return;
                }

                // Voice calls carry no payload, so the modem's configured VoiceMode, read now,
                // decides what the call means.
                if (args.CallInfo.Mode == CallMode.Voice)
                {
                    var unitId = unit.Id;
                    var voiceMode = modem.VoiceMode;
                    // HandleIncomingVoiceCall opens its own session and reloads the unit by id,
                    // because this session will be gone by the time the executor runs the lambda.
                    executor.Enqueue(() => { HandleIncomingVoiceCall(unitId, voiceMode); });
                    
                }
                else if (args.CallInfo.Mode == CallMode.Data)
                {
                    // Runs inline, not queued, because it may set args.TaskInfo on the event args
                    // before this method returns.
                    HandleIncomingCsdCall(executor, unit, modem, args);
                }
                else
                {
                    // Reached for any mode other than Voice or Data; the call is only logged
                    // against the unit.
                    var unitId = unit.Id;
                    var callMode = args.CallInfo.Mode;
                    executor.Enqueue(() => LogHelper.AddRecord(unitId, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.UnexpectedCallMode), callMode.ConvertToString().ToLower()), RecordType.Info));
                }
            }
        }

        /// <summary>
        /// Turns the modem's voice mode into a parsed message and runs it through the shared
        /// pipeline. It passes no collector and no connection direction, so any position goes
        /// through RegisterSinglePoint.
        /// </summary>
        private static void HandleIncomingVoiceCall(ObjectId unitId, ModemVoiceMode voiceMode)
        {
            var msg = GetIncomingVoiceCallMessage(voiceMode);
            // None and Success map to no message, so those modes leave no trace at all.
            if (msg == null)
                return;

            var info = ParseHelper.ParseVoiceCallMessage(msg.Value);

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                HandleIncomingInfo(session, unit, null, info, null);
            }
        }

        /// <summary>
        /// Maps each voice mode to a message. For example, Arm gives VoiceCallMessage.Arm. An enum
        /// value not listed here throws InternalException, so adding a mode means adding a case.
        /// </summary>
        private static VoiceCallMessage? GetIncomingVoiceCallMessage(ModemVoiceMode voiceMode)
        {
            switch (voiceMode)
            {
                case ModemVoiceMode.None:
                    return null;
                case ModemVoiceMode.Arm:
                    return VoiceCallMessage.Arm;
                case ModemVoiceMode.Disarm:
                    return VoiceCallMessage.Disarm;
                case ModemVoiceMode.Alarm:
                    return VoiceCallMessage.Alarm;
                case ModemVoiceMode.Success:
                    return null;
                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// When the modem allows incoming CSD, the call gets an internal IncomingCsdCall task tied
        /// to the unit id. Otherwise a "not allowed connection" record naming CSD is queued.
        /// </summary>
        private static void HandleIncomingCsdCall(AsyncSequentialExecutor executor, IUnit unit, IModem modem, IncomingCallEventArgs args)
        {
            if (modem.IncomingCsdCallsEnabled)
                args.TaskInfo = new InternalTaskInfo(InternalTaskType.IncomingCsdCall, unit.Id);
            else
            {
                var unitId = unit.Id;
                var callMode = args.CallInfo.Mode;
                executor.Enqueue(() => LogHelper.AddRecord(unitId, ObjectId.DontCare, null, null, 
                    string.Format(GTLocalizer.GetString(GTStringId.NotAllowedConnection), 
                                  GTLocalizer.GetString(GTStringId.Csd)), RecordType.Info));
            }
        }

        /// <summary>
        /// Unlike the call path, this writes log records directly through the open session instead
        /// of queuing them.
        /// </summary>
        public static void HandleIncomingSms(IncomingSms sms)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                // A null sms is taken to mean the sender could not be identified; it is logged
                // with no unit and nothing else happens.
                if (sms == null)
                {
                    LogHelper.AddRecord(session, null, null, null, Transport.Sms, GTLocalizer.GetString(GTStringId.UnknownSenderSms), RecordType.Info);
                    return;
                }

                var unit = session.GetElements<IUnit>().GetUnitByMobile(sms.Mobile);
                if (unit == null)
                {
                    // The record for an unknown sender includes both the number and the text.
                    LogHelper.AddRecord(session, null, null, null, Transport.Sms, string.Format(GTLocalizer.GetString(GTStringId.UnknownSmsMessage), sms.Mobile, sms.Text), RecordType.Info);
                    return;
                }

                if (unit.Blocked)
                {
                    LogHelper.AddRecord(session, unit, null, null, Transport.Sms, string.Format(GTLocalizer.GetString(GTStringId.BlockedSmsMessage), sms.Text), RecordType.Info);
                    return;
                }
                // Parsing gets the unit and the current license, so the result can depend on both.
                var info = ParseHelper.ParseSms(sms.Text, unit, GuardTrackerServer.Instance.LicenseManager.License);
                HandleIncomingInfo(session, unit, null, info, null);
            }
        }

        /// <summary>
        /// Handles one packet on a CSD connection that is already running, so the unit is found by
        /// id. A blocked unit is dropped without a log record. Passing the collector makes
        /// HandleIncomingInfo add the position to a track instead of a single point.
        /// </summary>
        public static void HandleIncomingCsdPacket(ObjectId unitId, GeoPointCollector collector, string packet, CsdParser[] csdParsers, Direction connectionDirection)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                if (unit.Blocked) 
                    return;

                var info = ParseHelper.ParseCsd(packet, csdParsers, unit, GuardTrackerServer.Instance.LicenseManager.License, connectionDirection);
                HandleIncomingInfo(session, unit, collector, info, connectionDirection);
            }
        }

        /// <summary>
        /// Handshake step that returns the unit's key for its IMEI, or null to refuse. Unlike the
        /// auth step, a successfully parsed hello is not itself passed to HandleIncomingInfo. Only
        /// parse results that are not RealIncomingInfo and missing keys are.
        /// </summary>
        public static byte[] HandleIncomingTcpHelloMessage(byte[] message, bool encrypted, bool relayProto, IKeySource keySource)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return null;

            // Parsing happens before the session is opened and without a unit, since the unit is
            // only known from the IMEI inside the message.
            var info = ParseHelper.ParseTcp(message, encrypted, relayProto);

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var realInfo = info as RealIncomingInfo;
                if (realInfo == null)
                {
                    // A result that is not RealIncomingInfo is only logged: with a null unit,
                    // HandleIncomingInfo stops right after logging.
                    HandleIncomingInfo(session, null, null, info, Direction.In);
                    return null;
                }

                var unit = session.GetElements<IUnit>().GetUnitByImei(realInfo.DeviceInfo.Imei);

                if (unit == null)
                {
                    LogHelper.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Tcp, 
                                        string.Format(GTLocalizer.GetString(GTStringId.UnitWithImeiNotFound), realInfo.DeviceInfo.Imei), RecordType.Info);
                    return null;
                }

                if (unit.Blocked)
                {
                    LogHelper.AddRecord(unit.Id, ObjectId.DontCare, null, Transport.Tcp, GTLocalizer.GetString(GTStringId.BlockedTcpMessage), RecordType.Info);
                    return null;
                }

                // keySource is indexed by IMEI; null means no key is held for this device, which
                // is reported as invalid-license info.
                var key = keySource[realInfo.DeviceInfo.Imei];
                if (key == null)
                {
                    var invalidInfo = new InvalidLicenseIncomingInfo(Transport.Tcp, realInfo.DeviceInfo.Imei, realInfo.RawData);
                    HandleIncomingInfo(session, unit, null, invalidInfo, Direction.In);
                    return null;
                }

                return key;
            }
        }

        /// <summary>
        /// Second handshake step with the same unknown and blocked checks as the hello step. It
        /// also logs the parsed auth info before the key lookup. On success it returns the key
        /// together with a ChannelId built from the unit id, IMEI, version code and the device's
        /// RelayConn feature.
        /// </summary>
        public static Tuple<byte[], ChannelId> HandleIncomingTcpAuthMessage(byte[] message, bool encrypted, bool relayProto, IKeySource keySource)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return null;

            var info = ParseHelper.ParseTcp(message, encrypted, relayProto);

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var realInfo = info as RealIncomingInfo;
                if (realInfo == null)
                {
                    HandleIncomingInfo(session, null, null, info, Direction.In);
                    return null;
                }

                var unit = session.GetElements<IUnit>().GetUnitByImei(realInfo.DeviceInfo.Imei);

                if (unit == null)
                {
                    LogHelper.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Tcp,
                                        string.Format(GTLocalizer.GetString(GTStringId.UnitWithImeiNotFound), realInfo.DeviceInfo.Imei), RecordType.Info);
                    return null;
                }

                if (unit.Blocked)
                {
                    LogHelper.AddRecord(unit.Id, ObjectId.DontCare, null, Transport.Tcp, GTLocalizer.GetString(GTStringId.BlockedTcpMessage), RecordType.Info);
                    return null;
                }

                // This runs before the key check, so an auth message is logged and synced even
                // when the connection is then refused.
                HandleIncomingInfo(session, unit, null, realInfo, Direction.In);

                var key = keySource[realInfo.DeviceInfo.Imei];
                if (key == null)
                {
                    var invalidInfo = new InvalidLicenseIncomingInfo(Transport.Tcp, realInfo.DeviceInfo.Imei, realInfo.RawData);
                    HandleIncomingInfo(session, unit, null, invalidInfo, Direction.In);
                    return null;
                }

                var channelId = new ChannelId(unit.Id, realInfo.DeviceInfo.Imei, realInfo.DeviceInfo.GTVersionCode, unit.Device.GetFeatures().RelayConn);

                return new Tuple<byte[], ChannelId>(key, channelId);
            }
        }

        /// <summary>
        /// Handles a frame on an authenticated TCP channel. The caller supplies the unit id, and
        /// parsing uses the unit. The collector makes positions part of a track.
        /// </summary>
        public static void HandleIncomingTcpMessage(ObjectId unitId, GeoPointCollector collector, byte[] message, bool encrypted, bool relayProto)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                if (unit.Blocked)
                    return;

                var info = ParseHelper.ParseTcp(message, encrypted, relayProto, unit);

                HandleIncomingInfo(session, unit, collector, info, Direction.In);
            }
        }

        /// <summary>
        /// Configuration data from a TCP unit is parsed without the unit and goes through the
        /// shared pipeline with no collector.
        /// </summary>
        public static void HandleIncomingTcpConfiguration(ObjectId unitId, byte[] data, bool encrypted)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                if (unit.Blocked)
                    return;

                var info = ParseHelper.ParseTcpConfiguration(data, encrypted);

                HandleIncomingInfo(session, unit, null, info, Direction.In);
            }
        }

        /// <summary>
        /// Returns true when a key exists for the reported IMEI. The imei out value is set as soon
        /// as parsing succeeds, whatever the result. There is no blocked check here.
        /// </summary>
        public static bool HandleIncomingModbusDeviceInfoMessage(ObjectId unitId, byte[] message, bool encrypted, IKeySource keySource, ref bool keyAbsentRepeat, out string imei)
        {
            imei = null;
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return false;

            var info = ParseHelper.ParseModbus(message, encrypted);

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var realInfo = info as RealIncomingInfo;
                if (realInfo == null)
                {
                    HandleIncomingInfo(session, null, null, info, Direction.In);
                    return false;
                }

                imei = realInfo.DeviceInfo.Imei;

                var unit = session.GetElement<IUnit>(unitId);

                HandleIncomingInfo(session, unit, null, realInfo, Direction.In);

                // keyAbsentRepeat keeps the invalid-license record from repeating. First miss: the
                // flag goes false to true and the record is logged. Later misses: the flag stays
                // true and nothing is logged. A hit resets it to false.
                var result = keySource[realInfo.DeviceInfo.Imei] != null;
                if (result)
                    keyAbsentRepeat = false;
                else if (!keyAbsentRepeat)
                {
                    keyAbsentRepeat = true;
                    var invalidInfo = new InvalidLicenseIncomingInfo(Transport.Modbus, realInfo.DeviceInfo.Imei, realInfo.RawData);
                    HandleIncomingInfo(session, unit, null, invalidInfo, Direction.In);
                }

                return result;
            }
        }

        /// <summary>
        /// Handles a Modbus frame. It passes Direction.Out, where the TCP frame handler passes
        /// Direction.In, so the logger and geo registration see a different direction for Modbus
        /// traffic.
        /// </summary>
        public static void HandleIncomingModbusMessage(ObjectId unitId, byte[] message, bool encrypted)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                if (unit.Blocked)
                    return;

                var info = ParseHelper.ParseModbus(message, encrypted, unit);

                HandleIncomingInfo(session, unit, null, info, Direction.Out);
            }
        }

        /// <summary>
        /// Same flow as the TCP configuration handler, except that the direction passed is Out.
        /// </summary>
        public static void HandleIncomingModbusConfiguration(ObjectId unitId, byte[] data, bool encrypted)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
               var unit = session.GetElement<IUnit>(unitId);

               if (unit.Blocked)
                   return;


               var info = ParseHelper.ParseModbusConfiguration(data, encrypted);

               HandleIncomingInfo(session, unit, null, info, Direction.Out);
            }
        }

        /// <summary>
        /// Turns a test voice call's outcome into a Success or Fail voice message. That message
        /// goes through the shared pipeline like a real voice call, with no collector or direction.
        /// </summary>
        public static void HandleTestVoiceCallResult(ObjectId unitId, bool success)
        {
            if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled())
                return;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);

                if (unit.Blocked)
                    return;

                var msg = success ? VoiceCallMessage.Success : VoiceCallMessage.Fail;
                var info = ParseHelper.ParseVoiceCallMessage(msg);

                HandleIncomingInfo(session, unit, null, info, null);
            }
        }

        /// <summary>
        /// Common tail for every entry point. Logging happens first and always, even with a null
        /// unit. Sync, notification and geo registration need a unit, so a null unit stops after
        /// logging.
        /// </summary>
        private static void HandleIncomingInfo(
            IElementSession session, IUnit unit,
            GeoPointCollector collector, IncomingInfoBase info,
            Direction? connectionDirection)
        {
            IncomingInfoLogger.GetInstance(session, unit, connectionDirection)
                              .LogIncomingMessage(info);

            if (unit == null)
                return;

            // The unit manager is synced before responsibles are notified.
            GuardTrackerServer.Instance.UnitManager.Synch(unit.Id, info);

            ResponsibleNotifier.GetInstance(unit)
                               .Notify(info);

            // Only RealIncomingInfo carries GeoInfo. Other info, such as invalid-license info,
            // registers no position.
            var realInfo = info as RealIncomingInfo;
            if (realInfo != null)
            {
                // With no collector, the position is stored as a standalone point. With one, it
                // becomes a track point on the current connection.
                if (collector == null)
                    GeoPointRegistrator.RegisterSinglePoint(session, unit, connectionDirection, realInfo.Transport, realInfo.GeoInfo);
                else
                    GeoPointRegistrator.RegisterTrackPoint(session, unit, collector, connectionDirection, realInfo.Transport, realInfo.GeoInfo);
            }
        }
    }
}
