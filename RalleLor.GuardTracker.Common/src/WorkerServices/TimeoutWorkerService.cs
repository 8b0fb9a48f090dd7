/*
 * Runs a timed step on top of WorkerService. Each DoWorkAsync call waits until DelaySpan passes or
 * ForceAction is called. It then runs DoTimeoutIterationAsync if AreConditionsMet agrees, passing
 * whether the wake-up was forced. The force signal is a TaskCompletionSource, replaced under a
 * lock only after a forced wake-up. A force that arrives while an iteration runs therefore stays
 * set, and the next wait returns at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.WorkerServices
{
    public abstract class TimeoutWorkerService : WorkerService
    {
        private readonly object _tcsLock = new object();
        private TaskCompletionSource<bool> _forceActionTcs;

        public TimeoutWorkerService(IFaultLogger faultLogger)
            : base(faultLogger)
        {
            CreateForceActionTcs();
        }

        protected virtual TimeSpan DelaySpan => TimeSpan.FromMinutes(1);

        protected abstract bool AreConditionsMet(bool actionForced);

        protected abstract Task DoTimeoutIterationAsync(bool actionForced, System.Threading.CancellationToken ct);

        protected void ForceAction()
        {
            Logger.Trace(string.Empty);

            // TrySetResult ignores repeat calls, so several forces before the next wait merge into
            // one forced iteration.
            GetForceActionTcs().TrySetResult(true);
        }

        protected override async Task DoWorkAsync(System.Threading.CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            var actionForced = false;

            using (var delayTaskSource = new LinkedDelayTaskSource(DelaySpan, ct))
            {
                var triggeredTask = await Task.WhenAny(
                    delayTaskSource.Task,
                    GetForceActionTcs().Task);

                // WhenAny does not throw for a cancelled delay, so cancellation becomes an
                // exception here, while a delay that simply expired passes through.
                if (triggeredTask == delayTaskSource.Task)
                    ct.ThrowIfCancellationRequested();

                else
                {
                    CreateForceActionTcs();

                    actionForced = true;
                }
            }

            if (AreConditionsMet(actionForced))
                await DoTimeoutIterationAsync(actionForced, ct);
        }

        private void CreateForceActionTcs()
        {
            // RunContinuationsAsynchronously keeps the awaiting loop from resuming on the thread
            // that called ForceAction.
            lock (_tcsLock)
                _forceActionTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        private TaskCompletionSource<bool> GetForceActionTcs()
        {
            lock (_tcsLock)
                return _forceActionTcs;
        }
    }
}
