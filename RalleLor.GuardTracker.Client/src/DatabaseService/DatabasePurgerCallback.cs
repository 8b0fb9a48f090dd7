/*
 * Tracks the server's database purge through its callback interface. Each count report stores the
 * count, and the finish notice resets it to -1. Both raise DatabasePurgerStateChanged inside the
 * connection manager's callback processing.
 */
using System;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ServiceModel;

using RalleLor.GuardTracker.Client.ObjectExplorer;


namespace RalleLor.GuardTracker.Client.DatabaseService
{
    class DatabasePurgerCallback : IDatabasePurgerCallback
    {
        #region Constants and Fields

        // Purge record count.
        private int purgedCount = -1;

        #endregion

        #region Constructors

        public DatabasePurgerCallback()
        {
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The count is stored before the event is raised, so handlers read the reported value from
        /// PurgedCount.
        /// </summary>
        void IDatabasePurgerCallback.OnDatabasePurgedCountChanged(int count)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
                {
                    this.purgedCount = count;
                    RaiseDatabasePurgerStateChanged();
                });
        }

        /// <summary>
        /// Resetting to -1 returns to the value held before any report, so -1 marks that no count
        /// is current.
        /// </summary>
        void IDatabasePurgerCallback.OnDatabasePurgeFinished()
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
            {
                this.purgedCount = -1;
                RaiseDatabasePurgerStateChanged();
            });
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Returns -1 both before the first report and after a purge finishes. Otherwise it returns
        /// the last reported count.
        /// </summary>
        public int PurgedCount
        {
            get { return purgedCount; }
        }

        #endregion

        #region Events

        public event EventHandler DatabasePurgerStateChanged;

        #endregion

        #region Methods

        private void RaiseDatabasePurgerStateChanged()
        {
            DatabasePurgerStateChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
