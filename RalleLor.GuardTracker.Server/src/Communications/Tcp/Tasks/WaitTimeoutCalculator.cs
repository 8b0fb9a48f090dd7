/*
 * Shortens successive wait timeouts. The first call starts the clock and returns the base timeout.
 * Later calls subtract half the elapsed time and return null once the result falls below
 * PacketReader.MinimalWaitTimeout.
 */
using System;
using RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
	internal class WaitTimeoutCalculator
	{
		private DateTime? startTime;

		public WaitTimeoutCalculator()
		{
			Reset();
		}

		public TimeSpan? GetNextWaitTimeout(TimeSpan baseTimeout)
		{
			if (!startTime.HasValue)
			{
				startTime = DateTime.Now;
				return baseTimeout;
			}

			TimeSpan? timeOffset = DateTime.Now - startTime;
			// For example, a 10 s base with 4 s elapsed skips 2 s, giving 8 s.
			var offsetToSkip = TimeSpan.FromTicks((long) (timeOffset.Value.Ticks*0.5));
			TimeSpan nextTimeout = baseTimeout - offsetToSkip;

			return nextTimeout < PacketReader.MinimalWaitTimeout ? null : (TimeSpan?) nextTimeout;
		}

		public void Reset()
		{
			startTime = null;
		}
	}
}
