/*
 * Hands out ids 1, 2, 3 and so on per instance, incremented atomically across threads.
 */
using System.Threading;

namespace RalleLor.GuardTracker.Server.Utils
{
	internal class UniqueIdProvider
	{
		private long lastId;

		public long GetUniqueId()
		{
			return Interlocked.Increment(ref lastId);
		}
	}
}
