/*
 * Holds one remote command queued for a unit, with a snapshot of its execution state that task
 * code updates through the explicit ITaskRemoteCommandData members. Each setter changes fields
 * under stateLock and only notifies the listener after the lock is released. BeforeQueued stamps
 * the queue time and resets the state, so a requeued command starts again from Queued. Attaching
 * an executor through Lock and Unlock is separate from this state and is not guarded by stateLock.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Units;
using System;

namespace RalleLor.GuardTracker.Server.Commands.Remote {
    internal class RemoteCommandData : ITaskRemoteCommandData {
        /// <summary>
        /// Static, so every instance takes its queue timestamps from this one provider.
        /// </summary>
        private static readonly UniqueTimeProvider uniqueTimeProvider = new UniqueTimeProvider();

        private readonly UnitData unitData;
        private readonly RemoteCommand command;
        private readonly IRemoteCommandDataListener commandDataListener;

        private IRemoteCommandExecutor executor;

        private readonly object stateLock = new object();
        private RemoteCommandFsmState fsmState;
        private bool cancelling;
        private bool online;
        private double?    progress;
        private DateTime?  startTime;
        private DateTime?  finishTime;
        private FinishStatus finishStatus;
        private string     failedReason;

        public RemoteCommandData(UnitData unitData, RemoteCommand command, IRemoteCommandDataListener commandDataListener) {
            this.unitData            = unitData;
            this.command             = command;
            this.commandDataListener = commandDataListener;

            // Gives the passed command a fresh id, which changes the caller's object.
            command.Id = CommandId.CreateNew();

            ResetState();
        }

        public UnitData UnitData => unitData;

        public RemoteCommand Command => command;

        public DateTime QueuedTimeStamp { get; private set; }

        public void BeforeQueued() {
            // The timestamp is set outside stateLock because it is not part of the state snapshot.
            QueuedTimeStamp = uniqueTimeProvider.GetUniqueDateTimeNow();

            lock (stateLock) {
                ResetState();
            }
        }

        /// <summary>
        /// True only while an executor is attached; this does not read any of the fields behind
        /// stateLock.
        /// </summary>
        public bool Locked => (executor != null);

        public void Lock(IRemoteCommandExecutor executor) {
            this.executor = executor;
        }

        public void Unlock() {
            executor = null;
        }

        /// <summary>
        /// Forwards to the attached executor, so it needs Lock to have been called first; otherwise
        /// executor is null.
        /// </summary>
        public void Cancel() {
            executor.Cancel();
        }

        /// <summary>
        /// Copies every field under the lock, so a caller never sees a mix of values from before
        /// and after a single setter.
        /// </summary>
        public RemoteCommandState GetCommandState() {
            lock (stateLock) {
                return new RemoteCommandState() {
                    FsmState     = fsmState,
                    Cancelling   = cancelling,
                    Online       = online,
                    Progress     = progress,
                    StartTime    = startTime,
                    FinishTime   = finishTime,
                    FinishStatus = finishStatus,
                    FailedReason = failedReason,
                };
            }
        }

        /// <summary>
        /// The constructor calls this without the lock because no other thread has the instance
        /// yet. BeforeQueued calls it under the lock.
        /// </summary>
        private void ResetState() {
            fsmState          = RemoteCommandFsmState.Queued;
            cancelling        = false;
            online            = false;
            progress          = null;
            startTime         = null;
            finishTime        = null;
            finishStatus      = FinishStatus.NotFinished;
            failedReason      = string.Empty;
        }

        private void OnCommandStateChanged() {
            commandDataListener.OnCommandStateChanged(this);
        }

        #region ITaskRemoteCommandData

        RemoteCommand ITaskRemoteCommandData.Command => command;

        void ITaskRemoteCommandData.SetCommandStateStart(bool online) {
            lock (stateLock) {
                fsmState      = RemoteCommandFsmState.Started;
                this.online   = online;
                startTime     = DateTime.Now;
                // Clears any earlier finish time but leaves progress and finishStatus as they are.
                finishTime    = null;
            }
            OnCommandStateChanged();
        }

        /// <summary>
        /// Keeps startTime, online and progress, so the snapshot still shows how the run ended.
        /// </summary>
        void ITaskRemoteCommandData.SetCommandStateFinish(FinishStatus finishStatus, string failedReason) {
            lock (stateLock) {
                fsmState           = RemoteCommandFsmState.Finished;
                this.finishStatus  = finishStatus;
                finishTime         = DateTime.Now;
                this.failedReason  = failedReason;
            }
            OnCommandStateChanged();
        }

        void ITaskRemoteCommandData.SetCommandStateProgress(double value) {
            lock (stateLock) {
                progress = value;
            }
            OnCommandStateChanged();
        }

        void ITaskRemoteCommandData.SetCommandStateOnline(bool value) {
            lock (stateLock) {
                this.online = value;
            }
            OnCommandStateChanged();
        }

        void ITaskRemoteCommandData.SetCommandStateCancelling() {
            lock (stateLock) {
                // Only ever set to true here; only ResetState clears it.
                this.cancelling = true;
            }
            OnCommandStateChanged();
        }

        #endregion
    }
}
