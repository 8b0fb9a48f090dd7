/*
 * Orders queued remote commands by their command priority, lower values first, and by queue
 * timestamp when priorities tie; one shared instance is exposed through Instance.
 */
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Server.Commands.Remote;

internal class RemoteCommandDataComparer : IComparer<RemoteCommandData>
{
    private RemoteCommandDataComparer()
    { }

    private static readonly RemoteCommandDataComparer instance = new();

    public static RemoteCommandDataComparer Instance => instance;

    int IComparer<RemoteCommandData>.Compare(RemoteCommandData? x, RemoteCommandData? y)
    {
        if (x!.Command.Priority != y!.Command.Priority)
            return x.Command.Priority.CompareTo(y.Command.Priority);

        return x.QueuedTimeStamp.CompareTo(y.QueuedTimeStamp);
    }
}
