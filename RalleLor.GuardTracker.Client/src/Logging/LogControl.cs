/*
 * Shows the server's log records in a grid and keeps them up to date. UpdateContent subscribes
 * once to LogCallback.RecordsAdded and to the explorer's SelectedUnitChanged, loads the filtered
 * records from the server, keeps the non-hidden ones in records, and binds a new VirtualRecordList
 * over them. Records pushed later go through IsVisible, are appended, trimmed to the count filter,
 * and announced through virtualList.RaiseListChanged. The toolbar toggles write Config.Filter and
 * reload; Autoscroll only scrolls. At most one LogMapForm is open at a time, and it is released
 * when closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Logging.RecordVirtualization;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;

namespace RalleLor.GuardTracker.Client.Logging
{
    /// <summary>
    /// The log panel of the main window: the server's log records that pass the filter of
    /// Config.Log.Filter (time or count, record types, the explorer's selected unit), new records
    /// appended as they come, and a record's points on a map of their own.
    /// </summary>
    internal class LogControl : XtraUserControl, ILayoutManager
    {
        /// <summary>
        /// Owns the bar manager and its image collection, which are disposed with it in Dispose.
        /// </summary>
        private readonly IContainer components = new Container();
        /// <summary>
        /// Gives toolbar images their index in the bar manager's ImageCollection; it can only be
        /// built after InitializeComponent has created that collection.
        /// </summary>
        private readonly ImageRepository imageRepository;

        private BarManager barManager;
        private Bar bar;
        private BarButtonItem biPoints;
        private BarButtonItem biSelectedUnit;
        private BarButtonItem biUnitState;
        private BarButtonItem biSystem;
        private BarButtonItem biAll;
        private BarButtonItem biAutoscroll;
        private BarButtonItem biFilter;
        private BarButtonItem biShowOnMap;
        private GridControl gridControl;
        private GridView gridView;

        /// <summary>
        /// The records on screen: UpdateContent clears and refills it, and OnRecordsAdded appends
        /// to it and trims it before asking virtualList to raise ListChanged.
        /// </summary>
        private readonly List<IRecord> records = new List<IRecord>();
        private VirtualRecordList virtualList;
        /// <summary>
        /// Set from the server's result; it is passed on when the grid's empty area is drawn.
        /// </summary>
        private bool outOfMemory;

        /// <summary>
        /// Set by Subscribe and cleared in Dispose, so the two handlers are attached at most once
        /// and detached only if attached.
        /// </summary>
        private bool subscribed;
        /// <summary>
        /// Kept so that Dispose detaches from the same explorer instance that Subscribe attached
        /// to.
        /// </summary>
        private ObjectExplorer.Explorer explorer;
        /// <summary>
        /// The one open record map, or null when none is open.
        /// </summary>
        private LogMapForm mapForm;

        /// <summary>
        /// Layouts captured by SaveDefaultLayout; ResetLayout writes them into the config.
        /// </summary>
        private string defaultBarManagerLayout;
        private string defaultGridViewLayout;

        public LogControl()
        {
            InitializeComponent();
            imageRepository = new ImageRepository((ImageCollection)barManager.Images);

            // The designer has no GTClient instance, and InitBarButtons and UpdateBarButtons both
            // read its config.
            if (DesignerUtils.IsDesignMode)
                return;

            InitBarButtons();
            UpdateBarButtons();
        }

        private static LogConfig Config
        {
            get { return GTClient.Instance.Config.Log; }
        }

        /// <summary>
        /// Reads the records from the server again with the current filter (runs in every
        /// MainForm.Init and after each filter change).
        /// </summary>
        public void UpdateContent()
        {
            // On the first call this reads GTClient.Instance.MainForm.Explorer, so the main form
            // must already be set.
            Subscribe();

            var filter = Config.Filter;
            var unit = GetFilterUnit();
            // null = no filter by units or responsibles (an empty array matches no record)
            var unitIds = unit == null ? null : new[] { unit.Id };

            // The result may be null; a null result leaves the list empty and outOfMemory false.
            var result = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LogService.GetRecords(
                filter.Filter, unitIds, null, filter.RecordTypeFilter.GetRecordTypes(), true));

            records.Clear();
            outOfMemory = result != null && result.OutOfMemory;
            if (result != null && result.Records != null)
                records.AddRange(result.Records.Where(record => !record.Hidden));

            // Each reload binds a new list object, so the grid re-reads everything.
            virtualList = new VirtualRecordList(records);
            gridControl.DataSource = virtualList;
            ScrollToLastRecordIfNeeded();

            UpdateBarButtons();
            UpdateHeaderAndState();
        }

        /// <summary>
        /// Saves the state of the record's map and closes its window, if open.
        /// </summary>
        public void CloseMapForm()
        {
            if (mapForm == null)
                return;

            // Closing raises FormClosed, and OnMapFormClosed then disposes the form and clears
            // mapForm.
            mapForm.Close();
        }

        public void RefreshMapPointList()
        {
            // Does nothing while no map window is open.
            if (mapForm != null)
                mapForm.Map.RefreshPointList();
        }

        #region ILayoutManager

        /// <summary>
        /// Meant to run once, at load, before RestoreLayout replaces the designer layout with the
        /// user's.
        /// </summary>
        public void SaveDefaultLayout()
        {
            defaultBarManagerLayout = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            defaultGridViewLayout = LayoutSerializer.SaveLayout(gridView.SaveLayoutToStream);
        }

        public void SaveLayout()
        {
            GTClient.Instance.Config.Layout.LogBarManager = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            GTClient.Instance.Config.Layout.LogGridView = LayoutSerializer.SaveLayout(gridView.SaveLayoutToStream);
        }

        public void RestoreLayout()
        {
            LayoutSerializer.RestoreLayout(GTClient.Instance.Config.Layout.LogBarManager, barManager.RestoreLayoutFromStream);
            LayoutSerializer.RestoreLayout(GTClient.Instance.Config.Layout.LogGridView, gridView.RestoreLayoutFromStream);
        }

        /// <summary>
        /// Only the config changes here; the bar and grid keep their current look until
        /// RestoreLayout runs again.
        /// </summary>
        public void ResetLayout()
        {
            GTClient.Instance.Config.Layout.LogBarManager = defaultBarManagerLayout;
            GTClient.Instance.Config.Layout.LogGridView = defaultGridViewLayout;
        }

        #endregion

        #region Filter

        /// <summary>
        /// The explorer's selected unit when the log is filtered by it, else null (all units).
        /// </summary>
        private static IUnit GetFilterUnit()
        {
            // An off unit filter yields null, which means all units.
            if (!Config.Filter.UnitFilter)
                return null;

            var mainForm = GTClient.Instance.MainForm;
            // Before the main form exists there is no selection, so all units are shown.
            return mainForm == null ? null : mainForm.Explorer.SelectedUnit;
        }

        /// <summary>
        /// Applies the load filter to pushed records in the same order: hidden, record type, unit,
        /// then time. The count limit is not tested here; OnRecordsAdded trims after appending.
        /// </summary>
        private bool IsVisible(IRecord record, IUnit unit, RecordType[] recordTypes)
        {
            if (record.Hidden || Array.IndexOf(recordTypes, record.RecordType) < 0)
                return false;

            if (unit != null && record.UnitId != unit.Id)
                return false;

            var filter = Config.Filter.Filter;
            // Only a time filter looks at the timestamp; a count filter lets every record through.
            // For example, a record of a wrong type fails before its time is read.
            return filter.FilterKind != FilterKind.Time || filter.IsVisibleByTime(record.TimeStamp);
        }

        private void OnRecordsAdded(object sender, RecordsEventArgs e)
        {
            // Records that arrive before the first UpdateContent are ignored, since there is no
            // bound list yet.
            if (virtualList == null || e.Records == null)
                return;

            var unit = GetFilterUnit();
            var recordTypes = Config.Filter.RecordTypeFilter.GetRecordTypes();
            var added = e.Records.Where(record => record != null && IsVisible(record, unit, recordTypes)).ToArray();
            if (added.Length == 0)
                return;

            // The unit and type lists are read once for the whole batch; null entries are skipped.
            records.AddRange(added);

            // The count filter keeps the last N records.
            var filter = Config.Filter.Filter;
            // Keeps the newest records: with a limit of 100 and 103 records, the first 3 are
            // removed. A limit of 0 trims nothing.
            if (filter.FilterKind == FilterKind.Count && filter.Count > 0 && records.Count > filter.Count)
                records.RemoveRange(0, records.Count - filter.Count);

            virtualList.RaiseListChanged();
            // The grid is told to re-read before scrolling, so the new last row exists.
            ScrollToLastRecordIfNeeded();
            UpdateHeaderAndState();
        }

        private void OnExplorerSelectedUnitChanged(object sender, EventArgs e)
        {
            // A selection change only matters when the log is filtered by unit.
            if (Config.Filter.UnitFilter)
                UpdateContent();
        }

        private void ScrollToLastRecordIfNeeded()
        {
            // With autoscroll on, the last record of the list gets the focus; with no records
            // nothing moves.
            if (Config.Autoscroll && records.Count > 0)
                gridView.FocusedRowHandle = gridView.GetRowHandle(records.Count - 1);
        }

        private void UpdateHeaderAndState()
        {
            var mainForm = GTClient.Instance.MainForm;
            // Neither the dock header nor the status text can be set without the main form.
            if (mainForm == null)
                return;

            var unit = GetFilterUnit();
            var unitFilterText = unit == null
                ? GTLocalizer.GetString(GTStringId.Caption_LogUnitFilter_ByAllUnits)
                : GTLocalizer.GetString(GTStringId.Fmt_LogUnitFilter_ByUnit) + ": " + unit.GetCaption();
            mainForm.SetDockPanelLogHeader(GTLocalizer.GetString(GTStringId.Fmt_LogHeader) + " - " + unitFilterText);

            // The count is that of the list in memory, after any trimming.
            mainForm.SetLogStateInfo(string.Format("{0}: {1}", GTLocalizer.GetString(GTStringId.Caption_LogShownRecordsCountFormat), records.Count));
        }

        #endregion

        #region Tool bar

        /// <summary>
        /// biFilter is not set up here; UpdateBarButtons gives it a caption that describes the
        /// filter.
        /// </summary>
        private void InitBarButtons()
        {
            InitBarButton(biPoints, LogToolBarImages.Points, GTLocalizer.GetString(GTStringId.Caption_Title_Points));
            InitBarButton(biSelectedUnit, LogToolBarImages.SelectedUnit, GTLocalizer.GetString(GTStringId.Fmt_LogUnitFilter_ByUnit));
            InitBarButton(biUnitState, LogToolBarImages.UnitState, GTLocalizer.GetString(GTStringId.Caption_Title_UnitState));
            InitBarButton(biSystem, LogToolBarImages.System, GTLocalizer.GetString(GTStringId.Caption_Title_Internal));
            InitBarButton(biAll, LogToolBarImages.All, GTLocalizer.GetString(GTStringId.Caption_FilterAll));
            InitBarButton(biAutoscroll, LogToolBarImages.Autoscroll, "Autoscroll");
            InitBarButton(biShowOnMap, MainToolBarImages.Maps, GTLocalizer.GetString(GTStringId.MenuCmd_ShowOnMap));
        }

        private void InitBarButton(BarButtonItem item, System.Drawing.Image image, string caption)
        {
            item.Caption = caption;
            item.ImageIndex = imageRepository.GetImageIndex(image);
            item.SuperTip = ToolTipHelper.GetSimpleSuperTip(caption);
        }

        /// <summary>
        /// The pressed states are read from the config, so after any reload the toggles match what
        /// was actually loaded.
        /// </summary>
        private void UpdateBarButtons()
        {
            var filter = Config.Filter;
            biPoints.Down = filter.RecordTypeFilter.Points;
            biSelectedUnit.Down = filter.UnitFilter;
            biUnitState.Down = filter.RecordTypeFilter.UnitState;
            biSystem.Down = filter.RecordTypeFilter.Internal;
            biAll.Down = filter.RecordTypeFilter.All;
            biAutoscroll.Down = Config.Autoscroll;

            // The tooltip repeats the caption, since a long filter description may be cut off on
            // the bar.
            biFilter.Caption = GTLocalizer.GetString(GTStringId.Caption_FilterPrefix) + " " + filter.Filter.GetFilterDescription();
            biFilter.SuperTip = ToolTipHelper.GetSimpleSuperTip(biFilter.Caption);
        }

        private void OnBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            var filter = Config.Filter;
            // The check-style button has already toggled, so Down is the state the user just
            // chose.
            var down = ((BarButtonItem)e.Item).Down;

            if (e.Item == biPoints)
                filter.RecordTypeFilter.Points = down;
            else if (e.Item == biSelectedUnit)
                filter.UnitFilter = down;
            else if (e.Item == biUnitState)
                filter.RecordTypeFilter.UnitState = down;
            else if (e.Item == biSystem)
                filter.RecordTypeFilter.Internal = down;
            else if (e.Item == biAll)
                filter.RecordTypeFilter.All = down;
            else if (e.Item == biAutoscroll)
            {
                // Autoscroll does not change which records are shown, so no reload follows.
                Config.Autoscroll = down;
                ScrollToLastRecordIfNeeded();
                return;
            }

            // Every other toggle changes the filter and reloads from the server; the reload also
            // syncs the buttons again.
            UpdateContent();
        }

        private void OnFilterItemClick(object sender, ItemClickEventArgs e)
        {
            using (var form = new FilterForm())
            {
                form.SetInfo(Config.Filter.Filter);
                // Cancelling the dialog reloads nothing.
                if (form.ShowDialog() == DialogResult.OK)
                    UpdateContent();
            }
        }

        #endregion

        #region Record on a map

        private void OnShowOnMapItemClick(object sender, ItemClickEventArgs e)
        {
            ShowFocusedRecordOnMap();
        }

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            // A left double-click on the grid shows the focused record, as the toolbar button
            // does.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
                ShowFocusedRecordOnMap();
        }

        private void ShowFocusedRecordOnMap()
        {
            var record = gridView.GetFocusedRow() as IRecord;
            // A record without points has nothing to draw, so no window opens.
            if (record == null || record.PointsCount <= 0)
                return;

            if (mapForm == null)
            {
                // Created only once and owned by the parent form; later calls reuse it.
                mapForm = new LogMapForm(Config.MapForm);
                mapForm.FormClosed += OnMapFormClosed;
                mapForm.Show(FindForm());
            }

            // Each call moves the open window to the new record and brings it forward.
            mapForm.ShowRecord(record);
            mapForm.Activate();
        }

        private void OnMapFormClosed(object sender, FormClosedEventArgs e)
        {
            // The form is detached, disposed and cleared so that the next call creates a new one.
            mapForm.FormClosed -= OnMapFormClosed;
            mapForm.Dispose();
            mapForm = null;
        }

        #endregion

        private void Subscribe()
        {
            if (subscribed)
                return;
            subscribed = true;

            GTClient.Instance.LogCallback.RecordsAdded += OnRecordsAdded;
            // This needs GTClient.Instance.MainForm to be set, and UpdateContent is the only
            // caller.
            explorer = GTClient.Instance.MainForm.Explorer;
            explorer.SelectedUnitChanged += OnExplorerSelectedUnitChanged;
        }

        private void gridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            if (DesignerUtils.IsDesignMode)
                return;

            // Draws on the empty grid, passing whether the server ran out of memory.
            UiHelper.DrawGridEmptyForeground(outOfMemory, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching from the long-lived LogCallback stops it from holding this control and
                // calling it after disposal.
                if (subscribed)
                {
                    GTClient.Instance.LogCallback.RecordsAdded -= OnRecordsAdded;
                    explorer.SelectedUnitChanged -= OnExplorerSelectedUnitChanged;
                    subscribed = false;
                }

                if (mapForm != null)
                    mapForm.Close();

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GridColumn CreateColumn(string fieldName, string caption, int visibleIndex, int width, IFormatProvider format)
        {
            var column = new GridColumn
            {
                Name = "col" + fieldName,
                FieldName = fieldName,
                Caption = caption,
                Width = width,
                Visible = true,
                VisibleIndex = visibleIndex
            };
            // With a format provider, the custom "{0}" format hands the raw value to that
            // provider; columns without one show the value as is.
            if (format != null)
            {
                column.DisplayFormat.FormatType = FormatType.Custom;
                column.DisplayFormat.FormatString = "{0}";
                column.DisplayFormat.Format = format;
            }
            return column;
        }

        private void InitializeComponent()
        {
            barManager = new BarManager(components);
            bar = new Bar();
            biPoints = new BarButtonItem { Name = "biPoints", ButtonStyle = BarButtonStyle.Check };
            biSelectedUnit = new BarButtonItem { Name = "biSelectedUnit", ButtonStyle = BarButtonStyle.Check };
            biUnitState = new BarButtonItem { Name = "biUnitState", ButtonStyle = BarButtonStyle.Check };
            biSystem = new BarButtonItem { Name = "biSystem", ButtonStyle = BarButtonStyle.Check };
            biAll = new BarButtonItem { Name = "biAll", ButtonStyle = BarButtonStyle.Check };
            biAutoscroll = new BarButtonItem { Name = "biAutoscroll", ButtonStyle = BarButtonStyle.Check };
            biFilter = new BarButtonItem { Name = "biFilter" };
            biShowOnMap = new BarButtonItem { Name = "biShowOnMap" };
            gridControl = new GridControl();
            gridView = new NonValidatedGridView();

            ((ISupportInitialize)barManager).BeginInit();
            ((ISupportInitialize)gridControl).BeginInit();
            ((ISupportInitialize)gridView).BeginInit();
            SuspendLayout();

            barManager.Images = new ImageCollection(components);
            barManager.Bars.Add(bar);
            barManager.Items.AddRange(new BarItem[] { biPoints, biSelectedUnit, biUnitState, biSystem, biAll, biAutoscroll, biFilter, biShowOnMap });
            barManager.Form = this;
            UiHelper.DefaultInitBarManager(barManager);

            bar.BarName = "Log";
            bar.DockStyle = BarDockStyle.Top;
            bar.LinksPersistInfo.AddRange(new[]
            {
                new LinkPersistInfo(biPoints),
                new LinkPersistInfo(biSelectedUnit),
                new LinkPersistInfo(biUnitState),
                new LinkPersistInfo(biSystem),
                new LinkPersistInfo(biAll),
                new LinkPersistInfo(biAutoscroll, true),
                new LinkPersistInfo(biFilter, true),
                new LinkPersistInfo(biShowOnMap, true)
            });
            UiHelper.DefaultInitBar(bar);

            foreach (var item in new[] { biPoints, biSelectedUnit, biUnitState, biSystem, biAll, biAutoscroll })
                item.ItemClick += OnBarButtonItemClick;
            biFilter.ItemClick += OnFilterItemClick;
            biShowOnMap.ItemClick += OnShowOnMapItemClick;

            gridControl.Dock = DockStyle.Fill;
            gridControl.MainView = gridView;
            gridControl.Name = "gridControl";
            gridControl.ViewCollection.Add(gridView);
            gridControl.MouseDown += OnGridMouseDown;

            gridView.Name = "gridView";
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.CustomDrawEmptyForeground += gridView_CustomDrawEmptyForeground;
            gridView.Columns.AddRange(new[]
            {
                CreateColumn("TimeStamp", GTLocalizer.GetString(GTStringId.Caption_Time), 0, 130, new TimeStampFormatProvider()),
                CreateColumn("Unit", GTLocalizer.GetString(GTStringId.Caption_Object), 1, 120, null),
                CreateColumn("Message", "Message", 2, 320, null),
                CreateColumn("Transport", "Transport", 3, 70, new TransportFormatProvider()),
                CreateColumn("PointsCount", GTLocalizer.GetString(GTStringId.Caption_PointsRecieved), 4, 60, new PointsCountFormatProvider()),
                CreateColumn("ConnectionDirection", GTLocalizer.GetString(GTStringId.Caption_Direction), 5, 70, null),
                CreateColumn("Responsible", GTLocalizer.GetString(GTStringId.Caption_Responsible), 6, 120, null),
                CreateColumn("RawData", "Raw data", 7, 200, null)
            });

            Controls.Add(gridControl);
            Name = "LogControl";
            Size = new System.Drawing.Size(600, 200);

            ((ISupportInitialize)gridView).EndInit();
            ((ISupportInitialize)gridControl).EndInit();
            ((ISupportInitialize)barManager).EndInit();
            ResumeLayout(false);
        }
    }
}
