using System;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Client.Logging
{
    /// <summary>
    /// Receives the server's new log records and raises them again as RecordsAdded on the UI thread.
    /// </summary>
    internal class LogCallback : ILogCallback
    {
        public event EventHandler<RecordsEventArgs> RecordsAdded;

        private void RaiseRecordsAdded(IRecord[] records)
        {
            if (RecordsAdded != null)
                RecordsAdded(this, new RecordsEventArgs(records));
        }

        void ILogCallback.OnRecordAdded(IRecord record)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() => RaiseRecordsAdded(new[] { record }));
        }

        void ILogCallback.OnRecordsAdded(IRecord[] records)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() => RaiseRecordsAdded(records));
        }
    }
}
