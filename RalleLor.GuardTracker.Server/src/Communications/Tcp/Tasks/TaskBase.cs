/*
 * Provides the single-run worker that every TCP task derives from, plus the send and receive
 * helpers they share. A subclass implements DoActionAsync; DoWorkAsync stores its TaskResult, and
 * OnCancelled or OnErrorAsync replace it with a cancelled or exception result. OnStoppedAsync then
 * calls Finalize before reporting that result to the channel. ReadMessageCoreAsync maps each
 * packet read code to a ReadResult and switches the protocol strategy on the first packet. On
 * bidirectional protocols it suspends the task when a packet carries another dialog id, until the
 * channel calls Resume. Failures travel as a finished TaskResult inside the ReadResult or
 * WriteResult that is returned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender;
using RalleLor.GuardTracker.Server.Maps;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    /// <summary>
    /// Base class for all task services. Works in single thread, sequentially
    /// Contains infrastructure for sending and receiving data in stream-oriented mechanism
    /// </summary>
    internal abstract class TaskBase : WorkerService
    {
        /// <summary>
        /// Dialog ids packed into outgoing packets and compared with incoming ones: 0 for tasks the
        /// server starts, 128 for tasks reacting to the device.
        /// </summary>
        public const byte DialogIdOut = 0;
        public const byte DialogIdIn = 128;
        /// <summary>
        /// Default read wait used by SendMessageAsync(data, ct), ReadMessageAsync(ct) and the duty
        /// tasks.
        /// </summary>
        protected static readonly TimeSpan DefaultWaitTimeout = TimeSpan.FromSeconds(40);

        private readonly ITaskTcpChannel channel;
        /// <summary>
        /// Per-task state, reset after each ReadMessageAsync call so that every read starts a fresh
        /// timeout computation.
        /// </summary>
        private readonly WaitTimeoutCalculator waitTimeoutCalculator = new WaitTimeoutCalculator();
        /// <summary>
        /// Non-null only while the task is suspended in TryDispatchMessage; Resume completes it.
        /// </summary>
        private TaskCompletionSource<TcpMessage> resumeTcs;
        /// <summary>
        /// Written by DoWorkAsync, OnCancelled or OnErrorAsync and read by OnStoppedAsync; it stays
        /// null if none of these wrote it.
        /// </summary>
        private TaskResult taskResult;

        public TaskBase(ITaskTcpChannel channel)
            : base(channel.FaultLogger)
        {
            this.channel = channel;
        }

        public override WorkerServiceKind Kind
        {
            get { return WorkerServiceKind.NetTask; }
        }

        protected override bool Looped
        {
            get { return false; }
        }

        #region Virtuals, abstracts

        public abstract TcpTaskType TaskType { get; }
        public virtual GeoPointCollector GeoPointCollector { get { return null; } }

        /// <summary>
        /// Decides whether a packet with another dialog id may be handed to the channel; when
        /// false, such a packet fails the read with ReceiveInvalidData.
        /// </summary>
        protected abstract bool CanDispatchMessages { get; }

        public abstract byte DialogId { get; }

        protected abstract Task<TaskResult> DoActionAsync(CancellationToken ct);

        #endregion

        #region Properties

        protected ITaskTcpChannel Channel
        {
            get { return channel; }
        }

        /// <summary>
        /// Used as the disconnect flag when the device reports errors; the default false keeps the
        /// connection open.
        /// </summary>
        protected virtual bool DisconnectOnDeviceErrors
        {
            get { return false; }
        }

        #endregion

        #region overrides

        protected override async Task OnStoppedAsync()
        {
            Logger.Trace(string.Empty);
            // Finalize runs before the channel is told of the result, so any subclass cleanup has
            // finished by the time OnTaskStopped sees it.
            Finalize(taskResult);
            channel.OnTaskStopped(taskResult);
            await base.OnStoppedAsync();
        }

        protected override void OnCancelled()
        {
            Logger.Trace(string.Empty);
            base.OnCancelled();
            // Set after base.OnCancelled and replaces any result already stored.
            taskResult = TaskResult.GetCancelled(this);
        }

        protected override Task OnErrorAsync(Exception ex, CancellationToken ct)
        {
            Logger.Trace(ex.Message);
            // The exception message is kept as FailedDetail; an unhandled exception always forces
            // a disconnect.
            taskResult = TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnhandledException, ex.Message);
            return base.OnErrorAsync(ex, ct);
        }

        #endregion

        protected override async Task DoWorkAsync(CancellationToken ct)
        {
            taskResult = await DoActionAsync(ct);
        }

        protected virtual void Finalize(TaskResult taskResult)
        { }

        /// <summary>
        /// Resumes a suspended task without a message, after which ReadMessageCoreAsync reads the
        /// next packet. resumeTcs is first checked with GuardEx.VariableIsNotNull, so this is meant
        /// only for a suspended task.
        /// </summary>
        public void Resume()
        {
            Logger.Trace(string.Empty);

            GuardEx.VariableIsNotNull(resumeTcs, nameof(resumeTcs));
            resumeTcs.TrySetResult(null);
        }

        /// <summary>
        /// The suspended read returns this message as its own, after the device-error check in
        /// OnReadMessageEndedOk.
        /// </summary>
        public void Resume(TcpMessage tcpMessage)
        {
            Logger.Trace(ByteArrayFormatter.Instance, "data = {0}", tcpMessage.Data);

            GuardEx.VariableIsNotNull(resumeTcs, nameof(resumeTcs));
            resumeTcs.TrySetResult(tcpMessage);
        }

        /// <summary>
        /// Packs with the current ProtoStrategy and this task's DialogId. If packing fails it
        /// throws InternalException instead of returning a result; a faulted write returns the
        /// WriteResult of a failed, disconnecting TaskResult.
        /// </summary>
        protected virtual async Task<WriteResult> WriteMessageAsync(byte[] data, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            byte[] packet;
            if (!Channel.ProtoStrategy.PackData(data, DialogId, out packet))
                throw new InternalException("Can't pack message");

            PacketSender.PacketWriteRC rc = await Channel.PacketWriter.WritePacketAsync(packet, ct);
            switch (rc)
            {
                case PacketWriteRC.Ok:
                    return WriteResult.GetSuccess();

                // infrastructure faults
                case PacketWriteRC.Faulted:
                    return TaskResult.GetFailedDisconnect(this, TaskFailedReason.TransmitDataFaulted).WriteResult;

                default:
                    throw GuardEx.GetDefaultSwitchEnum(rc);
            }
        }

        /// <summary>
        /// Both short overloads use stopOnNoData true, so a timeout fails the task and disconnects.
        /// </summary>
        protected Task<ReadResult> ReadMessageAsync(CancellationToken ct)
        {
            return ReadMessageAsync(DefaultWaitTimeout, true, ct);
        }

        protected Task<ReadResult> ReadMessageAsync(TimeSpan waitTimeout, CancellationToken ct)
        {
            return ReadMessageAsync(waitTimeout, true, ct);
        }

        /// <summary>
        /// The calculator is reset in finally once the async read has finished.
        /// </summary>
        protected async Task<ReadResult> ReadMessageAsync(TimeSpan waitTimeout, bool stopOnNoData, CancellationToken ct)
        {
            try
            {
                return await ReadMessageCoreAsync(waitTimeout, stopOnNoData, ct);
            }
            finally
            {
                waitTimeoutCalculator.Reset();
            }
        }

        /// <summary>
        /// Handling all situation and returns task's ReadResult
        /// </summary>
        private async Task<ReadResult> ReadMessageCoreAsync(TimeSpan waitTimeout, bool stopOnNoData, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            while (true)
            {
                // A null timeout means no wait remains; it is treated as an expired timeout and
                // the reader is not called.
                TimeSpan? actualTimeout = waitTimeoutCalculator.GetNextWaitTimeout(waitTimeout);
                Logger.Trace("actualTimeout = {0} s", actualTimeout?.TotalSeconds);

                PacketSender.PacketReadResult result;
                if (actualTimeout.HasValue)
                {
                    result = await Channel.PacketReader.ReadPacketAsync(actualTimeout.Value, ct);
                }
                else
                {
                    result = new PacketSender.PacketReadResult(PacketSender.PacketReadRC.TimeoutExpired);
                }

                // PacketReader.ProtocolVersion references recognized protocol. Set own ProtoStrategy to recognized protocol on first packet
                switch (result.RC)
                {
                    case PacketReadRC.Ok:

                        // The replacement happens before unpacking, so this very packet is
                        // unpacked, and all later IsRelayProto checks are made, with the strategy
                        // for the version the reader recognized.
                        if (result.PacketInfo.FirstPacket)
                        {
                            Channel.ProtoStrategy = ProtoStrategyBase.GetInstance(Channel.PacketReader.ProtocolVersion.Value);
                        }

                        byte? packetDialogId;
                        byte[] data;
                        if (!Channel.ProtoStrategy.UnpackData(result.PacketInfo.Packet, out packetDialogId, out data))
                            return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnpackDataError).ReadResult;

                        Logger.Trace(ByteArrayFormatter.Instance, "Unpack OK, dialogId = {0}, message = {1}", packetDialogId, data);
                        TcpMessage tcpMessage = new TcpMessage(data, result.PacketInfo.Encrypted, Channel.ProtoStrategy.IsRelayProto);

                        // Only bidirectional protocols have their dialog ids compared, and
                        // packetDialogId.Value is read only then; otherwise every packet belongs
                        // to this task.
                        if (Channel.ProtoStrategy.IsBidirectional && packetDialogId.Value != DialogId)
                        {
                            Logger.Trace("Dialog id mismatch, dialogId = {0}", packetDialogId);

                            Tuple<bool, TcpMessage> dispatchResult = await TryDispatchMessage(tcpMessage, packetDialogId.Value, ct);
                            if (!dispatchResult.Item1)
                            {
                                Logger.Warn(ByteArrayFormatter.Instance, "Dispatch message failed, packetDialogId = {0}, message = {1}", packetDialogId.Value, tcpMessage.Data);
                                return TaskResult.GetFailedDisconnect(this, TaskFailedReason.ReceiveInvalidData).ReadResult;
                            }

                            // message dispatched
                            if (dispatchResult.Item2 == null)
                            {
                                // A null resume means the channel handled the packet and released
                                // this task. The loop reads again without resetting the
                                // calculator.
                                continue;
                            }

                            // A message passed to Resume is treated as this task's own read.
                            return OnReadMessageEndedOk(dispatchResult.Item2);
                        }

                        return OnReadMessageEndedOk(tcpMessage);

                    case PacketReadRC.TimeoutExpired:
                        if (stopOnNoData) // Equipment doesn't follow the rules and can be late
                            return TaskResult.GetFailedDisconnect(this, TaskFailedReason.WaitingDataTimeoutExpired).ReadResult;

                        // With stopOnNoData false a timeout is not a failure; the empty result
                        // lets the caller decide what to do.
                        return ReadResult.GetEmpty();

                    case PacketReadRC.InvalidData:
                        return TaskResult.GetFailedDisconnect(this, TaskFailedReason.ReceiveInvalidData).ReadResult;

                    // infrastructure faults
                    case PacketReadRC.Faulted:
                        return TaskResult.GetFailedDisconnect(this, TaskFailedReason.ReceiveDataFaulted).ReadResult;

                    case PacketReadRC.RemoteSocketClosed:
                        return TaskResult.GetFailedDisconnect(this, TaskFailedReason.RemoteSocketClosed).ReadResult;

                    case PacketReadRC.UnsupportedVersion:
                        return TaskResult.GetFailedDisconnect(this, TaskFailedReason.IncompatibleDevice).ReadResult;

                    default:
                        // A read code without a case ends in the exception returned by
                        // GuardEx.GetDefaultSwitchEnum.
                        throw GuardEx.GetDefaultSwitchEnum(result.RC);
                }
            }
        }

        /// <summary>
        /// Returns (false, null) if the message can't be dispatched, else suspends this task and returns (true, message the task has been resumed with)
        /// </summary>
        private async Task<Tuple<bool, TcpMessage>> TryDispatchMessage(TcpMessage tcpMessage, byte packetDialogId, CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            var falseResult = new Tuple<bool, TcpMessage>(false, null);

            if (!CanDispatchMessages)
                return falseResult;

            // Suspends this task
            GuardEx.VariableIsNull(resumeTcs, nameof(resumeTcs));

            // GuardEx.VariableIsNull first checks that no suspension is pending, so a task holds
            // at most one. RunContinuationsAsynchronously keeps the rest of this read from running
            // inline on the thread that calls Resume.
            resumeTcs = new TaskCompletionSource<TcpMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Cancellation completes the wait as cancelled, so the await throws
            // OperationCanceledException and the finally block still clears the state.
            CancellationTokenRegistration ctr = ct.Register(() => resumeTcs.TrySetCanceled(ct));

            TcpMessage resumeTcpMessage = null;
            bool dispatched;
            try
            {
                // If the channel refuses the message, the task is never suspended and the caller
                // fails with ReceiveInvalidData.
                dispatched = Channel.DispatchMessage(tcpMessage, packetDialogId);
                if (dispatched)
                    resumeTcpMessage = await resumeTcs.Task;
            }
            finally
            {
                ctr.Dispose();
                // Cleared in every case, so a later dispatch can suspend again and Resume cannot
                // complete an old source.
                resumeTcs = null;
            }

            return dispatched ? new Tuple<bool, TcpMessage>(true, resumeTcpMessage) : falseResult;
        }

        /// <summary>
        /// Counts as a successful read for the channel even when the payload then reports a device
        /// error. The modelType output becomes DeviceErrorCode, and the failure disconnects only if
        /// DisconnectOnDeviceErrors is true.
        /// </summary>
        protected ReadResult OnReadMessageEndedOk(TcpMessage tcpMessage)
        {
            Logger.Trace(string.Empty);

            Channel.OnReadSuccess();

            byte? modelType;
            if (Channel.ProtoStrategy.HasDeviceErrors(tcpMessage.Data, out modelType))
            {
                return TaskResult.GetFailed(this, TaskFailedReason.DeviceError, DisconnectOnDeviceErrors, modelType).ReadResult;
            }

            return ReadResult.GetSuccess(tcpMessage.Data, tcpMessage.Encrypted);
        }

        protected Task<ReadResult> SendMessageAsync(byte[] data, CancellationToken ct)
        {
            return SendMessageAsync(data, DefaultWaitTimeout, true, ct);
        }

        /// <summary>
        /// Writes, then reads. A failed write is turned into the ReadResult of the same TaskResult,
        /// so callers only need to test IsFinished.
        /// </summary>
        protected async Task<ReadResult> SendMessageAsync(byte[] data, TimeSpan readTimeout, bool stopOnNoData, CancellationToken ct)
        {
            WriteResult writeResult = await WriteMessageAsync(data, ct);
            if (writeResult.IsFinished) // Connection is unusable after unsuccessful send
                return writeResult.TaskResult.ReadResult;

            return await ReadMessageAsync(readTimeout, stopOnNoData, ct);
        }

    }   // class TaskBase

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
