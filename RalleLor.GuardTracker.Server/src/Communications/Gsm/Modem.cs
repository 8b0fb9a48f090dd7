/*
 * Drives one GSM modem as a looped worker that cycles through a fixed list of actions: a periodic
 * or requested hardware reset, initialization, signal and network polling, reading incoming SMS,
 * handling incoming calls, and running queued remote commands. A small state machine held in
 * FsmState (Initialization, Gsm, OnLine, Disabled) decides which of those actions do anything, and
 * most of them act only in Gsm. The observable state sits behind one lock, and the listener is
 * notified after each change. Tasks built from incoming calls or remote commands run one at a time
 * through currentTask and call back through the ITaskModem members to dial, send, answer and hang
 * up; those members move the state machine according to the modem's result codes. A remote command
 * is locked before its task runs and unlocked with the task's end status afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
    internal class Modem : WorkerService, ITaskModem
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly ObjectId modemId;
        private readonly ModemDebugLogger modemDebugLogger;
        private readonly IModemListener modemListener;
        private readonly ModemServices svcs;
        private readonly GsmModem gsmModem;

        /// <summary>
        /// Interval between unconditional hardware resets; lastResetModemTime starts at
        /// DateTime.MinValue, so the first pass of ResetModemActionAsync always resets.
        /// </summary>
        private readonly TimeSpan resetTimeout = TimeSpan.FromHours(3);
        /// <summary>
        /// How long InitModemActionAsync keeps retrying in Initialization, counted from
        /// firstInitModemTime, before it moves the modem to Disabled.
        /// </summary>
        private readonly TimeSpan failTimeout = TimeSpan.FromMinutes(1);
        /// <summary>
        /// While Disabled, hardware resets before init attempts are spaced at least this far apart.
        /// </summary>
        private readonly TimeSpan failResetModemTimeout = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Keeps the parts of multipart SMS across polling passes until a sequence completes or
        /// expires.
        /// </summary>
        private readonly MultipartPduManager multipartPduManager = new MultipartPduManager();

        /// <summary>
        /// Guards fsmState, netState, signalLevel, deleteSmsEnabled and csdConnectionInfo; the
        /// property setters release it before calling the listener.
        /// </summary>
        private readonly object stateLock = new object();

        private ModemFsmState fsmState = ModemFsmState.Initialization;
        private DateTime lastResetModemTime;
        private DateTime? firstInitModemTime;
        private NetState? netState;
        private SignalLevel? signalLevel;
        private bool deleteSmsEnabled = true;
        private CsdConnectionInfo csdConnectionInfo;
        /// <summary>
        /// Reset request flag: Reset sets it to 1 and ResetModemActionAsync swaps it back to 0
        /// atomically, so a request from another thread is consumed once and a later request is not
        /// lost.
        /// </summary>
        private int reset;

        /// <summary>
        /// Run one per loop pass by DoWorkAsync in this order, so reset and init come before the
        /// polling actions; the four polling and task actions return early unless the state is Gsm.
        /// </summary>
        private readonly Func<CancellationToken, Task>[] actions;
        /// <summary>
        /// Index into actions of the one to run next; OnLoopErrorAsync sets it back to 0.
        /// </summary>
        private int nextActionIndex;

        /// <summary>
        /// Task now running, set just before RunCurrentTaskAsync and cleared by
        /// FinalizeCurrentTask; the FsmState setter forwards state changes to it.
        /// </summary>
        private TaskBase currentTask;

        protected override Logger Logger { get { return _logger; } }

        public override WorkerServiceKind Kind { get { return WorkerServiceKind.TaskProcessing; } }

        protected override bool Looped { get { return true; } }

        public Modem(ObjectId modemId,
                       string portName,
                       ModemDebugLogger modemDebugLogger,
                       IModemListener modemListener,
                       ModemServices modemServices)
            : base(modemServices.FaultLogger)
        {
            this.modemId = modemId;
            this.modemDebugLogger = modemDebugLogger;
            this.modemListener = modemListener;
            this.svcs = modemServices;

            this.gsmModem = new GsmModem(portName, modemDebugLogger, modemServices.FaultLogger);

            this.actions = new Func<CancellationToken, Task>[]
                               {
                                   this.ResetModemActionAsync,
                                   this.InitModemActionAsync,
                                   this.CheckNetParametersActionNewAsync,
                                   this.CheckIncomingSmsActionAsync,
                                   this.CheckIncomingCallsActionAsync,
                                   this.ProcessExternalTaskActionAsync
                               };
        }

        public ObjectId ModemId
        {
            get { return this.modemId; }
        }

        public ModemFsmState FsmState
        {
            get
            {
                lock (this.stateLock)
                {
                    return this.fsmState;
                }
            }

            private set
            {
                lock (this.stateLock)
                {
                    // A switch from Disabled to Initialization is ignored, so while Disabled the
                    // calls that ask for Initialization (ProcessModemErrors,
                    // ResetModemActionAsync) keep it Disabled, and only a successful init (to Gsm)
                    // or OnLoopErrorAsync leaves it.
                    if (value == this.fsmState || (value == ModemFsmState.Initialization && this.fsmState == ModemFsmState.Disabled))
                        return;

                    this.fsmState = value;
                }
                
                // The listener and the running task are told after the lock is released, so they
                // can read the state back through the locking getters.
                this.modemListener.OnModemStateChanged(this.ModemId);
                this.modemListener.OnModemFsmStateChanged(this);
                if (this.currentTask != null)
                    this.currentTask.OnModemFsmStateChanged();

                // Forces InitModemActionAsync to reset the hardware on its next pass, because
                // DateTime.Now minus MinValue always exceeds failResetModemTimeout.
                if (this.fsmState == ModemFsmState.Disabled)
                    this.lastResetModemTime = DateTime.MinValue;

                // A CSD connection exists only in OnLine, so leaving that state clears it, which
                // in turn notifies the listener for the unit that was connected.
                if (this.fsmState != ModemFsmState.OnLine)
                    this.CsdConnectionInfo = null;

                this.modemDebugLogger.AddDebugText(string.Format(@"SWITCHED TO MODE: {0}", this.fsmState));
                this.Logger.Trace("fsmState = {0}", this.fsmState);
            }
        }

        public NetState? NetState
        {
            get
            {
                lock (this.stateLock)
                {
                    return this.netState;
                }
            }

            private set
            {
                lock (this.stateLock)
                {
                    if (value == this.netState)
                        return;

                    this.netState = value;
                }
                
                this.modemListener.OnModemStateChanged(this.ModemId);
            }
        }

        public SignalLevel? SignalLevel
        {
            get
            {
                lock (this.stateLock)
                {
                    return this.signalLevel;
                }
            }

            private set
            {
                lock (this.stateLock)
                {
                    if (value == this.signalLevel)
                        return;

                    this.signalLevel = value;
                }
                
                this.modemListener.OnModemStateChanged(this.ModemId);
            }
        }

        public bool DeleteSmsEnabled
        {
            get
            {
                lock (this.stateLock)
                {
                    return this.deleteSmsEnabled;
                }
            }

            set
            {
                lock (this.stateLock)
                {
                    if (value == this.deleteSmsEnabled)
                        return;

                    this.deleteSmsEnabled = value;
                }
                
                this.modemListener.OnModemStateChanged(this.ModemId);
            }
        }

        public CsdConnectionInfo CsdConnectionInfo
        {
            get
            {
                lock (this.stateLock)
                {
                    return this.csdConnectionInfo;
                }
            }

            private set
            {
                CsdConnectionInfo prevCsdConnectionInfo;
                lock (this.stateLock)
                {
                    if (value == this.csdConnectionInfo)
                        return;

                    prevCsdConnectionInfo = this.csdConnectionInfo;
                    this.csdConnectionInfo = value;
                }

                // Both the unit losing the connection and the unit gaining it are reported, so
                // each unit's display can refresh; for example, replacing unit A's connection with
                // unit B's gives two notifications.
                if (prevCsdConnectionInfo != null)
                    this.modemListener.OnUnitCsdConnectionChanged(prevCsdConnectionInfo.UnitId);
                if (this.csdConnectionInfo != null)
                    this.modemListener.OnUnitCsdConnectionChanged(this.csdConnectionInfo.UnitId);
            }
        }

        protected override async Task OnStoppedAsync()
        {
            this.Logger.Trace(string.Empty);

            await this.gsmModem.ClosePortAndDataReaderAsync();

            await base.OnStoppedAsync();
        }

        protected override async Task OnLoopErrorAsync()
        {
            this.Logger.Trace(string.Empty);
            await this.gsmModem.ClosePortAndDataReaderAsync();

            // The fields are written directly rather than through the FsmState setter, so the
            // Disabled-to-Initialization block does not apply and the state is forced back to
            // Initialization.
            lock (this.stateLock)
            {
                this.fsmState = ModemFsmState.Initialization;
                this.netState = null;
                this.signalLevel = null;
            }
            
            this.modemListener.OnModemStateChanged(this.ModemId);
            this.modemListener.OnModemFsmStateChanged(this);
            
            this.CsdConnectionInfo = null;
            // With lastResetModemTime at MinValue the next ResetModemActionAsync resets at once,
            // and clearing firstInitModemTime restarts the one-minute init window.
            this.lastResetModemTime = DateTime.MinValue;
            this.firstInitModemTime = null;

            this.currentTask = null;
            // The next loop pass starts again with the reset action.
            this.nextActionIndex = 0;
            await base.OnLoopErrorAsync();
        }

        protected override Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
        {
            this.modemListener.OnModemStateChanged(this.ModemId);
            return base.DoInitializationAsync(ct);
        }

        protected override async Task DoWorkAsync(CancellationToken ct)
        {
            // The index advances only after the action finishes without throwing; after the last
            // of the six actions (index 5) it wraps to 0.
            await this.actions[this.nextActionIndex](ct);
            this.nextActionIndex = this.nextActionIndex == this.actions.Length - 1 ? 0 : this.nextActionIndex + 1;
        }

        #region IModem

        public ModemStateInfo GetModemStateInfo()
        {
            lock (this.stateLock)
            {
                // All four values are read under one lock, so the snapshot never mixes values from
                // before and after a concurrent change.
                return new ModemStateInfo
                           {
                               FsmState = this.fsmState,
                               NetState = this.netState,
                               SignalLevel = this.signalLevel,
                               DeleteSmsEnabled = this.deleteSmsEnabled
                           };
            }
        }

        public void Reset()
        {
            Interlocked.Exchange(ref this.reset, 1);
        }

        #endregion

        private void ProcessModemErrors(RC rc)
        {
            // Any other code, including Ok and Connect, leaves the state unchanged.
            switch (rc)
            {
                case RC.NoCarrier:
                case RC.Busy:
                case RC.NoDialTone:
                case RC.DialError:
                case RC.Error:
                    this.FsmState = ModemFsmState.Initialization;
                    break;
                
                case RC.PortError:
                    this.FsmState = ModemFsmState.Disabled;
                    break;
            }
        }

        private async Task ResetModemActionAsync(CancellationToken ct)
        {
            // The flag is cleared whether or not a reset follows; a reset runs on request or when
            // more than resetTimeout has passed since the last one.
            int original = Interlocked.Exchange(ref this.reset, 0);
            if (original != 0 || DateTime.Now - this.lastResetModemTime > this.resetTimeout)
            {
                await this.gsmModem.ResetAsync(ct);
                this.lastResetModemTime = DateTime.Now;
                // After a reset the modem must be initialized again; if the state is Disabled the
                // setter keeps it Disabled.
                this.FsmState = ModemFsmState.Initialization;
            }
        }

        private async Task InitModemActionAsync(CancellationToken ct)
        {
            if (this.FsmState != ModemFsmState.Initialization && this.FsmState != ModemFsmState.Disabled)
                return;

            // Example: the first init attempt at t=0 sets firstInitModemTime; attempts keep
            // failing, and on the first pass after t=60s the state becomes Disabled, which also
            // sets lastResetModemTime to MinValue so a reset follows right below.
            if (this.FsmState == ModemFsmState.Initialization && this.firstInitModemTime != null && DateTime.Now - this.firstInitModemTime > this.failTimeout)
                this.FsmState = ModemFsmState.Disabled;

            if (this.firstInitModemTime == null)
                this.firstInitModemTime = DateTime.Now;

            // While Disabled the hardware is reset at most once per failResetModemTimeout, but
            // InitAsync is still tried on every pass.
            if (this.FsmState == ModemFsmState.Disabled && DateTime.Now - this.lastResetModemTime > this.failResetModemTimeout)
            {
                await this.gsmModem.ResetAsync(ct);
                this.lastResetModemTime = DateTime.Now;
            }

            RC rc = await this.gsmModem.InitAsync(ct);

            this.ProcessModemErrors(rc);
            if (rc == RC.Ok)
            {
                // Success is the only way out of Disabled through the setter; clearing
                // firstInitModemTime makes a later fall back to Initialization start a new
                // one-minute window.
                this.FsmState = ModemFsmState.Gsm;
                this.firstInitModemTime = null;
            }
        }

        private async Task CheckNetParametersActionNewAsync(CancellationToken ct)
        {
            if (this.FsmState != ModemFsmState.Gsm)
                return;

            // Signal level is read first; if that command fails the network state is not queried
            // on this pass and keeps its old value.
            var signalLevelResult = await this.gsmModem.GetSignalLevelAsync(ct);
            this.ProcessModemErrors(signalLevelResult.Item1);
            if (signalLevelResult.Item1 != RC.Ok)
                return;

            this.SignalLevel = signalLevelResult.Item2;

            var netStateResult = await this.gsmModem.GetNetStateAsync(ct);
            this.ProcessModemErrors(netStateResult.Item1);
            if (netStateResult.Item1 != RC.Ok)
                return;

            this.NetState = netStateResult.Item2;
        }

        private async Task CheckIncomingSmsActionAsync(CancellationToken ct)
        {
            if (this.FsmState != ModemFsmState.Gsm)
                return;

            // Expired incomplete multipart sequences are dropped before new parts are registered.
            this.multipartPduManager.PurgeExpired();

            var smsResult = await this.gsmModem.ReadSmsAsync(SmsStatus.All, ct);
            this.ProcessModemErrors(smsResult.Item1);
            if (smsResult.Item1 != RC.Ok)
                return;

            // Deletion runs before the messages are decoded and passed on; if it fails, this batch
            // is not dispatched, and since it was not deleted it is read again on a later pass.
            if (this.DeleteSmsEnabled)
            {
                RC deleteSmsRC = await this.gsmModem.DeleteSmsAsync(ct);
                this.ProcessModemErrors(deleteSmsRC);
                if (deleteSmsRC != RC.Ok)
                    return;
            }

            if (MiscUtils.IsArrayNullOrEmpty(smsResult.Item2))
                return;
            
            SmsInfo[] unpackErrorSmsInfoArray;

            // PDUs that cannot be unpacked come back in the out array and are only written to the
            // debug log.
            var unpackedPduInfoArray = SmsEncoder.UnpackPdu(smsResult.Item2, out unpackErrorSmsInfoArray);

            if (!MiscUtils.IsArrayNullOrEmpty(unpackErrorSmsInfoArray))
            {
                foreach (SmsInfo smsInfo in unpackErrorSmsInfoArray)
                {
                    this.modemDebugLogger.AddDebugText("PDU unpack error: " + smsInfo.Pdu);
                }
            }
            
            if (!MiscUtils.IsArrayNullOrEmpty(unpackedPduInfoArray))
            {
                foreach (PduInfo pduInfo in unpackedPduInfoArray)
                {
                    // Single-part messages go to the listener at once; parts of multipart messages
                    // wait in the manager.
                    if (pduInfo.Multipart)
                    {
                        this.multipartPduManager.Register(pduInfo);
                    }
                    else
                    {
                        IncomingSms incomingSms = IncomingSms.Create(new[] { pduInfo });
                        await this.modemListener.OnModemSmsReceivedAsync(incomingSms, ct);
                    }
                }

                // Completed sequences are taken only after the whole batch is registered, so parts
                // read in the same pass can complete each other; this runs only when the batch has
                // unpacked PDUs.
                PduInfo[][] completedPduInfoSequences = this.multipartPduManager.PopCompletedSequences();
                if (!MiscUtils.IsArrayNullOrEmpty(completedPduInfoSequences))
                {
                    foreach (PduInfo[] pduInfoSequence in completedPduInfoSequences)
                    {
                        IncomingSms incomingSms = IncomingSms.Create(pduInfoSequence);
                        await this.modemListener.OnModemSmsReceivedAsync(incomingSms, ct);
                    }
                }
            }
        }

        private async Task CheckIncomingCallsActionAsync(CancellationToken ct)
        {
            if (this.FsmState != ModemFsmState.Gsm)
                return;

            var callInfoResult = await this.gsmModem.GetCallInfoAsync(true, ct);
            this.ProcessModemErrors(callInfoResult.Item1);
            if (callInfoResult.Item1 != RC.Ok)
                return;

            // No current call, so there is nothing to answer or hang up.
            if (callInfoResult.Item2 == null)
                return;

            if (callInfoResult.Item2.State == CallState.Incoming)
            {
                InternalTaskInfo taskInfo = await this.modemListener.OnModemCallReceivedAsync(this.ModemId, callInfoResult.Item2, ct);
                // The listener decides whether the incoming call becomes an internal task for a
                // unit; the task handles the call itself, so the hang-up below is skipped.
                if (taskInfo != null)
                {
                    this.currentTask = InternalTaskFactory.CreateTask(taskInfo.TaskType, this, taskInfo.UnitId);
                    await this.RunCurrentTaskAsync(ct);
                    return;
                }
            }

            // Calls that are not incoming, and incoming calls the listener declines, are hung up.
            RC rc = await this.gsmModem.HangUpAsync(false, ct);
            this.ProcessModemErrors(rc);
        }

        private async Task ProcessExternalTaskActionAsync(CancellationToken ct)
        {
            if (this.FsmState != ModemFsmState.Gsm)
                return;

            // Null when no transport is allowed or no command could be locked for this modem.
            this.currentTask = this.CreateExternalTask();
            if (this.currentTask == null)
                return;

            await this.RunCurrentTaskAsync(ct);
        }

        private ExternalTaskBase CreateExternalTask()
        {
            IModem modem;

            using (IElementSession serverReadSession = this.svcs.DataSessionProvider.CreateServerSession())
            {
                // The modem's own settings are read from a fresh server session on every call, so
                // changes to them apply from the next pass.
                modem = serverReadSession.GetElement<IModem>(this.ModemId);
                List<Transport> allowedTransports = new List<Transport>();
                if (modem.OutgoingSmsEnabled)
                    allowedTransports.Add(Transport.Sms);
                if (modem.OutgoingCsdCallsEnabled)
                    allowedTransports.Add(Transport.CsdCall);
                if (modem.VoiceMode == ModemVoiceMode.VoiceCall)
                    allowedTransports.Add(Transport.VoiceCall);

                // With no transport allowed, no command is locked.
                if (allowedTransports.Count == 0)
                    return null;

                // With unit bindings off, null is passed instead of an id list.
                ObjectId[] unitIds = modem.UnitBindingsEnabled ? modem.Units.Select(unit => unit.Id).ToArray() : null;

                // The factory lambda turns the locked command's data into the task; the lock is
                // released in FinalizeCurrentTask through UnlockCommand.
                var result = this.svcs.RemoteCommandManager.LockNextCommandForExecution(allowedTransports.ToArray(),
                                                                                unitIds,
                                                                                null,
                                                                                commandData => ExternalTaskFactory.CreateTask(commandData, this));
                return result;
            }
        }

        private async Task RunCurrentTaskAsync(CancellationToken ct)
        {
            // The result is recorded before each rethrow so the finally block can finalize the
            // task with a cancelled or failed status; the exception still reaches the worker loop.
            TaskResult taskResult = null;
            try
            {
                taskResult = await this.currentTask.DoActionAsync(ct);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                taskResult = TaskResult.GetCancelled();
                throw;
            }
            catch (Exception ex)
            {
                taskResult = TaskResult.GetFailed(ex.Message);
                throw;
            }
            finally
            {
                this.FinalizeCurrentTask(taskResult);
            }
        }

        private void FinalizeCurrentTask(TaskResult taskResult)
        {
            // Ends the track registration that the task's geo point collector was using.
            if (this.currentTask.GeoPointCollector != null)
                this.svcs.GeoPointRegistrator.EndTrackRegistration(this.currentTask.GeoPointCollector);
            
            ExternalTaskBase externalTask = this.currentTask as ExternalTaskBase;
            if (externalTask != null)
            {
                // External tasks map their end status onto the command's unlock status, so the
                // command manager learns whether the command completed, failed or was cancelled.
                externalTask.Finalize(taskResult);

                UnlockCommandStatus unlockCommandStatus;
                switch (taskResult.EndStatus)
                {
                    case TaskEndStatus.Ok:
                        unlockCommandStatus = UnlockCommandStatus.Completed;
                        break;

                    case TaskEndStatus.Failed:
                        unlockCommandStatus = UnlockCommandStatus.Failed;
                        break;

                    case TaskEndStatus.Cancelled:
                        unlockCommandStatus = UnlockCommandStatus.Cancelled;
                        break;

                    default:
                        // An end status outside the three handled values throws here, before the
                        // command is unlocked.
                        throw GuardEx.GetDefaultSwitchEnum(taskResult.EndStatus);
                }

                this.svcs.RemoteCommandManager.UnlockCommand(externalTask.CommandData.Command, unlockCommandStatus);
            }

            // Cleared so the FsmState setter stops forwarding state changes to a finished task.
            this.currentTask = null;
        }

        #region ITaskModem

        ModemFsmState ITaskModem.FsmState
        {
            get { return this.FsmState; }
        }

        IDataSessionProvider ITaskModem.DataSessionProvider
        {
            get { return this.svcs.DataSessionProvider; }
        }

        LicenseManager ITaskModem.LicenseManager
        {
            get { return this.svcs.LicenseManager; }
        }

        async Task<bool> ITaskModem.ConnectCsdAsync(string phone, CsdProtocol protocol, ObjectId unitId, int count, CancellationToken ct)
        {
            this.Logger.Trace("phone = {0}, protocol = {1}", phone, protocol);

            // Up to count dial attempts; only result codes other than Connect, NoCarrier, Busy and
            // PortError lead to another attempt, and count 0 returns false without dialing.
            for (int i = 0; i < count; i++)
            {
                RC rc = await this.gsmModem.DialCsdAsync(phone, protocol, ct);
                switch (rc)
                {
                    #region case RC.Connect

                    case RC.Connect:
                        // The connection info is set before switching to OnLine, so listeners told
                        // of the OnLine state can already see which unit is connected.
                        this.CsdConnectionInfo = new CsdConnectionInfo(unitId, Direction.Out);
                        this.FsmState = ModemFsmState.OnLine;
                        return true;

                    #endregion
                    #region case RC.NoCarrier, RC.Busy

                    case RC.NoCarrier:
                    case RC.Busy:
                        // Moves to Initialization directly, so the remaining attempts are not
                        // used.
                        this.FsmState = ModemFsmState.Initialization;
                        return false;

                    #endregion
                    #region case RC.PortError

                    case RC.PortError:
                        this.FsmState = ModemFsmState.Disabled;
                        return false;

                    #endregion
                }
            }

            return false;
        }

        async Task<Tuple<bool, string>> ITaskModem.SendDataAsync(string data, IPrimaryValidator validator, CancellationToken ct)
        {
            this.Logger.Trace("data = " + data);
            var rcAndAnswer = await this.gsmModem.SendDataAsync(data, validator, ct);
            // Unlike ProcessModemErrors, a lost carrier or error here drops back to Gsm rather
            // than Initialization, and leaving OnLine clears the CSD connection.
            switch (rcAndAnswer.Item1)
            {
                case RC.Ok:
                    return new Tuple<bool, string>(true, rcAndAnswer.Item2);
                #region case RC.PortError
                case RC.PortError:
                    this.FsmState = ModemFsmState.Disabled;
                    break;
                #endregion
                #region case RC.NoCarrier, RC.Error

                case RC.NoCarrier:
                case RC.Error:
                    this.FsmState = ModemFsmState.Gsm;
                    break;

                #endregion
            }

            // Any result other than Ok, including codes that leave the state unchanged, returns
            // false with an empty answer.
            return new Tuple<bool, string>(false, string.Empty);
        }

        async Task<bool> ITaskModem.SendSmsAsync(string pdu, CancellationToken ct)
        {
            this.Logger.Trace("pdu = {0}", pdu);
            RC rc = await this.gsmModem.SendSmsAsync(pdu, ct);
            this.ProcessModemErrors(rc);
            return rc == RC.Ok;
        }

        async Task<bool> ITaskModem.AnswerCallAsync(ObjectId unitId, CancellationToken ct)
        {
            this.Logger.Trace(string.Empty);
            RC rc = await this.gsmModem.AnswerAsync(ct);
            this.ProcessModemErrors(rc);

            // Only Connect counts as answered; the connection is recorded as inbound for the given
            // unit.
            if (rc == RC.Connect)
            {
                this.CsdConnectionInfo = new CsdConnectionInfo(unitId, Direction.In);
                this.FsmState = ModemFsmState.OnLine;
            }

            return rc == RC.Connect;
        }

        async Task<bool> ITaskModem.TestVoiceCallAsync(string phone, CancellationToken ct)
        {
            this.Logger.Trace("phone = " + phone);
            RC rc = await this.gsmModem.DialVoiceAsync(phone, ct);
            this.ProcessModemErrors(rc);
            if (rc != RC.Ok)
                return false;                

            bool alerting = false;
            bool stop = false;
            bool ok = false;
            // Initial window of 40 seconds for the call to reach the alerting state; once alerting
            // is seen, the window restarts with the configured alerting duration.
            TimeSpan timeSpan = new TimeSpan(0, 0, 40);
            DateTime startTime = DateTime.Now;

            while (!stop && (DateTime.Now - startTime) <= timeSpan)
            {
                var result = await this.gsmModem.GetCallInfoAsync(false, ct);
                this.ProcessModemErrors(result.Item1);
                switch (result.Item1)
                {
                    case RC.Ok:
                        // After alerting, the call disappearing counts as success, and any state
                        // other than still alerting ends the test without success.
                        if (alerting)
                        {
                            if (result.Item2 == null)
                            {
                                ok = true;
                                stop = true;
                            }
                            else if (result.Item2.State != CallState.Alerting)
                                stop = true;
                        }
                        else
                        {
                            // Before alerting, the call disappearing or reaching any state other
                            // than Dialing or Alerting ends the test without success.
                            if (result.Item2 == null)
                                stop = true;
                            else if (result.Item2.State == CallState.Alerting)
                            {
                                timeSpan = this.svcs.ServerConfigProvider.GetServerConfig().TestVoiceCallAlertingDuration;
                                startTime = DateTime.Now;
                                alerting = true;
                            }
                            else if (result.Item2.State != CallState.Dialing)
                                stop = true;
                        }
                        break;

                    // NoCarrier counts as success only after alerting was seen; ProcessModemErrors
                    // has already moved the state to Initialization.
                    case RC.NoCarrier:
                        ok = alerting;
                        stop = true;
                        break;
                    // Busy counts as success; it also moves the state to Initialization through
                    // ProcessModemErrors, which skips the hang-up below.
                    case RC.Busy:
                        ok = true;
                        stop = true;
                        break;

                    default:
                        stop = true;
                        break;
                }
            }

            // The call is hung up only if no error has moved the modem out of Gsm; for example,
            // after a Busy result the state is Initialization and no hang-up is sent.
            if (this.FsmState == ModemFsmState.Gsm)
            {
                rc = await this.gsmModem.HangUpAsync(false, ct);
                this.ProcessModemErrors(rc);
            }
            
            return ok;
        }

        async Task ITaskModem.HangUpAsync(CancellationToken ct)
        {
            this.Logger.Trace(string.Empty);

            // Whether a data connection is open is passed on so the hang-up can take that into
            // account.
            bool onLine = this.FsmState == ModemFsmState.OnLine;
            RC rc = await this.gsmModem.HangUpAsync(onLine, ct);
            switch (rc)
            {
                case RC.NoCarrier:
                case RC.Busy:
                    this.FsmState = ModemFsmState.Initialization;
                    break;

                case RC.PortError:
                    this.FsmState = ModemFsmState.Disabled;
                    break;
                    
                // Any other result, Ok included, returns to Gsm, and leaving OnLine also clears
                // the CSD connection info.
                default:
                    this.FsmState = ModemFsmState.Gsm;
                    break;
            }
        }

        Task ITaskModem.OnCsdPacketReceivedAsync(ObjectId unitId, GeoPointCollector geoPointCollector, string packet, CsdParser[] parsers, Direction connectionDirection, CancellationToken ct)
        {
            this.Logger.Trace("packet = " + packet);
            // CSD packets are only traced here and passed on to the listener, which does the
            // parsing with the given parsers.
            return this.modemListener.OnModemCsdPacketReceivedAsync(unitId, geoPointCollector, packet, parsers, connectionDirection, ct);
        }

        Task ITaskModem.OnTestVoiceCallEndedAsync(ObjectId unitId, bool success, CancellationToken ct)
        {
            this.Logger.Trace("success = {0}", success);
            return this.modemListener.OnModemTestVoiceCallEndedAsync(unitId, success, ct);
        }

        #endregion
    }
}
