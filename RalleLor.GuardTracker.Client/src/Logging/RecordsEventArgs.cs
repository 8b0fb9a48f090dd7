/*
 * Event data that carries log records; the constructor keeps the reference to the given array, so
 * later changes to that array show through.
 */
using System;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Logging
{
    internal class RecordsEventArgs : EventArgs
    {
        public RecordsEventArgs(IRecord[] records)
        {
            Records = records;
        }

        public IRecord[] Records { get; private set; }
    }
}
