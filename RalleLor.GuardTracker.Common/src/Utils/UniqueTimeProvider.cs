/*
 * Returns UTC timestamps that strictly increase across calls on the same instance, even when the
 * clock repeats or steps back.
 */
using System;

namespace RalleLor.GuardTracker.Common.Utils
{
	public class UniqueTimeProvider
	{
		private readonly object stateLock = new object();
		private DateTime lastTime = DateTime.MinValue;

		public DateTime GetUniqueDateTimeNow()
		{
			lock (stateLock)
			{
				var now = DateTime.UtcNow;
				// If now is not later than the last value returned, it becomes that value plus one
				// tick.
				if (now <= lastTime)
					now = lastTime.AddTicks(1);
				lastTime = now;
				return now;
			}
		}
	}
}
