/*
 * Runs a one-minute timer that, once started, triggers the server's periodic jobs in a fixed
 * order. syncPoint gates each tick: a tick runs only when it moves the state from 0 to 1, and it
 * restores 0 when done. Stop waits for a running tick before switching to -1.
 */
using System;
using System.Threading;
using NLog;

namespace RalleLor.GuardTracker.Server.Bll
{
	internal class TimerEventsManager : IDisposable
	{
	    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly Timer timer;

        private int syncPoint = -1; // -1: stopped, 0: started, 1: executing (or about to)

		public TimerEventsManager()
		{
			// The first tick comes after one minute; ticks before Start are ignored because
			// syncPoint starts at -1.
			timer = new Timer(OnTimerElapsed, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
		}

		public void Start()
		{
            // Changes only the stopped state, so calling Start while started or executing does
            // nothing.
            Interlocked.CompareExchange(ref syncPoint, 0, -1);
		}

	    public void Stop()
	    {
            // The exchange returns 1 while a tick runs, so this polls every 100 ms until the tick
            // restores 0. If the state is already -1, it returns at once.
            while (Interlocked.CompareExchange(ref syncPoint, -1, 0) > 0)
            { // wait while continues value == 1
                Thread.Sleep(100);
            }
	    }

        private void OnTimerElapsed(object sender)
		{
            logger.Trace(string.Empty);

            // Skips the tick unless started and idle, which also keeps overlapping timer callbacks
            // from running the jobs twice.
            if (Interlocked.CompareExchange(ref syncPoint, 1, 0) != 0) return;

			try
			{
				GuardTrackerServer.Instance.UnitAlarmPurger.TryStart();
                GuardTrackerServer.Instance.AutopollManager.TryStart();
                GuardTrackerServer.Instance.DatabasePurger.TryStartByTimer();
                GuardTrackerServer.Instance.DatabaseBackuper.TryStartByTimer();
                GuardTrackerServer.Instance.HttpServerManager.TryNotify();
			} 
			catch
			{
			}
			finally
			{
                Interlocked.Exchange(ref syncPoint, 0);
			}
		}

		public void Dispose()
		{
            // Stopping first lets a running tick finish before the timer goes away.
            Stop();

			timer.Dispose();
		}
	}
}
