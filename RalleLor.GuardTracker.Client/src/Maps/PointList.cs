/*
 * Grid of the points of one GeoTrack, with one row per point supplied through a
 * VirtualGeoPointList. SetDataSource swaps the track, and SelectedPoint maps between grid focus
 * and track points. Every focused-row change raises SelectedPointChanged, including changes caused
 * by setting SelectedPoint. Columns use custom format providers and captions carrying
 * GeoPointUtils unit strings, and the grid context menu is cut down to Copy and Select All. An
 * empty grid's foreground is drawn by UiHelper using the track's OutOfMemory flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using RalleLor.GuardTracker.Client.Logging.RecordVirtualization;
using RalleLor.GuardTracker.Client.Maps.GeoPointVirtualization;
using RalleLor.GuardTracker.Client.Maps.CoordinatePresentation;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Maps;
using System.Collections.Generic;
using NLog;
using RalleLor.GuardTracker.Client.Forms;

namespace RalleLor.GuardTracker.Client.Maps
{
    class PointList : DevExpress.XtraEditors.XtraUserControl
    {
    
        /// <summary>
        /// Track currently shown; while it is null, point lookups return null or do nothing.
        /// </summary>
        private GeoTrack track;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Columns.GridColumn colNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colTimeStamp;
        private DevExpress.XtraGrid.Columns.GridColumn colLatitude;
        private DevExpress.XtraGrid.Columns.GridColumn colLongitude;
        private DevExpress.XtraGrid.Columns.GridColumn colSpeed;
        private DevExpress.XtraGrid.Columns.GridColumn colCourse;
        private DevExpress.XtraGrid.Columns.GridColumn colAltitude;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointList"/> class.
        /// </summary>
        public PointList()
        {
            InitializeComponent();
            // Designer mode skips the format setup, which reads the client configuration, and
            // skips the focus event.
            if ( DesignerUtils.IsDesignMode )
                return;

            InitGrid();           	
            gridView.FocusedRowChanged += gridView_FocusedRowChanged;
		}

        
        #region Public members
        /// <summary>
        /// Gets or sets selected point
        /// </summary>
        /// <value>The selected point.</value>
        /// <returns>The selected point.</returns>
        internal GeoPoint SelectedPoint
        {
            get
            {
                if ( this.track == null )
                    return null;
                // This is a data-source index, so it lines up directly with track.Points; the
                // range check turns any index outside the track, including a negative one, into
                // null.
                int index = this.gridView.GetFocusedDataSourceRowIndex();
                if ( index >= 0 && index < this.track.Points.Count )
                    return this.track.Points[index];
                return null;
            }
            set
            {
                // Null is ignored, so the selection cannot be cleared this way, and the equality
                // check skips refocusing the row already focused.
                if ( value == null || value == this.SelectedPoint )
                    return;

                if ( this.track == null )
                    return;

                // BinarySearchExact gives the point's index in the track, negative when it is not
                // found; GetRowHandle then turns that data index into the grid's row handle.
                int pos = this.track.Points.BinarySearchExact( value );
                if ( pos < 0 )
                    return;

                int rowHandle = this.gridView.GetRowHandle( pos );
                if ( rowHandle < 0 )
                    return;

                this.gridView.FocusedRowHandle = rowHandle;
            }
        }

        public event EventHandler SelectedPointChanged;

        /// <summary>
        /// Sets data source.
        /// </summary>
        /// <param name="track">The track.</param>
        public void SetDataSource(GeoTrack track)
        {
            this.track = track;
            // A null track still gets an empty list so the grid always has a data source;
            // otherwise the list is built over the track's InnerList.
            this.gridControl.DataSource = (track == null) ? new VirtualGeoPointList() : new VirtualGeoPointList( track.Points.InnerList );
        }

        /// <summary>
        /// Refreshes the data source.
        /// </summary>
        public void RefreshDataSource()
        {
            // Needed after the track's points change, so the grid rereads the list.
            this.gridControl.RefreshDataSource();
        }

        /// <summary>
        /// Selects the last point from <see cref="GeoTrack"/>.
        /// </summary>
        public void SelectLastPoint()
        {
            // With no track, or no LastPoint, the setter ignores the null and focus stays where it
            // was.
            this.SelectedPoint = ( this.track == null ) ? null : this.track.LastPoint;
        }
        #endregion

        #region Private members
        private void InitGrid()
        {
            // Each value column gets a custom format provider that turns the raw value into its
            // display text.
            this.colTimeStamp.DisplayFormat.FormatType = FormatType.Custom;
            this.colTimeStamp.DisplayFormat.Format = new TimeStampFormatProvider();

            this.colLatitude.DisplayFormat.FormatType = FormatType.Custom;
            this.colLatitude.DisplayFormat.Format = new LatitudeFormatProvider();

            this.colLongitude.DisplayFormat.FormatType = FormatType.Custom;
            this.colLongitude.DisplayFormat.Format = new LongitudeFormatProvider();

            this.colSpeed.DisplayFormat.FormatType = FormatType.Custom;
            this.colSpeed.DisplayFormat.Format = new SpeedFormatProvider();

            this.colCourse.DisplayFormat.FormatType = FormatType.Custom;
            this.colCourse.DisplayFormat.Format = new CourseFormatProvider();

            this.colAltitude.DisplayFormat.FormatType = FormatType.Custom;
            this.colAltitude.DisplayFormat.Format = new AltitudeFormatProvider();

            CoordinateDisplayStrategy coordinateDisplayStrategy = GTClient.Instance.Config.Settings.Map.CoordinateDisplayStrategy;
            // Captions are appended to, so InitGrid must run only once per control; a caption
            // Speed becomes Speed followed by a comma and the speed unit string.
            this.colLatitude.Caption += "," + GeoPointUtils.LatitudeUnitString;
            this.colLongitude.Caption += "," + GeoPointUtils.LongitudeUnitString;
            this.colSpeed.Caption += "," + GeoPointUtils.SpeedUnitString;
            this.colCourse.Caption += "," + GeoPointUtils.CourseUnitString;
            this.colAltitude.Caption += "," + GeoPointUtils.AltitudeUnitString;
        }
        #endregion

        #region Event Handlers
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            RaiseSelectedPointChanged();
        }

        /// <summary>
        /// Handles the PopupMenuShowing event of the gridView control.
        /// Anulates all menu items except Copy and Select All commands.
        /// </summary>
        private void gridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Only the menu for the grid area is trimmed; other menu types are left as they are.
            if ( e.MenuType == GridMenuType.Grid )
            {
                foreach ( DXMenuItem menuItem in ( (DXSubMenuItem)e.Menu ).Items )
                {
                    // Each item's Tag is read as its GridStringId, and every item other than Copy
                    // and Select All is hidden rather than removed.
                    GridStringId id = (GridStringId)menuItem.Tag;
                    if ( id == GridStringId.MenuFileCopy || id == GridStringId.MenuFileSelectAll )
                        continue;
                    menuItem.Visible = false;
                }
            }
        }

        private void gridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            if (DesignerUtils.IsDesignMode)
                return; 

            // Without a track the OutOfMemory flag passed is false.
            UiHelper.DrawGridEmptyForeground( track?.OutOfMemory ?? false, e );
        }

        #endregion
        private IContainer components;
        private System.Windows.Forms.BindingSource virtualGeoPointListBindingSource;
        private NonValidatedGridView gridView;
        #region Events

        #region Raising event helpers

        private void RaiseSelectedPointChanged()
        {
            if ( SelectedPointChanged != null )
                SelectedPointChanged( this, EventArgs.Empty );
        }
        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// The binding source is only the initial data source; SetDataSource later replaces
        /// gridControl.DataSource directly. Sorting, filtering and grouping are off, so rows stay
        /// in track order, which the index mapping in SelectedPoint depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointList));
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.virtualGeoPointListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView = new NonValidatedGridView();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTimeStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLatitude = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLongitude = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSpeed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCourse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAltitude = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.virtualGeoPointListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			this.gridControl.DataSource = this.virtualGeoPointListBindingSource;
			resources.ApplyResources(this.gridControl, "gridControl");
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// virtualGeoPointListBindingSource
			// 
			this.virtualGeoPointListBindingSource.DataSource = typeof(GeoPointVirtualization.VirtualGeoPointList);
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNumber,
            this.colTimeStamp,
            this.colLatitude,
            this.colLongitude,
            this.colSpeed,
            this.colCourse,
            this.colAltitude});
			this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.Editable = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowGroup = false;
			this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsFind.AllowFindPanel = false;
			this.gridView.OptionsNavigation.UseTabKey = false;
			this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
			this.gridView.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.gridView_CustomDrawEmptyForeground);
			// 
			// colNumber
			// 
			resources.ApplyResources(this.colNumber, "colNumber");
			this.colNumber.FieldName = "Number";
			this.colNumber.Name = "colNumber";
			this.colNumber.OptionsColumn.AllowFocus = false;
			this.colNumber.OptionsColumn.FixedWidth = true;
			// 
			// colTimeStamp
			// 
			resources.ApplyResources(this.colTimeStamp, "colTimeStamp");
			this.colTimeStamp.FieldName = "TimeStamp";
			this.colTimeStamp.Name = "colTimeStamp";
			this.colTimeStamp.OptionsColumn.AllowFocus = false;
			this.colTimeStamp.OptionsColumn.FixedWidth = true;
			// 
			// colLatitude
			// 
			resources.ApplyResources(this.colLatitude, "colLatitude");
			this.colLatitude.FieldName = "Latitude";
			this.colLatitude.Name = "colLatitude";
			this.colLatitude.OptionsColumn.AllowFocus = false;
			// 
			// colLongitude
			// 
			resources.ApplyResources(this.colLongitude, "colLongitude");
			this.colLongitude.FieldName = "Longitude";
			this.colLongitude.Name = "colLongitude";
			this.colLongitude.OptionsColumn.AllowFocus = false;
			// 
			// colSpeed
			// 
			resources.ApplyResources(this.colSpeed, "colSpeed");
			this.colSpeed.FieldName = "Speed";
			this.colSpeed.Name = "colSpeed";
			this.colSpeed.OptionsColumn.AllowFocus = false;
			// 
			// colCourse
			// 
			resources.ApplyResources(this.colCourse, "colCourse");
			this.colCourse.FieldName = "Course";
			this.colCourse.Name = "colCourse";
			this.colCourse.OptionsColumn.AllowFocus = false;
			// 
			// colAltitude
			// 
			resources.ApplyResources(this.colAltitude, "colAltitude");
			this.colAltitude.FieldName = "Altitude";
			this.colAltitude.Name = "colAltitude";
			this.colAltitude.OptionsColumn.AllowFocus = false;
			// 
			// PointList
			// 
			this.Controls.Add(this.gridControl);
			this.Name = "PointList";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.virtualGeoPointListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
	}
}
