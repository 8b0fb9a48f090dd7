/*
 * Base for every GSM task run on a modem. DoActionAsync opens a server session and loads the
 * target unit before the subclass's DoActionCoreAsync runs, then disposes the session afterwards,
 * so Session and Unit are valid only during a run. It also provides CSD connect and disconnect
 * that follow the call direction and forwarding of received CSD packets to the modem. Static
 * helpers wrap payloads as SMS PDUs or CSD strings in the legacy text or binary formats.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
    internal abstract class TaskBase
    {
        private readonly ITaskModem modem;

        protected TaskBase(ITaskModem modem)
        {
            this.modem = modem;
        }

        protected ITaskModem Modem
        {
            get { return modem; }
        }

        public abstract Direction ConnectionDirection { get; }

        protected abstract ObjectId UnitId { get; }

        /// <summary>
        /// CSD counts as online only while the modem state machine reports ConnectedCsd.
        /// </summary>
        protected bool CsdOnline
        {
            get { return this.Modem.FsmState == ModemFsmState.ConnectedCsd; }
        }

        /// <summary>
        /// Null by default. Tasks that collect points override it, and the value is passed to the
        /// modem with every CSD packet.
        /// </summary>
        public virtual GeoPointCollector GeoPointCollector
        {
            get { return null; }
        }

        #region Управление сессией

        protected IElementSession Session { get; private set; }

        protected IUnit Unit { get; private set; }
        
        public async Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            // Begin runs before the try, so End is called only after Begin has completed.
            Begin();

            try
            {
                return await DoActionCoreAsync(ct);
            }
            finally
            {
                End();
            }
        }

        protected abstract Task<TaskResult> DoActionCoreAsync(CancellationToken ct);

        protected virtual void Begin()
        {
            Session = modem.DataSessionProvider.CreateServerSession();
            // UnitId is read here, so a subclass must have it set when the run starts.
            Unit = Session.GetElement<IUnit>(UnitId);
        }

        protected virtual void End()
        {
            // Unit is cleared before the session that produced it is disposed.
            Unit = null;

            Session.Dispose();
            Session = null;
        }

        #endregion

        public virtual void OnModemFsmStateChanged()
        {
        }

        #region CSD

        protected async Task<bool> ConnectCsdAsync(CancellationToken ct)
        {
            // Returns at once when already connected, so a repeated call does not dial or answer
            // again.
            if (CsdOnline)
                return true;

            bool result;
            if (ConnectionDirection == Direction.Out)
                result = await this.Modem.ConnectCsdAsync(Unit.Device.MobileNumber, Unit.Device.CsdProtocol, ((IElement)Unit).Id, 3, ct);
            else
                result = await this.Modem.AnswerCallAsync(((IElement)Unit).Id, ct);
            
            return result;
        }

        protected async Task DisconnectCsdAsync(CancellationToken ct)
        {
            // Hangs up only when connected, so it can follow a failed or already dropped
            // connection.
            if (CsdOnline)
                await this.Modem.HangUpAsync(ct);
        }

        protected virtual CsdParser[] GetCsdParsers()
        {
            // No parsers by default, in which case the modem receives null.
            return null;
        }

        protected virtual Task HandleIncomingCsdPacketAsync(string packet, CancellationToken ct)
        {
            return this.Modem.OnCsdPacketReceivedAsync(UnitId, GeoPointCollector, packet, GetCsdParsers(), ConnectionDirection, ct);
        }

        #endregion

        #region Статические методы

        protected static string CreatePduLegacy(string mobile, string password, string text)
        {
            // Example: password 1234 and text STATUS give the contents "/1234 STATUS", packed with
            // the binary flag off.
            string contents = $"/{password} {text}";
            return SmsEncoder.PackPdu(mobile, contents, false);
        }

        protected static string CreatePduBinary(string mobile, byte[] data)
        {
            // The framed bytes are turned into a string with the 8-bit SMS encoding so PackPdu can
            // carry them, with the flag set to true, unlike the legacy form.
            byte[] rawData = RawPacket.Pack(data);
            string contents = SmsEncoder.DataEncoding8Bit.GetString(rawData);
            return SmsEncoder.PackPdu(mobile, contents, true);
        }
        
        protected static string WrapCsdDataLegacy(string text, bool checksum)
        {
            if (checksum)
            {
                // The checksum byte is appended as text through ArrayToString, before the carriage
                // return that ends every wrapped CSD command.
                byte cs = MiscUtils.CalcChecksum(text);
                return text + MiscUtils.ArrayToString(new[] { cs }) + "\r";
            }
            
            return text + "\r";
        }

        protected static string WrapCsdDataBinary(byte[] data)
        {
            // Uses the modem data encoding, the same one IsEmptyPacket uses to turn received
            // strings back into bytes.
            byte[] rawData = RawPacket.Pack(data);
            return GsmModem.DataEncoding.GetString(rawData);
        }

        #endregion
    }
}
