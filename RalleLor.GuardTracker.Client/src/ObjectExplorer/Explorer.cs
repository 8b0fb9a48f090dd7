/*
 * Creates the explorer's single view lazily, on the first Init or layout call, and puts it in the
 * panel. Selection reads and writes go through that view; while no view exists, reads give null
 * and writes are ignored. The view's own SelectedUnitChanged is raised again with the explorer as
 * sender.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView;

namespace RalleLor.GuardTracker.Client.ObjectExplorer
{
    /// <summary>
    /// The explorer panel of the main window: hosts the view chosen in Config.Explorer (the grid)
    /// and forwards selection and layout to it.
    /// </summary>
    internal class Explorer : XtraUserControl, ILayoutManager
    {
        /// <summary>
        /// Stays null until EnsureView succeeds, so every member that does not call EnsureView
        /// checks it first.
        /// </summary>
        private ExplorerBase view;

        public event EventHandler SelectedUnitChanged;

        /// <summary>
        /// Loads the units into the view; runs again after each data-editor save.
        /// </summary>
        public void Init()
        {
            EnsureView().Init();
        }

        public IUnit SelectedUnit
        {
            get { return view == null ? null : view.SelectedUnit; }
            set
            {
                if (view != null)
                    view.SelectedUnit = value;
            }
        }

        public ObjectId SelectedUnitId
        {
            set { SelectedUnit = GTClient.Instance.ObjectManager.GetUnitById(value); }
        }

        public void ShowResponsibles(ObjectId unitId)
        {
            // The unit is selected first, so the focused row is this unit when its responsibles
            // are shown.
            SelectedUnitId = unitId;
            if (view != null)
                view.ShowFocusedResponsibles();
        }

        /// <summary>
        /// The view is created once, on the first Init or layout call (MainForm captures and restores
        /// the layouts before its first Init).
        /// </summary>
        private ExplorerBase EnsureView()
        {
            if (view == null)
            {
                view = CreateView(GTClient.Instance.Config.Explorer.ExplorerType);
                view.Dock = DockStyle.Fill;
                view.SelectedUnitChanged += OnViewSelectedUnitChanged;
                Controls.Add(view);
            }
            return view;
        }

        public void SaveDefaultLayout()
        {
            // Creates the view even when only layout is wanted. If the view does not implement
            // ILayoutManager, the call does nothing; the same holds for the three methods below.
            var layoutManager = EnsureView() as ILayoutManager;
            if (layoutManager != null)
                layoutManager.SaveDefaultLayout();
        }

        public void SaveLayout()
        {
            var layoutManager = EnsureView() as ILayoutManager;
            if (layoutManager != null)
                layoutManager.SaveLayout();
        }

        public void RestoreLayout()
        {
            var layoutManager = EnsureView() as ILayoutManager;
            if (layoutManager != null)
                layoutManager.RestoreLayout();
        }

        public void ResetLayout()
        {
            var layoutManager = EnsureView() as ILayoutManager;
            if (layoutManager != null)
                layoutManager.ResetLayout();
        }

        private static ExplorerBase CreateView(ExplorerType explorerType)
        {
            switch (explorerType)
            {
                case ExplorerType.Grid:
                    return new GridViewExplorer();

                default:
                    // Any explorer type other than Grid throws here, so EnsureView fails and the
                    // view stays null.
                    throw new InternalException();
            }
        }

        private void OnViewSelectedUnitChanged(object sender, EventArgs e)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a null reference.
            var handler = SelectedUnitChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
