/*
 * Receives database-service notifications and re-dispatches each one onto the UI thread through
 * SyncUtils.InvokeInUIThread. It keeps the latest purge count and backup progress, then raises a
 * matching event with EventArgs.Empty, so handlers read the new state from PurgedCount and
 * DatabaseBackupProgress. Conversion notifications carry no data and only raise their events. Each
 * field is written inside the UI-thread delegate before its event fires.
 */
using System;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.DatabaseService
{
    /// <summary>
    /// Provides client database service callback implementation
    /// </summary>
    internal class DatabaseSrvCallback : IDatabaseSrvCallback
    {
        #region Fields

        /// <summary>
        /// -1 means no purge is running; it is the starting value and is restored when a purge
        /// finishes.
        /// </summary>
        private int purgedCount = -1;
        /// <summary>
        /// Null until the first backup notification, and set back to null whenever the service
        /// sends null.
        /// </summary>
        private double? databaseBackupProgress;

        #endregion

        #region Events

        /// <summary>
        /// Raised both for count updates and for purge completion; handlers tell the cases apart by
        /// PurgedCount being -1 after completion.
        /// </summary>
        public event EventHandler DatabasePurgerStateChanged;

        public event EventHandler DatabaseBackupProgressChanged;

        public event EventHandler DatabaseConversionStarted;

        public event EventHandler DatabaseConversionFinished;

        #endregion

        #region Properties

        public int PurgedCount
        {
            get { return purgedCount; }
        }

        public double? DatabaseBackupProgress
        {
            get { return databaseBackupProgress; }
        }

        #endregion

        #region Instance methods

        #region IDatabaseSrvCallback implementation

        public void OnDatabasePurgedCountChanged(int count)
        {
            SyncUtils.InvokeInUIThread(() =>
            {
                // Assigned before raising the event so handlers see the new count.
                purgedCount = count;
                RaiseDatabasePurgerStateChanged();
            });
        }

        public void OnDatabasePurgeFinished()
        {
            SyncUtils.InvokeInUIThread(() =>
            {
                // Resets to the -1 sentinel rather than zero, so listeners can tell that the purge
                // is over.
                purgedCount = -1;
                RaiseDatabasePurgerStateChanged();
            });
        }

        public void OnDatabaseBackupProgressChanged(double? progress)
        {
            SyncUtils.InvokeInUIThread(() =>
            {
                databaseBackupProgress = progress;
                RaiseDatabaseBackupProgressChanged();
            });
        }

        public void OnDatabaseConversionStarted()
        {
            SyncUtils.InvokeInUIThread(() =>
            {
                RaiseDatabaseConversionStarted();
            });
        }

        public void OnDatabaseConversionFinished()
        {
            SyncUtils.InvokeInUIThread(() =>
            {
                RaiseDatabaseConversionFinished();
            });
        }

        #endregion

        private void RaiseDatabasePurgerStateChanged()
        {
            // A null delegate means nobody has subscribed, so nothing is raised.
            if (DatabasePurgerStateChanged != null)
                DatabasePurgerStateChanged(this, EventArgs.Empty);
        }

        private void RaiseDatabaseBackupProgressChanged()
        {
            if (DatabaseBackupProgressChanged != null)
                DatabaseBackupProgressChanged(this, EventArgs.Empty);
        }

        private void RaiseDatabaseConversionStarted()
        {
            if (DatabaseConversionStarted != null)
                DatabaseConversionStarted(this, EventArgs.Empty);
        }

        private void RaiseDatabaseConversionFinished()
        {
            if (DatabaseConversionFinished != null)
                DatabaseConversionFinished(this, EventArgs.Empty);
        }

        #endregion
    }
}
