/*
 * Records a start time and a timeout, and reports whether the local wall-clock time since Start
 * exceeds it.
 */
using System;

namespace RalleLor.GuardTracker.Common.Utils
{
	public class TimeoutController
	{
		TimeSpan waitTimeout;
		DateTime startTime;
		public void Start(TimeSpan waitTimeout)
		{
			this.waitTimeout = waitTimeout;
			startTime = DateTime.Now;
		}

		public bool IsTimeoutExpired()
		{
			return DateTime.Now - startTime > waitTimeout;
		}

		public TimeSpan GetWaitTimeout()
		{
			return waitTimeout;
		}
	}
}
