/*
 * Keeps remote command data in priority, then queue-time, order as a sorted set.
 */
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Server.Commands.Remote;

internal class RemoteCommandDataQueue : SortedSet<RemoteCommandData>
{
    public RemoteCommandDataQueue() : base(RemoteCommandDataComparer.Instance)
    { }
}
