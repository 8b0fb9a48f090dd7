using System;

using DevExpress.XtraEditors;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer
{
    /// <summary>
    /// A view of the explorer panel: shows the units and reports the selected one.
    /// </summary>
    internal abstract class ExplorerBase : XtraUserControl
    {
        internal abstract IUnit SelectedUnit { get; set; }

        internal abstract ExplorerType ExplorerType { get; }

        public abstract void Init();

        public abstract void ShowFocusedResponsibles();

        /// <summary>
        /// While set, RaiseSelectedUnitChanged raises nothing.
        /// </summary>
        protected bool SelfEventsOff { get; set; }

        public event EventHandler SelectedUnitChanged;

        protected void RaiseSelectedUnitChanged()
        {
            if (SelfEventsOff)
                return;

            var handler = SelectedUnitChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
