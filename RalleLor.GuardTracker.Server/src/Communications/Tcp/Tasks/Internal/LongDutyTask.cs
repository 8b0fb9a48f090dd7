/*
 * Serves a session driven by the device: it reads what the device sends, stores it through
 * Channel.OnMessageReceivedAsync and replies as the protocol requires. DoActionAsync either
 * handles a packet that was already read or waits StartWaitTimeout for one, and DutyReadEndedAsync
 * then picks the relay branch or the older binary (GT) branch from Channel.ProtoStrategy. In the
 * GT branch a ping is answered with Ok and reading continues. Events, GPS points and way points
 * are acknowledged batch by batch, through IsValidDataMessageAsync and SendOkOnValidDataAsync
 * calling each other, until an empty message ends the transfer. In the relay branch each message
 * gets at most one reply, and then the task ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    /// <summary>
    /// Read regularly incoming data
    /// 
    /// - Events, GPS points and way points are saved and acknowledged
    /// - Pings are answered
    /// 
    /// </summary>
    internal class LongDutyTask : TaskBase
    {
        /// <summary>
        /// Packet read before this task was created; null means the task must read its first packet
        /// itself.
        /// </summary>
        private readonly TcpMessage startTcpMessage;
        
        #region Static Fields

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Ctors
                
        public LongDutyTask(ITaskTcpChannel channel, TcpMessage startTcpMessage) : base(channel)
        {
            this.startTcpMessage = startTcpMessage;
        }

        #endregion

        #region Properties & Indexers

        public override TcpTaskType TaskType
        {
            get { return TcpTaskType.LongDuty; }
        }

        protected override NLog.Logger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// The channel owns this collector. It is passed with way points and with all relay data,
        /// while GT events and GPS points are passed null.
        /// </summary>
        public override GeoPointCollector GeoPointCollector
        {
            get { return Channel.DutyGeoPointCollector; }
        }

        /// <summary>
        /// Only the first read uses this wait; every later read uses DefaultWaitTimeout.
        /// ShortDutyTask overrides it.
        /// </summary>
        protected virtual TimeSpan StartWaitTimeout
        {
            get { return DefaultWaitTimeout; }
        }

        /// <summary>
        /// Tasks started by the device use DialogIdIn (128). On a bidirectional protocol, packets
        /// tagged with any other id go to TaskBase's dispatch path.
        /// </summary>
        public override byte DialogId
        {
            get { return DialogIdIn; }
        }

        protected override bool CanDispatchMessages
        {
            get { return true; }
        }

        #endregion

        #region Protected Methods

        protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            if (startTcpMessage == null)
            {
                // stopOnNoData is false in DutyReadAsync, so if the device stays silent for
                // StartWaitTimeout the task ends Ok rather than failing.
                return DutyReadAsync(StartWaitTimeout, ct);
            }
            else // The packet has been already read
            {
                Logger.Trace<byte[]>(ByteArrayFormatter.Instance, "start data = {0}", startTcpMessage.Data);

                // Applies the read-success callback and the device-error check to the pre-read
                // message, just as a normal read would.
                ReadResult readResult = OnReadMessageEndedOk(startTcpMessage);
                return DutyReadEndedAsync(readResult, ct);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads data and handles it
        /// </summary>
        private async Task<TaskResult> DutyReadAsync(TimeSpan waitTimeout, CancellationToken ct)
        {
            Logger.Trace("waitTimeout = {0}", waitTimeout);

            // Don't stop on timeout
            ReadResult readResult = await ReadMessageAsync(waitTimeout, false, ct);
            // A finished result already carries the failure, for example a closed socket or an
            // unpack error, and becomes the task result.
            if (readResult.IsFinished)
                return readResult.TaskResult;

            return await DutyReadEndedAsync(readResult, ct);
        }

        private Task<TaskResult> DutyReadEndedAsync(ReadResult readResult, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            if (Channel.ProtoStrategy.IsRelayProto)
                return DutyReadEndedRelayAsync(readResult, ct);
            else
                return DutyReadEndedGTAsync(readResult, ct);
        }

        private async Task<TaskResult> DutyReadEndedGTAsync(ReadResult readResult, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Reached after a timeout with stopOnNoData false; a quiet device is not treated as an
            // error.
            if (!readResult.HasData) // No data, nothing to handle
                return TaskResult.GetOk(this);

            // Device ping packet, Ok and continue read next data
            if (MessageHelper.IsPing(readResult.Data))
            {
                WriteResult writeResult = await WriteMessageAsync(MessageHelper.Ok, ct);
                if (writeResult.IsFinished)
                    return writeResult.TaskResult;

                // Calls back into DutyReadAsync, so a series of pings keeps the task alive, with
                // each wait lasting up to DefaultWaitTimeout (40 s).
                return await DutyReadAsync(DefaultWaitTimeout, ct);
            }

            // Item1 is false when the data is none of the known message kinds, which ends the task
            // with a disconnect.
            Tuple<bool, TaskResult> validResult = await IsValidDataMessageAsync(readResult, ct);
            if (validResult.Item1)
            {
                return validResult.Item2;
            }
            else
            {
                return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
            }
        }

        /// <summary>
        /// Returns (false, null) for an unknown message and otherwise (true, the outcome of storing
        /// and acknowledging it). Events and GPS points go through SendOkOnValidDataAsync, which
        /// calls back here, so a transfer of n batches nests n calls deep before the final empty
        /// message unwinds them.
        /// </summary>
        private async Task<Tuple<bool, TaskResult>> IsValidDataMessageAsync(ReadResult readResult, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            TaskResult taskResult;

            if (MessageHelper.IsEvents(readResult.Data)) // Log record events
            {
                // The flag is false in this GT branch, while the relay branch passes true. No
                // collector is passed for events.
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, false), null, ct);

                taskResult = await SendOkOnValidDataAsync(ct); // Ok and wait for next batch or end of events
            }
            else if (MessageHelper.IsGpsPoint(readResult.Data))
            {
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, false), null, ct);

                taskResult = await SendOkOnValidDataAsync(ct); // Ok and wait for next batch or end of events
            }
            else if (MessageHelper.IsGpsWayPoint(readResult.Data))
            {
                // Byte 1 of a way point is a status. 0 means the point is stored and acknowledged;
                // 1 ends the transfer Ok with no store and no reply; any other value fails with
                // RegistratorError without forcing a disconnect. Example: data {x, 1, ...} returns
                // Ok at once.
                byte status = readResult.Data[1];
                if (status == 0)
                {
                    await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, false), GeoPointCollector, ct);
                    taskResult = await SendOkOnValidDataAsync(ct);
                }
                else if (status == 1)
                    taskResult = TaskResult.GetOk(this);
                else
                    taskResult = TaskResult.GetFailed(this, TaskFailedReason.RegistratorError);
            }
            else return new Tuple<bool, TaskResult>(false, null);
            
            return new Tuple<bool, TaskResult>(true, taskResult);
        }

        /// <summary>
        /// Sends Ok on valid data and wait for response with default wait timeout
        /// </summary>
        private async Task<TaskResult> SendOkOnValidDataAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Writes Ok, then reads with stopOnNoData false, so a timeout shows up as no data
            // instead of a finished result and can be reported with its own reason.
            ReadResult readResult = await SendMessageAsync(MessageHelper.Ok, DefaultWaitTimeout, false, ct);
            if (readResult.IsFinished) // Error occured in SendMessageAsync (returns ReadResult)
                return readResult.TaskResult;

            // Each transfer must be closed by the device with an empty message; silence after an
            // Ok fails the task and disconnects.
            if (!readResult.HasData) // No data, end mark hasn't been received
                return TaskResult.GetFailedDisconnect(this, TaskFailedReason.NoEventsEndMarkReceived);

            // The reply may be another batch, which is handled by calling back into
            // IsValidDataMessageAsync. An empty message is tested only after the known kinds and
            // counts as the end mark, closing the transfer Ok.
            Tuple<bool, TaskResult> validResult = await IsValidDataMessageAsync(readResult, ct);
            if (validResult.Item1)
            {
                return validResult.Item2;
            }
            else if (MessageHelper.IsEmpty(readResult.Data)) // EOF, transmission done
                return TaskResult.GetOk(this);

            return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
        }


        /// <summary>
        /// Unlike the GT branch, no path here reads again: a ping, an events message or a live
        /// location each end the task after at most one reply.
        /// </summary>
        private async Task<TaskResult> DutyReadEndedRelayAsync(ReadResult readResult, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            if (!readResult.HasData) // No data, nothing to handle
                return TaskResult.GetOk(this);

            if (RelayProtoHelper.IsPingMessage(readResult.Data))  // Relay device ping packet, answer Pong
                return await WritePongAsync(ct);

            if (RelayProtoHelper.IsEventsMessage(readResult.Data)) // Save events and Ack them
            {
                // Ack ids are parsed before storing, so a message whose ids can't be parsed is
                // neither stored nor acknowledged, and the connection is dropped.
                int[] eventAckIds = RelayProtoHelper.GetEventAckIds(readResult.Data);
                if (eventAckIds == null)
                    return TaskResult.GetFailedDisconnect(this, TaskFailedReason.ParseMessageError);
                
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, true), GeoPointCollector, ct);

                // The GetState request is only queued on the channel here; this task still goes on
                // to write the ack.
                if(RelayProtoHelper.IsDoGetStateOnEventsMessage(readResult.Data))
                    Channel.EnqueueNextTask(TcpTaskType.GetState);

                // The ack is written only after OnMessageReceivedAsync has completed for these
                // events.
                return await WriteAckEventsAsync(eventAckIds, ct);
            }

            if (RelayProtoHelper.IsLiveLocationMessage(readResult.Data)) // Save live location
            {
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, true), GeoPointCollector, ct);
                // Live locations get no reply.
                return TaskResult.GetOk(this);
            }

            // Other messages are ignored, don't disconnect
            return TaskResult.GetOk(this);
        }

        /// <summary>
        /// A failed write returns its finished, disconnecting TaskResult; a successful write ends
        /// the task Ok.
        /// </summary>
        private async Task<TaskResult> WritePongAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            byte[] pong = RelayProtoHelper.GetPongMessage();
            WriteResult writeResult = await WriteMessageAsync(pong, ct);
            if (writeResult.IsFinished) // Connection is unusable after unsuccessful send
                return writeResult.TaskResult;
            
            return TaskResult.GetOk(this);
        }
        
        /// <summary>
        /// Sends a single ack message that lists every id taken from the events message, tagged
        /// with DialogIdIn.
        /// </summary>
        private async Task<TaskResult> WriteAckEventsAsync(int[] eventAckIds, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            byte[] ackEvents = RelayProtoHelper.GetAckEventsMessage( eventAckIds);
            WriteResult writeResult = await WriteMessageAsync( ackEvents, ct);
            if (writeResult.IsFinished) // Connection is unusable after unsuccessful send
                return writeResult.TaskResult;

            return TaskResult.GetOk(this);
        }

        #endregion

    }   // class LongDutyTask

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
