/*
 * Takes messages from units that arrive as GSM calls, SMS, CSD packets, TCP frames, Modbus frames
 * or through a service interface, and passes each one to a shared private HandleIncomingInfoAsync.
 * Each public entry point returns early in demo mode. It then finds the unit (by phone, IMEI or a
 * given id), drops blocked or unknown senders, and parses the payload with ParseHelper. The shared
 * method logs the parsed info, syncs the unit, notifies, and records geo points. The TCP hello and
 * auth handlers and the Modbus device-info handler also return a key or an authorization result,
 * looked up by IMEI in the supplied IKeySource.
 */
#nullable enable
#region Usings
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Extensions;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Notifications;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using JetBrains.Annotations;
#endregion

namespace RalleLor.GuardTracker.Server.Units
{
    /// <summary>
    /// The class implements its four handler interfaces explicitly, so its handlers can only be
    /// called through one of those interfaces.
    /// </summary>
    [UsedImplicitly]
    internal sealed class IncomingInfoHandler : IModemIncomigInfoHandler, ITcpIncomigInfoHandler, IModbusIncomigInfoHandler, IServiceIncomingInfoHandler
    {
        /// <summary>
        /// A single bundle of collaborators: license manager, session provider, loggers, unit
        /// manager, notifiers and geo registrator. Every handler uses it, and it is assigned only
        /// in the constructor.
        /// </summary>
        private readonly IncomingInfoHandlerServices svcs;

        public IncomingInfoHandler(IncomingInfoHandlerServices incomingInfoHandlerServices)
        {
            svcs = incomingInfoHandlerServices;
        }

        #region IModemHandler

        /// <summary>
        /// Finds the caller by phone number. A voice call is turned into a message and handled at
        /// once, and null is returned. A data call returns an InternalTaskInfo only when the modem
        /// accepts incoming CSD calls. Any other mode is only logged.
        /// </summary>
        async Task<InternalTaskInfo?> IModemIncomigInfoHandler.HandleIncomingCallAsync(ObjectId modemId, CallInfo callInfo, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return null;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            var unit = session.GetElements<IUnit>().GetUnitByMobile(callInfo.Phone);
            // The modem element supplies VoiceMode and IncomingCsdCallsEnabled, which decide how
            // the call is handled further down.
            var modem = session.GetElement<IModem>(modemId);
            if (unit is null)
            {
                // An unknown number has no unit id, so the record uses ObjectId.DontCare and
                // includes the phone number and the lowercased call mode.
                svcs.ServerLogger.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_CallFromUnknownNumberWithMode), callInfo.Phone, callInfo.Mode.ConvertToString().ToLower()));
                return null;
            }
            if (unit.Blocked)
            {
                svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_CallFromBlockedUnitWithMode), callInfo.Mode.ConvertToString().ToLower()));
                return null;
            }

            InternalTaskInfo? taskInfo = null;
            // Voice handling is awaited before returning, and taskInfo stays null on this branch.
            if (callInfo.Mode == CallMode.Voice) await HandleIncomingVoiceCallAsync(unit.Id, modem.VoiceMode, ct);
            else if (callInfo.Mode == CallMode.Data) taskInfo = HandleIncomingCsdCall(unit, modem);
            else svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_IncompatibleIncomingCallMode), callInfo.Mode.ConvertToString().ToLower()));
            return taskInfo;
        }

        /// <summary>
        /// The modem's configured voice mode gives the call its meaning. For example, a call to a
        /// modem set to Arm becomes an Arm message that goes through the normal pipeline. The
        /// helper receives only the unit id, so it opens its own session and loads the unit again
        /// before dispatching.
        /// </summary>
        private async Task HandleIncomingVoiceCallAsync(ObjectId unitId, ModemVoiceMode voiceMode, CancellationToken ct)
        {
            VoiceCallMessage? message = GetIncomingVoiceCallMessage(voiceMode);
            // Off and None yield no message, so the call is ignored without logging.
            if (message is null) return;

            VoiceCallIncomingInfo info = ParseHelper.ParseVoiceCallMessage(message.Value);
            using var session = svcs.DataSessionProvider.CreateServerSession();
            IUnit unit = session.GetElement<IUnit>(unitId);
            await HandleIncomingInfoAsync(unit, null, info, null, ct);
        }

        /// <summary>
        /// Maps the modem voice mode to a message. Off and None map to null, and any other unlisted
        /// enum value throws the exception built by GuardEx.
        /// </summary>
        private static VoiceCallMessage? GetIncomingVoiceCallMessage(ModemVoiceMode voiceMode)
        {
            switch (voiceMode)
            {
                case ModemVoiceMode.Arm: return VoiceCallMessage.Arm;
                case ModemVoiceMode.Disarm: return VoiceCallMessage.Disarm;
                case ModemVoiceMode.Alarm: return VoiceCallMessage.Alarm;
                case ModemVoiceMode.Off: return null;
                case ModemVoiceMode.None: return null;
                default: throw GuardEx.GetDefaultSwitchEnum(voiceMode);
            }
        }

        /// <summary>
        /// A data call becomes an IncomingCsdCall internal task for the unit only if the modem
        /// allows incoming CSD calls. Otherwise a localized record naming the data call mode is
        /// written and null is returned.
        /// </summary>
        private InternalTaskInfo? HandleIncomingCsdCall(IUnit unit, IModem modem)
        {
            InternalTaskInfo? taskInfo = null;
            if (modem.IncomingCsdCallsEnabled) taskInfo = new InternalTaskInfo(InternalTaskType.IncomingCsdCall, unit.Id);
            else svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, null, string.Format(GTLocalizer.GetString(GTStringId.Caption_IncomingCsdCallsDisabledOnModem), GTLocalizer.GetString(GTStringId.Caption_CallMode_Data)));
            return taskInfo;
        }

        /// <summary>
        /// SMS path. A null SMS is logged under Transport.Sms. The unit is found by the sender's
        /// mobile number, and the text is parsed against that unit and the current license.
        /// </summary>
        async Task IModemIncomigInfoHandler.HandleIncomingSmsAsync(IncomingSms? sms, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            if (sms is null)
            {
                svcs.ServerLogger.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Sms, GTLocalizer.GetString(GTStringId.ModemSmsIsNull));
                return;
            }

            using var session = svcs.DataSessionProvider.CreateServerSession();
            IUnit? unit = session.GetElements<IUnit>().GetUnitByMobile(sms.Mobile);
            if (unit is null)
            {
                // Records for an unknown sender include both the number and the full message text.
                svcs.ServerLogger.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Sms, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_SmsFromUnknownNumber), sms.Mobile, sms.Text));
                return;
            }
            if (unit.Blocked)
            {
                svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, Transport.Sms, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_SmsFromBlockedUnit), sms.Text));
                return;
            }

            IncomingInfoBase info = ParseHelper.ParseSms(sms.Text, unit, svcs.LicenseManager.License);
            await HandleIncomingInfoAsync(unit, null, info, null, ct);
        }

        /// <summary>
        /// CSD packet on a connection that already has a unit id. A blocked unit is dropped
        /// silently, with no log record. The collector and connection direction are passed through,
        /// so geo data can be registered as track points.
        /// </summary>
        async Task IModemIncomigInfoHandler.HandleIncomingCsdPacketAsync(ObjectId unitId, GeoPointCollector? collector, string packet, CsdParser[] csdParsers, Direction connectionDirection, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            IUnit unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            IncomingInfoBase info = ParseHelper.ParseCsd(packet, csdParsers, unit, svcs.LicenseManager.License, connectionDirection);
            await HandleIncomingInfoAsync(unit, collector, info, connectionDirection, ct);
        }

        /// <summary>
        /// The result of a test voice call becomes a TestSuccess or TestFailure message, so it
        /// follows the same logging, sync and notification path as real traffic.
        /// </summary>
        async Task IModemIncomigInfoHandler.HandleTestVoiceCallResultAsync(ObjectId unitId, bool success, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            IUnit unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            var message = success ? VoiceCallMessage.TestSuccess : VoiceCallMessage.TestFailure;
            VoiceCallIncomingInfo info = ParseHelper.ParseVoiceCallMessage(message);
            await HandleIncomingInfoAsync(unit, null, info, null, ct);
        }

        #endregion

        #region ITcpHandler

        /// <summary>
        /// TCP hello. The frame is parsed without a unit. If the result is not a RealIncomingInfo,
        /// it is only logged, since the unit is null, and null is returned. Otherwise the unit is
        /// found by IMEI and the key for that IMEI is returned. The parsed hello itself is not
        /// passed to the pipeline here; only a missing key produces an InvalidLicenseIncomingInfo
        /// for the unit.
        /// </summary>
        async Task<byte[]?> ITcpIncomigInfoHandler.HandleIncomingTcpHelloMessageAsync(TcpMessage tcpMessage, IKeySource keySource, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return null;

            var info = ParseHelper.ParseTcp(tcpMessage.Data, tcpMessage.Encrypted, tcpMessage.RelayProto);

            using var session = svcs.DataSessionProvider.CreateServerSession();
            if (!(info is RealIncomingInfo realInfo))
            {
                await HandleIncomingInfoAsync(null, null, info, Direction.Incoming, ct);
                return null;
            }

            var unit = session.GetElements<IUnit>().GetUnitByImei(realInfo.DeviceInfo.Imei);
            if (unit is null)
            {
                svcs.ServerLogger.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Tcp, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_CallFromUnknownUnitWithImei), realInfo.DeviceInfo.Imei));
                return null;
            }
            if (unit.Blocked)
            {
                svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, Transport.Tcp, GTLocalizer.GetString(GTStringId.Caption_CallFromBlockedUnit));
                return null;
            }

            // The IKeySource indexer is looked up by IMEI, and a null result means no key exists
            // for that device.
            byte[]? key = keySource[realInfo.DeviceInfo.Imei];
            if (key == null)
            {
                var invalidLicenseInfo = new InvalidLicenseIncomingInfo(Transport.Tcp, realInfo.DeviceInfo.Imei, realInfo.RawData);
                await HandleIncomingInfoAsync(unit, null, invalidLicenseInfo, Direction.Incoming, ct);
                return null;
            }
            return key;
        }

        /// <summary>
        /// TCP auth. It runs the same checks as hello, but the real info is pushed through the
        /// pipeline before the key lookup, so sync and notification happen even when the key turns
        /// out to be missing. On success it returns the key with a ChannelId.
        /// </summary>
        async Task<Tuple<byte[], ChannelId>?> ITcpIncomigInfoHandler.HandleIncomingTcpAuthMessageAsync(TcpMessage tcpMessage, IKeySource keySource, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return null;

            var info = ParseHelper.ParseTcp(tcpMessage.Data, tcpMessage.Encrypted, tcpMessage.RelayProto);

            using var session = svcs.DataSessionProvider.CreateServerSession();
            if (!(info is RealIncomingInfo realInfo))
            {
                await HandleIncomingInfoAsync(null, null, info, Direction.Incoming, ct);
                return null;
            }

            var unit = session.GetElements<IUnit>().GetUnitByImei(realInfo.DeviceInfo.Imei);
            if (unit is null)
            {
                svcs.ServerLogger.AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, Transport.Tcp, string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_CallFromUnknownUnitWithImei), realInfo.DeviceInfo.Imei));
                return null;
            }
            if (unit.Blocked)
            {
                svcs.ServerLogger.AddRecord(unit.Id, ObjectId.DontCare, null, Transport.Tcp, GTLocalizer.GetString(GTStringId.Caption_CallFromBlockedUnit));
                return null;
            }

            await HandleIncomingInfoAsync(unit, null, realInfo, Direction.Incoming, ct);

            byte[]? key = keySource[realInfo.DeviceInfo.Imei];
            if (key == null)
            {
                var invalidLicenseInfo = new InvalidLicenseIncomingInfo(Transport.Tcp, realInfo.DeviceInfo.Imei, realInfo.RawData);
                await HandleIncomingInfoAsync(unit, null, invalidLicenseInfo, Direction.Incoming, ct);
                return null;
            }

            // The ChannelId combines the unit id, IMEI, GT version code, the device's RelayConn
            // feature, the frame's relay protocol and HasLocation. The null-forgiving operator
            // assumes the unit always has a Device here.
            var channelId = new ChannelId(unit.Id, realInfo.DeviceInfo.Imei, realInfo.DeviceInfo.GTVersionCode, unit.Device!.GetFeatures().RelayConn, tcpMessage.RelayProto, realInfo.DeviceInfo.HasLocation);
            return new Tuple<byte[], ChannelId>(key, channelId);
        }

        /// <summary>
        /// Message on an established TCP channel. It is parsed with the known unit, and the
        /// message's ShouldLog flag is passed on, so the incoming-message log entry can be skipped
        /// for this message alone.
        /// </summary>
        async Task ITcpIncomigInfoHandler.HandleIncomingTcpMessageAsync(ObjectId unitId, GeoPointCollector? collector, TcpMessage tcpMessage, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            var unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            IncomingInfoBase info = ParseHelper.ParseTcp(tcpMessage.Data, tcpMessage.Encrypted, tcpMessage.RelayProto, unit);
            await HandleIncomingInfoAsync(unit, collector, info, Direction.Incoming, tcpMessage.ShouldLog, ct);
        }

        /// <summary>
        /// Configuration payloads are parsed without the unit, but they are still dispatched under
        /// it with Direction.Incoming.
        /// </summary>
        async Task ITcpIncomigInfoHandler.HandleIncomingTcpConfigurationAsync(ObjectId unitId, TcpMessage tcpMessage, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            var unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            IncomingInfoBase info = ParseHelper.ParseTcpConfiguration(tcpMessage.Data, tcpMessage.Encrypted);
            await HandleIncomingInfoAsync(unit, null, info, Direction.Incoming, ct);
        }

        #endregion

        #region IModbusHandler

        /// <summary>
        /// Returns (authorized, keyAbsentProcessed, IMEI). The caller passes the flag back on each
        /// call so that the invalid-license info is reported once for each run of missing keys.
        /// Trace: no key with flag false reports and returns true; no key again with flag true
        /// reports nothing; a key appearing returns false again. Demo mode or an unparsable frame
        /// returns false, the flag unchanged and a null IMEI.
        /// </summary>
        async Task<Tuple<bool, bool, string?>> IModbusIncomigInfoHandler.HandleIncomingModbusDeviceInfoMessageAsync(ObjectId unitId, byte[] message, bool encrypted, IKeySource keySource, bool keyAbsentProcessed, CancellationToken ct)
        {
            var falseResult = new Tuple<bool, bool, string?>(false, keyAbsentProcessed, null);
            if (svcs.LicenseManager.IsDemoModeEnabled()) return falseResult;

            IncomingInfoBase info = ParseHelper.ParseModbus(message, encrypted);

            using var session = svcs.DataSessionProvider.CreateServerSession();
            if (!(info is RealIncomingInfo realInfo))
            {
                await HandleIncomingInfoAsync(null, null, info, Direction.Incoming, ct);
                return falseResult;
            }

            var unit = session.GetElement<IUnit>(unitId);
            // The device-info message goes through the pipeline before authorization is checked,
            // so it is logged and synced whether or not a key exists.
            await HandleIncomingInfoAsync(unit, null, realInfo, Direction.Incoming, ct);

            bool authorized = keySource[realInfo.DeviceInfo.Imei] != null;
            if (authorized) keyAbsentProcessed = false;
            else if (!keyAbsentProcessed)
            {
                keyAbsentProcessed = true;
                var invalidLicenseInfo = new InvalidLicenseIncomingInfo(Transport.Modbus, realInfo.DeviceInfo.Imei, realInfo.RawData);
                await HandleIncomingInfoAsync(unit, null, invalidLicenseInfo, Direction.Incoming, ct);
            }
            return new Tuple<bool, bool, string?>(authorized, keyAbsentProcessed, realInfo.DeviceInfo.Imei);
        }

        /// <summary>
        /// Modbus data is parsed with the unit and dispatched with Direction.Outgoing, as is Modbus
        /// configuration below.
        /// </summary>
        async Task IModbusIncomigInfoHandler.HandleIncomingModbusMessageAsync(ObjectId unitId, byte[] message, bool encrypted, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            var unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            IncomingInfoBase info = ParseHelper.ParseModbus(message, encrypted, unit);
            await HandleIncomingInfoAsync(unit, null, info, Direction.Outgoing, ct);
        }

        async Task IModbusIncomigInfoHandler.HandleIncomingModbusConfigurationAsync(ObjectId unitId, byte[] data, bool encrypted, CancellationToken ct)
        {
            if (svcs.LicenseManager.IsDemoModeEnabled()) return;

            using var session = svcs.DataSessionProvider.CreateServerSession();
            var unit = session.GetElement<IUnit>(unitId);
            if (unit.Blocked) return;

            IncomingInfoBase info = ParseHelper.ParseModbusConfiguration(data, encrypted);
            await HandleIncomingInfoAsync(unit, null, info, Direction.Outgoing, ct);
        }

        #endregion

        #region IServiceHandler

        /// <summary>
        /// Entry point for already parsed info from other components. It skips the demo-mode and
        /// blocked checks used by the transport handlers, and logging is always enabled.
        /// </summary>
        Task IServiceIncomingInfoHandler.HandleIncomingInfoAsync(IUnit? unit, GeoPointCollector? collector, IncomingInfoBase info, Direction? connectionDirection, CancellationToken ct)
        {
            return HandleIncomingInfoAsync(unit, collector, info, connectionDirection, true, ct);
        }

        #endregion

        /// <summary>
        /// Default overload that always logs, used by every handler except the TCP message path.
        /// </summary>
        private Task HandleIncomingInfoAsync(IUnit? unit, GeoPointCollector? collector, IncomingInfoBase info, Direction? connectionDirection, CancellationToken ct)
        {
            return HandleIncomingInfoAsync(unit, collector, info, connectionDirection, true, ct);
        }

        /// <summary>
        /// Core pipeline. Logging comes first, so info with no resolved unit is still recorded
        /// before the early return. For a known unit, it awaits the UnitManager sync, then notifies
        /// through a ResponsibleNotifier built for the unit, then registers geo data.
        /// </summary>
        private async Task HandleIncomingInfoAsync(IUnit? unit, GeoPointCollector? collector, IncomingInfoBase info, Direction? connectionDirection, bool shouldLog, CancellationToken ct)
        {
            // IncomingInfoLogger.GetInstance is passed the unit, which may be null, the direction,
            // the UDP notifier and the server logger.
            if (shouldLog) IncomingInfoLogger.GetInstance(unit, connectionDirection, svcs.UdpNotifier, svcs.ServerLogger).LogIncomingMessage(info);
            if (unit is null) return;

            await svcs.UnitManager.SyncAsync(unit.Id, info, ct);
            ResponsibleNotifier.Create(unit, svcs.RemoteCommandManager).Notify(info);
            // Geo data is registered only when the device reports the GeoReceiver feature and the
            // info is a RealIncomingInfo. Without a collector it is a single point; with one it is
            // added to that collector's track.
            if (unit.Device!.GetFeatures().GeoReceiver && info is RealIncomingInfo realInfo)
            {
                if (collector is null) svcs.GeoPointRegistrator.RegisterSinglePoint(unit.Id, connectionDirection, realInfo.Transport, realInfo.GeoInfo);
                else svcs.GeoPointRegistrator.RegisterTrackPoint(unit.Id, collector, connectionDirection, realInfo.Transport, realInfo.GeoInfo);
            }
        }
    }
}
