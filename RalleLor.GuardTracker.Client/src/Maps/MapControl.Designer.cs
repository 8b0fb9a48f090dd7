namespace RalleLor.GuardTracker.Client.Maps
{
	partial class MapControl
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapControl));
			this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.pointList = new PointList();
			this.imageList = new DevExpress.Utils.ImageCollection(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.mapToolbar = new RalleLor.GuardTracker.Client.Utils.GuardTrackerBar();
			this.biOpenMap = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.biPointList = new DevExpress.XtraBars.BarCheckItem();
			this.biZoomFitToView = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuZoomLevel = new DevExpress.XtraBars.PopupMenu(this.components);
			this.biZoomIn = new DevExpress.XtraBars.BarButtonItem();
			this.biZoomOut = new DevExpress.XtraBars.BarButtonItem();
			this.biShowTracks = new DevExpress.XtraBars.BarCheckItem();
			this.biMeasurer = new DevExpress.XtraBars.BarCheckItem();
			this.biFilter = new DevExpress.XtraBars.BarButtonItem();
			this.biFindLocation = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemFindLocation = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.biFastDrawing = new DevExpress.XtraBars.BarCheckItem();
			this.biLockOn = new DevExpress.XtraBars.BarCheckItem();
			this.mapStatusBar = new RalleLor.GuardTracker.Client.Utils.GuardTrackerBar();
			this.biStatusLat = new DevExpress.XtraBars.BarStaticItem();
			this.biStatusLon = new DevExpress.XtraBars.BarStaticItem();
			this.biStatusSpeed = new DevExpress.XtraBars.BarStaticItem();
			this.biStatusCourse = new DevExpress.XtraBars.BarStaticItem();
			this.biStatusAltitude = new DevExpress.XtraBars.BarStaticItem();
			this.biStatusDistance = new DevExpress.XtraBars.BarStaticItem();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
			this.splitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuZoomLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemFindLocation)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainerControl
			// 
			this.splitContainerControl.AccessibleDescription = null;
			this.splitContainerControl.AccessibleName = null;
			resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
			this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl.Horizontal = false;
			this.splitContainerControl.Name = "splitContainerControl";
			resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
			resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
			this.splitContainerControl.Panel2.Controls.Add(this.pointList);
			this.splitContainerControl.SplitterPosition = 114;
			// 
			// pointList
			// 
			this.pointList.AccessibleDescription = null;
			this.pointList.AccessibleName = null;
			resources.ApplyResources(this.pointList, "pointList");
			this.pointList.BackgroundImage = null;
			this.pointList.Name = "pointList";
			// 
			// imageList
			// 
			resources.ApplyResources(this.imageList, "imageList");
			this.imageList.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageList.ImageStream")));
			// 
			// openFileDialog
			// 
			resources.ApplyResources(this.openFileDialog, "openFileDialog");
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.AccessibleDescription = null;
			this.barDockControlTop.AccessibleName = null;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlTop.Appearance.GradientMode")));
			this.barDockControlTop.Appearance.Image = null;
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Font = null;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.AccessibleDescription = null;
			this.barDockControlBottom.AccessibleName = null;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlBottom.Appearance.GradientMode")));
			this.barDockControlBottom.Appearance.Image = null;
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Font = null;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.AccessibleDescription = null;
			this.barDockControlLeft.AccessibleName = null;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlLeft.Appearance.GradientMode")));
			this.barDockControlLeft.Appearance.Image = null;
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Font = null;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.AccessibleDescription = null;
			this.barDockControlRight.AccessibleName = null;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("barDockControlRight.Appearance.GradientMode")));
			this.barDockControlRight.Appearance.Image = null;
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Font = null;
			// 
			// barManager
			// 
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
				this.mapToolbar,
				this.mapStatusBar});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Images = this.imageList;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.biOpenMap,
				this.biPointList,
				this.biZoomIn,
				this.biZoomOut,
				this.biShowTracks,
				this.biMeasurer,
				this.biFastDrawing,
				this.biFilter,
				this.biStatusLat,
				this.biStatusLon,
				this.biStatusDistance,
				this.biStatusSpeed,
				this.biStatusCourse,
				this.biFindLocation,
				this.biStatusAltitude,
				this.biZoomFitToView,
				this.biLockOn});
			this.barManager.MaxItemId = 22;
			this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemFindLocation});
			this.barManager.StatusBar = this.mapStatusBar;
			// 
			// mapToolbar
			// 
			this.mapToolbar.BarName = "MapToolBar";
			this.mapToolbar.DockCol = 0;
			this.mapToolbar.DockRow = 0;
			this.mapToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mapToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.biOpenMap),
				new DevExpress.XtraBars.LinkPersistInfo(this.biPointList, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.biZoomFitToView, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.biZoomIn),
				new DevExpress.XtraBars.LinkPersistInfo(this.biZoomOut),
				new DevExpress.XtraBars.LinkPersistInfo(this.biShowTracks, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.biMeasurer),
				new DevExpress.XtraBars.LinkPersistInfo(this.biFilter),
				new DevExpress.XtraBars.LinkPersistInfo(this.biFindLocation),
				new DevExpress.XtraBars.LinkPersistInfo(this.biFastDrawing, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.biLockOn)});
			this.mapToolbar.OptionsBar.MultiLine = true;
			this.mapToolbar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.mapToolbar, "mapToolbar");
			// 
			// biOpenMap
			// 
			this.biOpenMap.AccessibleDescription = null;
			this.biOpenMap.AccessibleName = null;
			this.biOpenMap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.biOpenMap, "biOpenMap");
			this.biOpenMap.DropDownControl = this.popupMenu;
			this.biOpenMap.Id = 0;
			this.biOpenMap.Name = "biOpenMap";
			// 
			// popupMenu
			// 
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			// 
			// biPointList
			// 
			this.biPointList.AccessibleDescription = null;
			this.biPointList.AccessibleName = null;
			resources.ApplyResources(this.biPointList, "biPointList");
			this.biPointList.Id = 1;
			this.biPointList.Name = "biPointList";
			// 
			// biZoomFitToView
			// 
			this.biZoomFitToView.AccessibleDescription = null;
			this.biZoomFitToView.AccessibleName = null;
			this.biZoomFitToView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.biZoomFitToView, "biZoomFitToView");
			this.biZoomFitToView.DropDownControl = this.popupMenuZoomLevel;
			this.biZoomFitToView.Id = 20;
			this.biZoomFitToView.Name = "biZoomFitToView";
			// 
			// popupMenuZoomLevel
			// 
			this.popupMenuZoomLevel.Manager = this.barManager;
			this.popupMenuZoomLevel.Name = "popupMenuZoomLevel";
			// 
			// biZoomIn
			// 
			this.biZoomIn.AccessibleDescription = null;
			this.biZoomIn.AccessibleName = null;
			resources.ApplyResources(this.biZoomIn, "biZoomIn");
			this.biZoomIn.Id = 3;
			this.biZoomIn.Name = "biZoomIn";
			// 
			// biZoomOut
			// 
			this.biZoomOut.AccessibleDescription = null;
			this.biZoomOut.AccessibleName = null;
			resources.ApplyResources(this.biZoomOut, "biZoomOut");
			this.biZoomOut.Id = 4;
			this.biZoomOut.Name = "biZoomOut";
			// 
			// biShowTracks
			// 
			this.biShowTracks.AccessibleDescription = null;
			this.biShowTracks.AccessibleName = null;
			resources.ApplyResources(this.biShowTracks, "biShowTracks");
			this.biShowTracks.Id = 5;
			this.biShowTracks.Name = "biShowTracks";
			// 
			// biMeasurer
			// 
			this.biMeasurer.AccessibleDescription = null;
			this.biMeasurer.AccessibleName = null;
			resources.ApplyResources(this.biMeasurer, "biMeasurer");
			this.biMeasurer.Id = 6;
			this.biMeasurer.Name = "biMeasurer";
			// 
			// biFilter
			// 
			this.biFilter.AccessibleDescription = null;
			this.biFilter.AccessibleName = null;
			resources.ApplyResources(this.biFilter, "biFilter");
			this.biFilter.Id = 8;
			this.biFilter.Name = "biFilter";
			// 
			// biFindLocation
			// 
			this.biFindLocation.AccessibleDescription = null;
			this.biFindLocation.AccessibleName = null;
			resources.ApplyResources(this.biFindLocation, "biFindLocation");
			this.biFindLocation.Edit = this.repositoryItemFindLocation;
			this.biFindLocation.Id = 16;
			this.biFindLocation.Name = "biFindLocation";
			// 
			// repositoryItemFindLocation
			// 
			this.repositoryItemFindLocation.AccessibleDescription = null;
			this.repositoryItemFindLocation.AccessibleName = null;
			resources.ApplyResources(this.repositoryItemFindLocation, "repositoryItemFindLocation");
			this.repositoryItemFindLocation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemFindLocation.Buttons"))))});
			this.repositoryItemFindLocation.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("repositoryItemFindLocation.Mask.AutoComplete")));
			this.repositoryItemFindLocation.Mask.BeepOnError = ((bool)(resources.GetObject("repositoryItemFindLocation.Mask.BeepOnError")));
			this.repositoryItemFindLocation.Mask.EditMask = resources.GetString("repositoryItemFindLocation.Mask.EditMask");
			this.repositoryItemFindLocation.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemFindLocation.Mask.IgnoreMaskBlank")));
			this.repositoryItemFindLocation.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemFindLocation.Mask.MaskType")));
			this.repositoryItemFindLocation.Mask.PlaceHolder = ((char)(resources.GetObject("repositoryItemFindLocation.Mask.PlaceHolder")));
			this.repositoryItemFindLocation.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemFindLocation.Mask.SaveLiteral")));
			this.repositoryItemFindLocation.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemFindLocation.Mask.ShowPlaceHolders")));
			this.repositoryItemFindLocation.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemFindLocation.Mask.UseMaskAsDisplayFormat")));
			this.repositoryItemFindLocation.Name = "repositoryItemFindLocation";
			// 
			// biFastDrawing
			// 
			this.biFastDrawing.AccessibleDescription = null;
			this.biFastDrawing.AccessibleName = null;
			resources.ApplyResources(this.biFastDrawing, "biFastDrawing");
			this.biFastDrawing.Id = 7;
			this.biFastDrawing.Name = "biFastDrawing";
			// 
			// biLockOn
			// 
			this.biLockOn.AccessibleDescription = null;
			this.biLockOn.AccessibleName = null;
			resources.ApplyResources(this.biLockOn, "biLockOn");
			this.biLockOn.Id = 21;
			this.biLockOn.Name = "biLockOn";
			// 
			// mapStatusBar
			// 
			this.mapStatusBar.BarName = "MapStatusBar";
			this.mapStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.mapStatusBar.DockCol = 0;
			this.mapStatusBar.DockRow = 0;
			this.mapStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.mapStatusBar.FloatLocation = new System.Drawing.Point(74, 317);
			this.mapStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusLat),
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusLon),
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusSpeed),
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusCourse),
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusAltitude),
				new DevExpress.XtraBars.LinkPersistInfo(this.biStatusDistance)});
			this.mapStatusBar.OptionsBar.AllowQuickCustomization = false;
			this.mapStatusBar.OptionsBar.DisableClose = true;
			this.mapStatusBar.OptionsBar.DisableCustomization = true;
			this.mapStatusBar.OptionsBar.DrawDragBorder = false;
			this.mapStatusBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.mapStatusBar, "mapStatusBar");
			// 
			// biStatusLat
			// 
			this.biStatusLat.AccessibleDescription = null;
			this.biStatusLat.AccessibleName = null;
			resources.ApplyResources(this.biStatusLat, "biStatusLat");
			this.biStatusLat.Id = 10;
			this.biStatusLat.Name = "biStatusLat";
			this.biStatusLat.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// biStatusLon
			// 
			this.biStatusLon.AccessibleDescription = null;
			this.biStatusLon.AccessibleName = null;
			resources.ApplyResources(this.biStatusLon, "biStatusLon");
			this.biStatusLon.Id = 11;
			this.biStatusLon.Name = "biStatusLon";
			this.biStatusLon.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// biStatusSpeed
			// 
			this.biStatusSpeed.AccessibleDescription = null;
			this.biStatusSpeed.AccessibleName = null;
			resources.ApplyResources(this.biStatusSpeed, "biStatusSpeed");
			this.biStatusSpeed.Id = 13;
			this.biStatusSpeed.Name = "biStatusSpeed";
			this.biStatusSpeed.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// biStatusCourse
			// 
			this.biStatusCourse.AccessibleDescription = null;
			this.biStatusCourse.AccessibleName = null;
			resources.ApplyResources(this.biStatusCourse, "biStatusCourse");
			this.biStatusCourse.Id = 14;
			this.biStatusCourse.Name = "biStatusCourse";
			this.biStatusCourse.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// biStatusAltitude
			// 
			this.biStatusAltitude.AccessibleDescription = null;
			this.biStatusAltitude.AccessibleName = null;
			resources.ApplyResources(this.biStatusAltitude, "biStatusAltitude");
			this.biStatusAltitude.Id = 19;
			this.biStatusAltitude.Name = "biStatusAltitude";
			this.biStatusAltitude.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// biStatusDistance
			// 
			this.biStatusDistance.AccessibleDescription = null;
			this.biStatusDistance.AccessibleName = null;
			resources.ApplyResources(this.biStatusDistance, "biStatusDistance");
			this.biStatusDistance.Id = 12;
			this.biStatusDistance.Name = "biStatusDistance";
			this.biStatusDistance.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// MapControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.splitContainerControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MapControl";
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
			this.splitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuZoomLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemFindLocation)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private PointList pointList;
		private DevExpress.Utils.ImageCollection imageList;
		private DevExpress.XtraBars.BarManager barManager;
		private RalleLor.GuardTracker.Client.Utils.GuardTrackerBar mapToolbar;
		private DevExpress.XtraBars.BarButtonItem biOpenMap;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarCheckItem biPointList;
		private DevExpress.XtraBars.BarButtonItem biZoomIn;
		private DevExpress.XtraBars.BarButtonItem biZoomOut;
		private DevExpress.XtraBars.BarCheckItem biShowTracks;
		private DevExpress.XtraBars.BarCheckItem biMeasurer;
		private DevExpress.XtraBars.BarCheckItem biFastDrawing;
		private DevExpress.XtraBars.BarButtonItem biFilter;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
		private RalleLor.GuardTracker.Client.Utils.GuardTrackerBar mapStatusBar;
		private DevExpress.XtraBars.BarStaticItem biStatusLat;
		private DevExpress.XtraBars.BarStaticItem biStatusLon;
		private DevExpress.XtraBars.BarStaticItem biStatusDistance;
		private DevExpress.XtraBars.BarStaticItem biStatusSpeed;
		private DevExpress.XtraBars.BarStaticItem biStatusCourse;
		private DevExpress.XtraBars.BarEditItem biFindLocation;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemFindLocation;
		private DevExpress.XtraBars.BarStaticItem biStatusAltitude;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private DevExpress.XtraBars.BarButtonItem biZoomFitToView;
		private DevExpress.XtraBars.PopupMenu popupMenuZoomLevel;
		private DevExpress.XtraBars.BarCheckItem biLockOn;
	}
}
