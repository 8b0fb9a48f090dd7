/*
 * Receives database backup progress from the server's callback interface. It stores the value and
 * raises DatabaseBackupProgressChanged, doing both inside the connection manager's callback
 * processing.
 */
using System;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ServiceModel;


namespace RalleLor.GuardTracker.Client.DatabaseService
{
    class DatabaseBackuperCallback : IDatabaseBackuperCallback
    {
        #region Constants and Fields

        /// <summary>
        /// Null until the first report arrives. Reports may also carry null.
        /// </summary>
        private double? databaseBackupProgress;

        #endregion

        #region Constructors

        public DatabaseBackuperCallback()
        {
        }

        #endregion

        #region Event Handlers

        void IDatabaseBackuperCallback.OnDatabaseBackupProgressChanged(double? progress)
        {
            // The field is set before the event is raised, in the same delegate, so handlers that
            // read DatabaseBackupProgress see the new value.
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
                {
                    this.databaseBackupProgress = progress;
                    RaiseDatabaseBackupProgressChanged();
                });
        }

        #endregion

        #region Interface Implementation

        public double? DatabaseBackupProgress
        {
            get { return databaseBackupProgress; }
        }

        #endregion

        #region Events

        public event EventHandler DatabaseBackupProgressChanged;

        #endregion

        #region Methods

        private void RaiseDatabaseBackupProgressChanged()
        {
            // With no subscribers this does nothing.
            DatabaseBackupProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
