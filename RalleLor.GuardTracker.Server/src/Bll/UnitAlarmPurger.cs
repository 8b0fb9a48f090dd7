/*
 * Resets timeout-expired alarms for every unit on a background thread, at most once per hour,
 * measured from the stored last purge time. TryStart launches the thread only when no run is in
 * progress and blocks until the thread has begun. Stop asks the loop to leave early and waits for
 * it to finish. A run saves the purge time only if it was not stopped.
 */
using System;
using System.Linq;
using System.Threading;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using NLog;

namespace RalleLor.GuardTracker.Server.Bll
{
    internal class UnitAlarmPurger : IDisposable 
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// volatile so the worker loop sees the flag that Stop writes from another thread.
        /// </summary>
        private volatile bool stopExecuting;
        private Thread thread;

        private readonly TimeSpan purgingPeriod = TimeSpan.FromHours(1);
        private readonly object locker = new object();

        /// <summary>
        /// Signaled whenever no purge thread is running; it starts signaled so the first TryStart
        /// can launch one.
        /// </summary>
        private readonly ManualResetEvent stoppedEvent = new ManualResetEvent(true);

        public UnitAlarmPurger()
        {
        }

        public void TryStart()
        {
            var lastPurgeTime = State.ServerStateManager.GetAlarmLastPurgeTime(GuardTrackerServer.Instance.DataSessionProvider);

            // Example: a last purge 40 minutes ago returns here; one 61 minutes ago goes on.
            if (DateTime.Now - lastPurgeTime < purgingPeriod) return;

            lock (locker)
            {
                // WaitOne(0) does not block; an unsignaled event means a run is in progress, so no
                // second thread starts.
                if (!stoppedEvent.WaitOne(0)) return;

                stoppedEvent.Reset();
                stopExecuting = false;

                thread = new Thread(MainLoop) { IsBackground = true };
                using (var wait = new ManualResetEvent(false))
                {
                    thread.Start(wait);
                    // Waits until MainLoop has set the handle, so the using block cannot dispose
                    // it before the thread uses it.
                    wait.WaitOne();
                }
            }
        }

        public void Stop()
        {
            lock (locker)
            {
                if (stoppedEvent.WaitOne(0)) return;

                stopExecuting = true;
                // Waiting while holding the lock keeps TryStart from starting a new run until this
                // one ends.
                stoppedEvent.WaitOne();
            }
        }

        private void MainLoop(object parameter)
        {
            ((ManualResetEvent)parameter).Set();

            logger.Trace(string.Empty);

            try
            {
                ObjectId[] unitIds;

                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    // The ids are copied into an array so the session closes before the per-unit
                    // work.
                    unitIds = session.GetElements<IUnit>().Select(unit => unit.Id).ToArray();
                }

                foreach (var unitId in unitIds)
                {
                    if (stopExecuting)
                    {
                        break;
                    }

                    GuardTrackerServer.Instance.UnitManager.ResetTimeoutExpiredAlarms(unitId);

                    Thread.Sleep(0);
                }

                // Skipped after an early stop, so the next hourly check retries the full purge.
                if (!stopExecuting) State.ServerStateManager.SetAlarmLastPurgeTime(GuardTrackerServer.Instance.DataSessionProvider, DateTime.Now);
            }
            finally
            {
                // Done in finally so a failed run still signals; otherwise Stop would wait forever
                // and no later run could start.
                stoppedEvent.Set();
            }
        }

        public void Dispose()
        {
            Stop();
            stoppedEvent.Close();
            GC.SuppressFinalize(this);
        }
    }
}
