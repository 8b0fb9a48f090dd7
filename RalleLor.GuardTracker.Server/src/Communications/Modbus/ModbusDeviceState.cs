/*
 * Tracks whether one Modbus device, identified by its bus address, is connected, and turns each
 * real change of that state into a server log record and a client callback. Disconnects that
 * repeat the stored error are dropped so the log is not flooded. Incoming device-info, data and
 * configuration messages are passed to the shared incoming-info handler under the unit's id. The
 * IMEI learned during authorization later selects the device's key. Instances order by address
 * alone, so a sorted collection can be searched with a probe built from just an address.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

using RalleLor.GuardTracker.Server.Communications.Modbus.Tasks;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

using NLog;

using Transport = RalleLor.GuardTracker.Common.Transport;

namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    internal class ModbusDeviceState: IComparable<ModbusDeviceState>
    {
        #region Logging

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        /// <summary>
        /// The probe carries only the address, which is all CompareTo reads; the ids and services
        /// stay unset.
        /// </summary>
        public static ModbusDeviceState GetDumbForBinarySearch(byte address)
        {
            return new ModbusDeviceState(address);
        }

        /// <summary>
        /// Guards the connection fields below, so that changing them and testing for a repeat
        /// happen as one step.
        /// </summary>
        private readonly object stateLock = new object();
        private readonly ObjectId modbusNetId, unitId, deviceId;
        private readonly byte address;
        private readonly ModbusDeviceStateServices svcs;
        public SessionState SessionState = RawPacket1.CreateSessionState();

        #region Fields referenced inside of lock stateLock

        private bool connected;
        private DisconnectReason? disconnectReason;
        private ErrorInfo? errorInfo;

        private string imei;
        private bool keyAbsentProcessed;

        #endregion

        public ModbusDeviceState(ObjectId modbusNetId, ObjectId unitId, ObjectId deviceId, byte address, ModbusDeviceStateServices modbusDeviceStateServices)
        {
            this.modbusNetId = modbusNetId;
            this.unitId = unitId;
            this.deviceId = deviceId;
            this.address = address;
            this.svcs = modbusDeviceStateServices;
        }

        private ModbusDeviceState(byte address)
        {
            this.address = address;
        }

        public ObjectId UnitId { get { return unitId; } }
        public ObjectId DeviceId { get { return deviceId; } }
        public byte Address { get { return address; } }

        public bool Connected
        {
            get
            {
                lock (stateLock)
                    return connected;
            }
        }

        /// <summary>
        /// A disconnect that repeats one already stored with an equal error returns early without
        /// logging or notifying. Example: a failure while connected logs CONNECTION_PROBLEM, a
        /// second failure with a different error logs CONNECTION_PROBLEM_REPEAT, and a third with
        /// that same error writes nothing.
        /// </summary>
        public void SetDisconnected(DisconnectReason reason, ErrorInfo? errorInfo)
        {
            logger.Trace("DisconnectReason = {0}", reason);
            if (errorInfo != null)
                logger.Trace("ErrorReason = {0}, WriteReadRC = {1}, ErrorCode = {2}, ErrorText = {3}",
                    errorInfo.Value.ErrorReason, errorInfo.Value.WriteReadRC, errorInfo.Value.ErrorCode, errorInfo.Value.ErrorText);

            bool opened;
            lock (stateLock)
            {
                // Here opened means the device was already disconnected, so this call is a repeat.
                opened = !connected;

                // Equals on the nullable values treats two nulls as equal, so repeated disconnects
                // without error info are dropped even when the reason differs.
                if (opened && Equals(this.errorInfo, errorInfo))
                    // чтобы не плодить журнальные события
                    return;

                connected = false;
                disconnectReason = reason;
                this.errorInfo = errorInfo;
            }
            // Logging and client notification run after the lock is released, using the values
            // captured inside it.
            LogDisconnected(opened, reason, errorInfo);
            OnDisconnected(reason);
        }

        /// <summary>
        /// Only a change from disconnected to connected clears the stored reason and error, logs
        /// and notifies; repeated calls while connected do nothing.
        /// </summary>
        public void SetConnected()
        {
            logger.Trace(string.Empty);

            lock (stateLock)
            {
                if (connected)
                    return;

                connected = true;
                disconnectReason = null;
                errorInfo = null;
            }
            LogConnected();
            OnConnected();
        }

        public async Task<bool> AuthorizeAsync(byte[] deviceInfoMessage, bool encrypted, IKeySource keySource,
            CancellationToken ct)
        {
            logger.Trace(string.Empty);
            // Item1 is the authorization verdict, Item2 the new key-absent flag, which is fed back
            // into the next call, and Item3 the device IMEI, which GetKey later uses.
            Tuple<bool, bool, string> result =
                await svcs.ModbusIncomigInfoHandler.HandleIncomingModbusDeviceInfoMessageAsync(
                    unitId, deviceInfoMessage, encrypted, keySource, keyAbsentProcessed, ct);
            this.keyAbsentProcessed = result.Item2;
            this.imei = result.Item3;
            bool authorized = result.Item1;
            logger.Trace("HandleIncomingModbusDeviceInfoMessage result: authorized = {0}, IMEI = {1}", authorized, imei);
            return authorized;
        }

        /// <summary>
        /// Returns null until a valid IMEI has been stored by AuthorizeAsync; otherwise the key
        /// source is indexed by that IMEI.
        /// </summary>
        public byte[] GetKey(IKeySource keySource)
        {
            if (!DataValidator.IsImeiValid(imei))
                return null;
            return keySource[imei];
        }

        public Task OnMessageReceivedAsync(byte[] message, bool encrypted, CancellationToken ct)
        {
            logger.Trace(ByteArrayFormatter.Instance, "message = {0}", message);
            return svcs.ModbusIncomigInfoHandler.HandleIncomingModbusMessageAsync(unitId, message, encrypted, ct);
        }

        public Task OnConfigurationReceivedAsync(byte[] data, bool encrypted, CancellationToken ct)
        {
            return svcs.ModbusIncomigInfoHandler.HandleIncomingModbusConfigurationAsync(unitId, data, encrypted, ct);
        }

        #region Привязка к журналу
        private void LogConnected()
        {
            string sC = GTLocalizer.GetString(GTStringId.Msg_ConnectionEstablished);
            AddLogRecord(sC);
        }

        /// <summary>
        /// The message joins a problem sentence, the repeat variant when the device was already
        /// down, with a formatted reason sentence.
        /// </summary>
        private void LogDisconnected(bool repeat, DisconnectReason reason, ErrorInfo? errorInfo)
        {
            string part1 = GTLocalizer.GetString(repeat ? GTStringId.CONNECTION_PROBLEM_REPEAT : GTStringId.CONNECTION_PROBLEM);

            string part2 = String.Format(GTLocalizer.GetString(GTStringId.MsgFmt_Reason),
                GetDisconnectReasonText(reason, errorInfo));

            string msg = StringUtils.ConcatSentences(part1, part2);
            AddLogRecord(msg);
        }

        /// <summary>
        /// Every record is written as information for this unit, with ServerSend direction and
        /// Modbus transport.
        /// </summary>
        private void AddLogRecord(string msg)
        {
            svcs.ServerLogger.AddRecord(unitId, ObjectId.DontCare, Direction.ServerSend,
                Transport.Modbus, msg, RecordType.INFORMATION, null);
        }
        #endregion

        /// <summary>
        /// For TaskError, a present error description takes the place of the generic phrase; any
        /// reason other than the two handled throws.
        /// </summary>
        private static string GetDisconnectReasonText(DisconnectReason reason, ErrorInfo? errorInfo)
        {
            switch (reason)
            {
                case DisconnectReason.TaskDemand:
                    return GTLocalizer.GetString(GTStringId.Phrase_ModbusDisconnectReason_TaskDemand);

                case DisconnectReason.TaskError:
                    return errorInfo != null
                        ? ErrorInfo.GetDescription(errorInfo.Value)
                        : GTLocalizer.GetString(GTStringId.Phrase_ModbusDisconnectReason_TaskError);

                default:
                    throw GuardEx.GetDefaultSwitchEnum(reason);
            }
        }

        #region Оповещения клиента
        private void OnConnected()
        {
            svcs.ClientInvoker.InvokeCall(client =>
                client.ModbusNetPoolCallback.OnUnitModbusConnectionChanged(unitId));
        }

        /// <summary>
        /// Clients always learn that the connection state changed; only a TaskError disconnect also
        /// raises the connection-lost callback.
        /// </summary>
        private void OnDisconnected(DisconnectReason reason)
        {
            svcs.ClientInvoker.InvokeCall(client =>
                client.ModbusNetPoolCallback.OnUnitModbusConnectionChanged(unitId));
            
            if (reason == DisconnectReason.TaskError) // B момент ошибки было потеряно соединение и неважно
                svcs.ClientInvoker.InvokeCall(client =>
                    client.ModbusNetPoolCallback.OnUnitModbusConnectionLost(unitId));
        }
        #endregion

        #region Реализация IComparable<ModbusDeviceState>
        /// <summary>
        /// Compares by address only, so two states at the same address count as equal whatever
        /// their ids. Being an explicit implementation, it is reached only through
        /// IComparable&lt;ModbusDeviceState&gt;.
        /// </summary>
        int IComparable<ModbusDeviceState>.CompareTo(ModbusDeviceState other)
        {
            return Address.CompareTo(other.Address);
        }
        #endregion
    }
}
