/*
 * Hosts a replaceable map view in the upper panel of a split container, with a point list below
 * it, a toolbar and a status bar, and draws tracked map items over the map. A map file becomes a
 * control through an importer found via the map loader service; with no file or on any failure an
 * EmptyMapControl is used, and the class works only through a MapControlSafeWrapper around it.
 * Init restores toolbar state, map items, map file, splitter and view from a MapConfig, and Flush
 * writes them back, so Init must run before Flush, the filter button or anything reading mapInfo.
 * State changes run inside DoActionWithRefresh, which holds a locker so the map is redrawn once
 * after the change. Each paint draws the content and then rebuilds the status bar from the
 * selected item's track or the measurer track.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Maps.ContentRender;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Maps
{
	internal partial class MapControl : DevExpress.XtraEditors.XtraUserControl, IGeoCoder, IToolTipControlClient
	{
		// fields
		private readonly RalleLor.GuardTracker.Client.Utils.ImageRepository imageRepository;
		/// <summary>
		/// Saved map settings set by Init; null before Init and after Dispose, yet read by Flush,
		/// the filter button and the status of tracks.
		/// </summary>
		private RalleLor.GuardTracker.Client.Config.MapConfig mapInfo;
		/// <summary>
		/// Replaced each time a map is loaded, so its Control must not be cached elsewhere.
		/// </summary>
		private RalleLor.GuardTracker.Client.Maps.MapControlSafeWrapper mapControl;
		/// <summary>
		/// Items shown on this map together with their tracks; stays null in design mode because
		/// the constructor returns early.
		/// </summary>
		private readonly MapItemList mapItemList;
		private IMapItem selectedMapItem;
		private readonly RalleLor.GuardTracker.Client.Maps.ContentRender.MapContentRender contentRender;
		private readonly RalleLor.GuardTracker.Client.Maps.ContentRender.ScreenPointsMapper screenPointsMapper;

		/// <summary>
		/// Points placed with Ctrl+left click while the measurer is on; emptied each time the
		/// measurer button is toggled, and its length is shown as the distance.
		/// </summary>
		private readonly RalleLor.GuardTracker.Common.Maps.GeoTrack measurerTrack = new RalleLor.GuardTracker.Common.Maps.GeoTrack();
		/// <summary>
		/// While locked, RefreshMapControl skips the redraw; DoActionWithRefresh locks it around
		/// its action and redraws after unlocking.
		/// </summary>
		private readonly RalleLor.GuardTracker.Common.Utils.Locker refreshLocker = new RalleLor.GuardTracker.Common.Utils.Locker();
		/// <summary>
		/// Keeps the map's selected point and the point list's selection and track in step.
		/// </summary>
		private readonly SelectedPointSynchronizer selectedPointSynchronizer = new SelectedPointSynchronizer();

		// properties
		internal RalleLor.GuardTracker.Common.Config.FilterConfigInfo ActualFilterInfo => ShowTracksEnabled ? mapInfo.Filter : new RalleLor.GuardTracker.Common.Config.FilterConfigInfo() { FilterKind = FilterKind.Count, Count = 1 };
		internal RalleLor.GuardTracker.Client.Config.MapConfig MapInfo => mapInfo;
		internal bool MeasurerEnabled => biMeasurer.Checked;
		internal bool ShowTracksEnabled => biShowTracks.Checked;
		/// <summary>
		/// Reports false whatever the button's state, so the tooltip handler never skips on this
		/// flag; the button is hidden in the constructor.
		/// </summary>
		internal bool FastDrawingEnabled => false;
		internal bool LockOnEnabled => biLockOn.Checked;
		/// <summary>
		/// Reads the point list's selection; the setter goes through the synchronizer instead of
		/// writing the list directly.
		/// </summary>
		internal RalleLor.GuardTracker.Common.Maps.GeoPoint SelectedPoint
		{
			get { return pointList.SelectedPoint; }

			private set { selectedPointSynchronizer.SynchPointListSelectedPoint(value); }
		}
		internal IMapItem SelectedMapItem
		{
			get { return selectedMapItem; }
			// An item not in MapItemList is treated as null, and assigning the current value does
			// nothing, so the change event fires only on a real change and inside one refresh
			// batch.
			set
			{
				IMapItem newValue = value;
				if(newValue != null && !MapItemList.Contains(newValue))
					newValue = null;
				if(newValue == selectedMapItem)
					return;

				DoActionWithRefresh(() =>
					{
						selectedMapItem = newValue;
						RaiseSelectedMapItemChanged();
					});
			}
		}
		internal RalleLor.GuardTracker.Common.Maps.GeoTrack MeasurerTrack => measurerTrack;
		internal RalleLor.GuardTracker.Client.Maps.ContentRender.ScreenPointsMapper ScreenPointsMapper => screenPointsMapper;
		internal Rectangle MapClientBounds => mapControl.MapClientBounds;
		internal MapItemList MapItemList => mapItemList;
		internal bool DragDropEnabled { get; set; }
		internal bool ItemMapMenuEnabled { get; set; }

		// events
		public event EventHandler MapChanged;
		private void RaiseMapChanged()
		{
			if(MapChanged != null)
				MapChanged(this, EventArgs.Empty);
		}
		public event EventHandler SelectedMapItemChanged;
		private void RaiseSelectedMapItemChanged()
		{
			if(SelectedMapItemChanged != null)
				SelectedMapItemChanged(this, EventArgs.Empty);
		}
		public event EventHandler MapItemListChanged;
		private void RaiseMapItemListChanged()
		{
			if(MapItemListChanged != null)
				MapItemListChanged(this, EventArgs.Empty);
		}

		// constructor
		public MapControl()
		{
			InitializeComponent();

			// In the designer nothing past InitializeComponent runs, so the map, renderer, item
			// list and subscriptions are never created there.
			if(DesignerUtils.IsDesignMode)
				return;

			// Starts with the empty map until Init loads the configured file.
			CreateMapControl(string.Empty);

			// The repository and the renderer and mapper must exist before InitToolBar uses image
			// indexes and before any paint.
			imageRepository = new RalleLor.GuardTracker.Client.Utils.ImageRepository(imageList);
			contentRender = new MapContentRender(this);
			screenPointsMapper = new ScreenPointsMapper(this);

			UiHelper.DefaultInitBar(mapToolbar);
			UiHelper.DefaultInitBarManager(barManager);

			InitToolBar();
			InitStatusBar();

			SubscribeToolbarEvents();

			mapItemList =  new MapItemList(this);
			// Both the map and the point list must be registered before the synchronizer can sync
			// the selected track.
			selectedPointSynchronizer.RegisterMap(this);
			selectedPointSynchronizer.RegisterPointList(pointList);
			selectedPointSynchronizer.SynchPointListSelectedTrack();

			// These sources are shared and outlive this control; Dispose removes the same
			// handlers.
			ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;

			GTClient.Instance.MapCallback.GeoPointAdded += OnGeoPointAdded;
			GTClient.Instance.UnitCallback.AddressLocationChanged += OnAddressLocationChanged;

			biFastDrawing.Visibility = BarItemVisibility.Never;
		}

		// methods
		public GeoPoint FindLocation(string locationSearchString)
		{
			return mapControl.FindLocation(locationSearchString);
		}
		public void FitToView()
		{
			mapControl.ZoomFitToView();
		}
		public string GetMapTitle()
		{
			// Falls back to the map file name when the map has no title.
			string title = mapControl.MapTitle;

			if(string.IsNullOrEmpty(title))
				return mapControl.MapFileName;

			return title;
		}
		public Point CalcScreenPoint(RalleLor.GuardTracker.Common.Maps.GeoPoint geoPoint, bool correction)
		{
			// With correction, the configured offset is applied before converting, matching how
			// ShowOnMap positions points.
			if(correction)
				geoPoint = CorrectPointForward(geoPoint);

			return mapControl.PointFromGeoPoint(geoPoint);
		}
		public void RefreshPointList()
		{
			DoActionWithRefresh( () =>
				{
					selectedPointSynchronizer.RefreshPointListDataSource();
				});
		}
		public void OnMapItemListChanged()
		{
			// Raises the list event first, then drops the selection if its item is gone; setting
			// SelectedMapItem inside the batch does not cause a separate redraw.
			DoActionWithRefresh(
					() =>
						{
							RaiseMapItemListChanged();
							if(SelectedMapItem != null && !MapItemList.Contains(SelectedMapItem))
								SelectedMapItem = null;
						});
		}

		/// <summary>
		/// Detaches from the shared tooltip controller and client callbacks before clearing items
		/// and disposing the map control; base.Dispose runs in finally even if this cleanup throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if(disposing)
				{
					ToolTipController.DefaultController.GetActiveObjectInfo -= DefaultController_GetActiveObjectInfo;
					if(GTClient.Instance.UnitCallback != null)
					{
						GTClient.Instance.MapCallback.GeoPointAdded -= OnGeoPointAdded;
						GTClient.Instance.UnitCallback.AddressLocationChanged -= OnAddressLocationChanged;
					}
					mapItemList.Clear();
					DeleteExistingMapControl();
					mapInfo = null;
	
					if(components != null)
						components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The point list toggle shows or hides the lower panel; the filter button is enabled only
		/// with tracks shown, since otherwise the fixed Count-1 filter applies.
		/// </summary>
		private void UpdateControls()
		{
			if(biPointList.Checked)
    			splitContainerControl.PanelVisibility = SplitPanelVisibility.Both;
            else
                splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
            biFilter.Enabled = ShowTracksEnabled;
		}
		/// <summary>
		/// Answers the shared controller only for this map's tooltip control and only when no other
		/// handler has filled e.Info; the mouse position is mapped to a drawn point, then to its
		/// item and track.
		/// </summary>
		private void DefaultController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if(e.SelectedControl != mapControl.ControlForToolTips || e.Info != null)
				return;

			if(FastDrawingEnabled)
				return;

			var mappedPoint = screenPointsMapper.GetGeoPoint(new Point(e.ControlMousePosition.X, e.ControlMousePosition.Y));
			if(null == mappedPoint)
				return;

			RalleLor.GuardTracker.Common.Maps.GeoTrack mappedTrack;
			IMapItem mapItem = mapItemList.GetMapItem(mappedPoint, out mappedTrack);
			if(mapItem == null)
				return;

			// The second argument tells the item whether the hovered point is its track's newest
			// one.
			var tip = mapItem.GetToolTip(mappedPoint, mappedTrack.LastPoint==mappedPoint);
			if(tip != null)
			{
				e.Info = new ToolTipControlInfo();
				e.Info.SuperTip = tip;
				e.Info.Object = mappedPoint;
				e.Info.ToolTipLocation = mapControl.ToolTipLocation;
			}
		}
		/// <summary>
		/// Selects and returns the item owning the point; a null point or no owner leaves the
		/// selection unchanged and returns null.
		/// </summary>
		private IMapItem SelectMapItemByGeoPoint(RalleLor.GuardTracker.Common.Maps.GeoPoint geoPoint)
		{
			if(geoPoint == null)
				return null;

			var mapItem = mapItemList.GetMapItem(geoPoint);
			if(mapItem != null)
			{
				SelectedMapItem = mapItem;
				return mapItem;
			}

			return null;
		}
		
		// toolbar
		private void InitToolBar()
		{
			biOpenMap.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.OpenMap);
			biPointList.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.PointList);
			biZoomFitToView.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.ZoomFull);
			biZoomIn.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.ZoomIn);
			biZoomOut.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.ZoomOut);
			biShowTracks.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.Track);

			biMeasurer.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.Measurer);
			biMeasurer.SuperTip = ToolTipHelper.GetSuperTip(biMeasurer.Caption, GTStringId.SuperTip_Contents_Measurer);

			biFastDrawing.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.FastDrawing);
			biFastDrawing.SuperTip = ToolTipHelper.GetSuperTip(biFastDrawing.Caption, GTStringId.SuperTip_Contents_FastDrawing);
			biLockOn.ImageIndex = imageRepository.GetImageIndex(MapToolBarImages.LockOn);
			biFilter.ImageIndex = imageRepository.GetImageIndex(CommonImages.Filter);

			// Zoom levels and recent-map shortcuts are built once here; the open-map shortcuts
			// call OnOpenMapShortcutItemClick.
			FillZoomLevelItems();
			MapHelper.FillOpenMapItems(popupMenu, OnOpenMapShortcutItemClick);
		}
		/// <summary>
		/// Paired with UnsubscribeToolbarEvents, which RestoreToolBar uses so that setting Checked
		/// from config does not run these handlers.
		/// </summary>
		private void SubscribeToolbarEvents()
		{
			biOpenMap.ItemClick += biOpenMap_ItemClick;
			biZoomFitToView.ItemClick += biZoomFitToView_ItemClick;
			biZoomIn.ItemClick += biZoomIn_ItemClick;
			biZoomOut.ItemClick += biZoomOut_ItemClick;
			biFilter.ItemClick += biFilter_ItemClick;

			biPointList.CheckedChanged += biPointList_CheckedChanged;
			biShowTracks.CheckedChanged += biShowTracks_CheckedChanged;
			biMeasurer.CheckedChanged += biMeasurer_CheckedChanged;
			biFastDrawing.CheckedChanged += biFastDrawing_CheckedChanged;
			biLockOn.CheckedChanged += biLockOn_CheckedChanged;

			repositoryItemFindLocation.ButtonClick += repositoryItemFindLocation_ButtonClick;
			repositoryItemFindLocation.KeyDown += repositoryItemFindLocation_KeyDown;
		}
		private void UnsubscribeToolbarEvents()
		{
			biOpenMap.ItemClick -= biOpenMap_ItemClick;
			biZoomFitToView.ItemClick -= biZoomFitToView_ItemClick;
			biZoomIn.ItemClick -= biZoomIn_ItemClick;
			biZoomOut.ItemClick -= biZoomOut_ItemClick;
			biFilter.ItemClick -= biFilter_ItemClick;

			biPointList.CheckedChanged -= biPointList_CheckedChanged;
			biShowTracks.CheckedChanged -= biShowTracks_CheckedChanged;
			biMeasurer.CheckedChanged -= biMeasurer_CheckedChanged;
			biFastDrawing.CheckedChanged -= biFastDrawing_CheckedChanged;
			biLockOn.CheckedChanged -= biLockOn_CheckedChanged;

			repositoryItemFindLocation.ButtonClick -= repositoryItemFindLocation_ButtonClick;
			repositoryItemFindLocation.KeyDown -= repositoryItemFindLocation_KeyDown;
		}

		/// <summary>
		/// Toggling the measurer either way discards the measured points.
		/// </summary>
		private void biMeasurer_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			DoActionWithRefresh(() =>
				{
					measurerTrack.Clear();
				});
		}
		private void biFastDrawing_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			RefreshMapControl();
		}		
		/// <summary>
		/// Turning lock-on on jumps to the selected item's newest point; turning it off does
		/// nothing here, and later points are followed in OnGeoPointAdded.
		/// </summary>
		private void biLockOn_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			if(!LockOnEnabled) return;
			if(SelectedMapItem == null) return;

			var track = mapItemList.GetTrack(SelectedMapItem);
			if(track == null || track.LastPoint == null) return;

			DoActionWithRefresh( () =>
			{
				SelectedPoint = track.LastPoint;
				ShowOnMap(track.LastPoint);
			});
		}
		/// <summary>
		/// Tracks are reset and the point list re-synced so they reflect ActualFilterInfo, which
		/// depends on this button.
		/// </summary>
		private void biShowTracks_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			UpdateControls();
			DoActionWithRefresh(() =>
				{
					MapItemList.ResetTracks();
					selectedPointSynchronizer.SynchPointListSelectedTrack();
				});
		}	
		private void biPointList_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			UpdateControls();
		}
		
		private void biOpenMap_ItemClick(object sender, ItemClickEventArgs e)
		{
			string fileName = MapHelper.OpenMapDialog();
			OpenMap(fileName);
		}
		/// <summary>
		/// Uses the clicked item's Tag as the file name; a non-string Tag yields null and nothing
		/// opens.
		/// </summary>
		private void OnOpenMapShortcutItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			OpenMap(e.Item.Tag as string);
		}
		/// <summary>
		/// An empty name (for example a cancelled dialog) ends here. The first Flush saves the
		/// current state into mapInfo, LoadMap swaps the control, RestoreScaleAndCenter applies the
		/// saved scale and center to the new map, and the second Flush records the new path and
		/// view.
		/// </summary>
		private void OpenMap(string fileName)
		{
			if(string.IsNullOrEmpty(fileName))
				return;

			Flush();
			LoadMap(fileName);
			RestoreScaleAndCenter();
			Flush();
		}
		
		/// <summary>
		/// Each item stores its scale in Tag, and OnZoomLevelItemClick passes it to SetZoom: City
		/// stores 0.01 and calls SetZoom(0.01f).
		/// </summary>
		private void FillZoomLevelItems()
		{
			popupMenuZoomLevel.ClearLinks();
			CreateZoomLevelItem(GTLocalizer.GetString(GTStringId.Caption_ZoomLevel_Country), 0.001);
			CreateZoomLevelItem(GTLocalizer.GetString(GTStringId.Caption_ZoomLevel_City), 0.01);
			CreateZoomLevelItem(GTLocalizer.GetString(GTStringId.Caption_ZoomLevel_Street), 0.1);
			CreateZoomLevelItem(GTLocalizer.GetString(GTStringId.Caption_ZoomLevel_Building), 1);
		}
		/// <summary>
		/// The zoom-level dropdown is offered only when the current map supports zoom levels.
		/// </summary>
		private void UpdateZoomLevelVisibility()
		{
			biZoomFitToView.ButtonStyle = mapControl.ZoomLevelSupported ? BarButtonStyle.DropDown : BarButtonStyle.Default;
		}
		private void CreateZoomLevelItem(string caption, double scale)
		{
			var item = new BarButtonItem();
			item.Tag = scale;
			item.Caption = caption;
			item.ItemClick += OnZoomLevelItemClick;
			popupMenuZoomLevel.AddItem(item);
		}

		private void biZoomFitToView_ItemClick(object sender, ItemClickEventArgs e)
		{
			mapControl.ZoomFitToView();
		}
		private void biZoomIn_ItemClick(object sender, ItemClickEventArgs e)
		{
			mapControl.ZoomIn();
		}
		private void biZoomOut_ItemClick(object sender, ItemClickEventArgs e)
		{
			mapControl.ZoomOut();
		}		
		private void OnZoomLevelItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			var scale = (double)e.Item.Tag;
			mapControl.SetZoom((float)(scale / 1d));
		}
		
		private void UpdateFilterText()
		{
			// Needs mapInfo, so it is valid only after Init.
			biFilter.SuperTip = ToolTipHelper.GetSuperTip(biFilter.Caption, mapInfo.Filter.GetFilterDescription());
		}
		/// <summary>
		/// The form is given mapInfo.Filter and no value is read back here; only on OK are the
		/// tooltip updated and the tracks reset and re-synced.
		/// </summary>
		private void biFilter_ItemClick(object sender, ItemClickEventArgs e)
		{
			using(FilterForm form = new FilterForm())
			{
				form.SetInfo(mapInfo.Filter);
				if(form.ShowDialog() != DialogResult.OK)
					return;

				UpdateFilterText();
				DoActionWithRefresh(() =>
					{
						MapItemList.ResetTracks();
						selectedPointSynchronizer.SynchPointListSelectedTrack();
					});
			}
		}
		
		// find location control
		private void repositoryItemFindLocation_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			FindLocationCore(sender);
		}
		/// <summary>
		/// Only the Enter key starts a search.
		/// </summary>
		private void repositoryItemFindLocation_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode != Keys.Return)
				return;

			FindLocationCore(sender);
		}
		/// <summary>
		/// The sender is the editor that raised the event; empty or non-string text is ignored.
		/// </summary>
		private void FindLocationCore(object sender)
		{
			BaseEdit edit = (BaseEdit)sender;
			string locationString = edit.EditValue as string;
			if(string.IsNullOrEmpty(locationString))
				return;

			mapControl.ShowLocation(locationString);
		}

		private void RefreshMapControl()
		{
			if(!refreshLocker.IsLocked)
				mapControl.Refresh();
		}
		/// <summary>
		/// Unlock and redraw sit in finally, so a throwing action still releases the lock and
		/// repaints, and the exception still reaches the caller.
		/// </summary>
		private void DoActionWithRefresh(System.Action action)
		{
			refreshLocker.Lock();
			try
			{
				action.Invoke();
			}
			finally
			{
				refreshLocker.Unlock();
				RefreshMapControl();
			}
		}

		// geo
		public void ShowOnMap(IMapItem mapItem)
		{
			var track = mapItemList.GetTrack(mapItem);
			if(track == null || track.LastPoint == null) return;
			ShowOnMap(track.LastPoint);
		}
		/// <summary>
		/// The forward correction is applied before centering, as for drawn points.
		/// </summary>
		public void ShowOnMap(RalleLor.GuardTracker.Common.Maps.GeoPoint point)
		{
			if(point == null) return;
			var pointCorrected = CorrectPointForward(point);
			SetGeoCenter(pointCorrected.Latitude, pointCorrected.Longitude);
		}
		/// <summary>
		/// A zero latitude or longitude is taken as no position and ignored, and errors from the
		/// map are swallowed, so Init, lock-on or double-click never fail here.
		/// </summary>
		private void SetGeoCenter(double lat, double lon)
		{
			if(lat == 0 || lon == 0) return;
			try
			{
				mapControl.SetCenterOfView(new RalleLor.GuardTracker.Common.Maps.GeoPoint(lat, lon));
			}
			catch
			{ }
		}
		/// <summary>
		/// Correction settings are in arc seconds and divided by 3600 into degrees: a
		/// CorrectionLatitude of 36 shifts by 0.01 degree. CorrectPointBackward applies the negated
		/// offsets.
		/// </summary>
		private RalleLor.GuardTracker.Common.Maps.GeoPoint CorrectPointForward(RalleLor.GuardTracker.Common.Maps.GeoPoint point)
		{
			double lat, lon;
			GeoUtils.Deviate(point.Latitude, point.Longitude, GTClient.Instance.Config.Settings.Map.CorrectionLatitude / 3600d, GTClient.Instance.Config.Settings.Map.CorrectionLongitude / 3600d, out lat, out lon);

			return new RalleLor.GuardTracker.Common.Maps.GeoPoint(lat, lon);
		}
		private RalleLor.GuardTracker.Common.Maps.GeoPoint CorrectPointBackward(RalleLor.GuardTracker.Common.Maps.GeoPoint point)
		{
			double lat, lon;
			GeoUtils.Deviate(point.Latitude, point.Longitude, -GTClient.Instance.Config.Settings.Map.CorrectionLatitude / 3600d, -GTClient.Instance.Config.Settings.Map.CorrectionLongitude / 3600d, out lat, out lon);

			return new RalleLor.GuardTracker.Common.Maps.GeoPoint(lat, lon);
		}
		/// <summary>
		/// Points for items not on this map are ignored. IsPointVisible is handed to track.Add as
		/// the visibility test; only when Add returns true is the track truncated and, with
		/// lock-on, the selected item's new point selected and centered, all in one redraw.
		/// </summary>
		private void OnGeoPointAdded(object sender, GeoPointEventArgs args)
		{
			RalleLor.GuardTracker.Common.Maps.GeoTrack track = mapItemList.GetTrack(args.MapItem);
			if(track == null)
                return;

			if(track.Add(args.GeoPoint, IsPointVisible))
			{
				DoActionWithRefresh(() =>
					{
						TruncateTrack(track);
						if(LockOnEnabled && args.MapItem.Equals(SelectedMapItem))
						{
							SelectedPoint = args.GeoPoint;
							ShowOnMap(args.GeoPoint);
						}
					});
			}
		}
		/// <summary>
		/// Count keeps the newest info.Count points: with 10 points and Count 3, indexes 7, 8 and 9
		/// pass (10-7=3). Time asks the filter about the point's timestamp; any other kind throws
		/// InternalException.
		/// </summary>
		private bool IsPointVisible(RalleLor.GuardTracker.Common.Maps.GeoTrack track, int index)
		{
			FilterConfigInfo info = ActualFilterInfo;
			switch(info.FilterKind)
			{
				case FilterKind.All:
					return true;
				case FilterKind.Count:
					return track.Points.Count - index <= info.Count;
				case FilterKind.Time:
					RalleLor.GuardTracker.Common.Maps.GeoPoint point = track.Points[index];
					return info.IsVisibleByTime(point.TimeStamp);
			}

			throw new InternalException();
		}
		/// <summary>
		/// Only a Count filter trims stored points, via TruncateFromStart with info.Count; All and
		/// Time filters leave the track untouched.
		/// </summary>
		private void TruncateTrack(RalleLor.GuardTracker.Common.Maps.GeoTrack track)
		{
			FilterConfigInfo info = ActualFilterInfo;
			if(info.FilterKind != FilterKind.Count)
				return;

			track.TruncateFromStart(info.Count);
		}
		/// <summary>
		/// The screen point becomes a geo point and then takes the backward correction, so the
		/// stored location is in raw coordinates and draws back at the same spot after forward
		/// correction.
		/// </summary>
		private void SetAddressLocation(IMapItem mapItem, Point controlPoint)
		{
			var mappedPoint = mapControl.GeoPointFromPoint(controlPoint);
			mappedPoint = CorrectPointBackward(mappedPoint);
			mapItem.SetAddressLocation(mappedPoint);
		}
		/// <summary>
		/// Changes for items not on this map are ignored; the item's track is reset and, if it is
		/// selected, the point list is re-synced.
		/// </summary>
		private void OnAddressLocationChanged(object sender, MapItemEventArgs args)
		{
			if(!MapItemList.Contains(args.MapItem))
				return;

			DoActionWithRefresh( () =>
				{
					MapItemList.ResetTrack(args.MapItem);
					if(args.MapItem.Equals(SelectedMapItem))
					{
						selectedPointSynchronizer.SynchPointListSelectedTrack();
					}
				});
		}
		
		void OnMapDragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drops are accepted only when DragDropEnabled and the payload is an IMapItem array.
			e.Effect = DragDropEnabled && e.Data.GetDataPresent(typeof(IMapItem[])) ? DragDropEffects.Copy : DragDropEffects.None;
		}
		void OnMapDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(!DragDropEnabled || !e.Data.GetDataPresent(typeof(IMapItem[])))
				return;

			// Drag coordinates are in screen space and are converted to the map control's client
			// space.
			Point clientPoint = new Point(e.X, e.Y);
			clientPoint = mapControl.Control.PointToClient(clientPoint);

			var mapItems = (IMapItem[])e.Data.GetData(typeof(IMapItem[]));
			if(MiscUtils.IsArrayNullOrEmpty(mapItems))
				return;

			DoActionWithRefresh( () =>
				{
					// Items without a valid address location get the drop point; items already on
					// the map are not added again; the map then centers on the last dropped item.
					for(int i = 0; i < mapItems.Length; i++)
					{
						var current = mapItems[i];
						if(current.IsAddressLocationSupported && !current.IsAddressLocationValid)
							SetAddressLocation(current, clientPoint);
						if(!MapItemList.Contains(current))
							MapItemList.Add(current);
					}

					ShowOnMap(mapItems[mapItems.Length - 1]);
				});
		}

		// status bar
		private void InitStatusBar()
		{
			// Null values show each label with an empty value.
			SetLatitudeText(null);
			SetLongitudeText(null);
			SetDistanceText(null);
			SetCourseText(null);
			SetSpeedText(null);
			SetAltitudeText(null);
		}
		private void SetLatitudeText(double? latitude)
		{
			biStatusLat.Caption = GTLocalizer.GetString(GTStringId.Caption_Latitude)+ ": " +  GTClient.Instance.Config.Settings.Map.CoordinateDisplayStrategy.LatitudeToString(latitude);
		}
		private void SetLongitudeText(double? longitude)
		{
			biStatusLon.Caption = GTLocalizer.GetString(GTStringId.Caption_Longitude)+ ": " + GTClient.Instance.Config.Settings.Map.CoordinateDisplayStrategy.LongitudeToString(longitude);
		}
		private void SetCourseText(double? course)
		{
			biStatusCourse.Caption = GTLocalizer.GetString(GTStringId.Caption_Direction) + ": " + GeoPointUtils.CourseToString(course, true);
		}
		private void SetSpeedText(double? speed)
		{
			biStatusSpeed.Caption = GTLocalizer.GetString(GTStringId.Caption_Speed) + ": " + GeoPointUtils.SpeedToString(speed, true);
		}
		private void SetAltitudeText(double? altitude)
		{
			biStatusAltitude.Caption = GTLocalizer.GetString(GTStringId.Caption_Altitude) + ": " + GeoPointUtils.AltitudeToString(altitude, true);
		}
		/// <summary>
		/// Takes meters and shows kilometers to three decimals: 12345.6 becomes 12.346 followed by
		/// the km caption; null shows only the label.
		/// </summary>
		private void SetDistanceText(double? distance)
		{
			string stringValue = GTLocalizer.GetString(GTStringId.Caption_Distance) + ": ";
			if(distance != null)
				stringValue += (distance / 1000).Value.ToString("f3") + GTLocalizer.GetString(GTStringId.Caption_Units_Km);

			biStatusDistance.Caption = stringValue;
		}
		
		private void UpdateStatusBarText()
		{
			UpdateLatLonText();
			UpdateCourseSpeedAltitudeText();
			UpdateDistanceText();
		}
		private void UpdateLatLonText()
		{
			// In measurer mode the mouse-move handler writes cursor coordinates here instead.
			if(MeasurerEnabled)
				return;

			var track = SelectedMapItem == null ? null : mapItemList.GetTrack(SelectedMapItem);

			double? latitude = null;
			double? longitude = null;
			if(track != null && track.Points.Count > 0)
			{
				var geoPoint = track.LastPoint;
				latitude = geoPoint.Latitude;
				longitude = geoPoint.Longitude;
			}
			SetLatitudeText(latitude);
			SetLongitudeText(longitude);
		}
		private void UpdateCourseSpeedAltitudeText()
		{
			RalleLor.GuardTracker.Common.Maps.GeoTrack track = null;
			// In measurer mode course, speed and altitude are cleared.
			if(!MeasurerEnabled) track = mapItemList.GetTrack(SelectedMapItem);

			double? course = null;
			double? speed = null;
			double? altitude = null;
			if(track != null && track.Points.Count > 0)
			{
				RalleLor.GuardTracker.Common.Maps.GeoPoint geoPoint = track.LastPoint;
				course = geoPoint.Course;
				speed = geoPoint.Speed;
				altitude = geoPoint.Altitude;
			}

			SetCourseText(course);
			SetSpeedText(speed);
			SetAltitudeText(altitude);
		}
		private void UpdateDistanceText()
		{
			RalleLor.GuardTracker.Common.Maps.GeoTrack track = null;
			// The measurer track wins in measurer mode; otherwise the selected item's track counts
			// unless the item supports address locations; no points means an empty value.
			if(MeasurerEnabled)
				track = measurerTrack;
			else if(SelectedMapItem != null)
				track = SelectedMapItem.IsAddressLocationSupported ? null : mapItemList.GetTrack(SelectedMapItem);

			double? distance = track != null && track.Points.Count != 0 ? track.CalcDistance(): null;

			SetDistanceText(distance);
		}

		// map
		private void SubscribeMapControlEvents(Control control)
		{
			// Added in InitializeMapControl for controls built from a map file and removed in
			// DeleteExistingMapControl; the empty fallback control gets none.
			control.MouseDown += OnMapMouseDown;
			control.MouseMove += OnMapMouseMove;
			control.DoubleClick += OnMapDoubleClick;
			control.DragOver += OnMapDragOver;
			control.DragDrop += OnMapDragDrop;
			control.Paint += OnMapPaint;
		}
		private void UnsubscribeMapControlEvents(Control control)
		{
			control.MouseDown -= OnMapMouseDown;
			control.MouseMove -= OnMapMouseMove;
			control.DoubleClick -= OnMapDoubleClick;
			control.DragOver -= OnMapDragOver;
			control.DragDrop -= OnMapDragDrop;
			control.Paint -= OnMapPaint;
		}
		private void OnMapPaint(object sender, PaintEventArgs e)
		{
			// Status bar text is rebuilt after every draw, so it follows each refresh.
			contentRender.DrawContent(e.Graphics);
			UpdateStatusBarText();
		}
		private void OnMapMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Outside measurer mode the cursor position is not shown; the coordinates are
			// uncorrected.
			if(!MeasurerEnabled)
				return;

			RalleLor.GuardTracker.Common.Maps.GeoPoint geoPoint = mapControl.GeoPointFromPoint(e.Location);

			SetLatitudeText(geoPoint.Latitude);
			SetLongitudeText(geoPoint.Longitude);
		}
		private void OnMapMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
				OnMapLeftMouseDown(e);
			else if(e.Button == MouseButtons.Right)
				OnMapRightMouseDown(e);
		}
		private void OnMapLeftMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Shift places the selected item's address location; Ctrl with the measurer adds a
			// point stamped with the current time; otherwise the item and point under the cursor
			// are selected.
			if((Control.ModifierKeys & Keys.Shift) != 0)
			{
				if(SelectedMapItem != null && SelectedMapItem.IsAddressLocationSupported)
					SetAddressLocation(SelectedMapItem, e.Location);
			}
			else if(MeasurerEnabled && ((Control.ModifierKeys & Keys.Control) != 0))
			{
				DoActionWithRefresh( () =>
					{
						RalleLor.GuardTracker.Common.Maps.GeoPoint geoPoint = mapControl.GeoPointFromPoint(e.Location);
						measurerTrack.Add(new RalleLor.GuardTracker.Common.Maps.GeoPoint(DateTime.Now, geoPoint.Latitude, geoPoint.Longitude));
					});
			}
			else
			{
				var mappedPoint = screenPointsMapper.GetGeoPoint(e.Location);
				if(mappedPoint != null)
				{
					DoActionWithRefresh( () =>
					{
						SelectMapItemByGeoPoint(mappedPoint);
						SelectedPoint = mappedPoint;
					});
				}
			}
		}
		private void OnMapRightMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Ctrl with the measurer removes the last measured point; otherwise the item under the
			// cursor is selected and its context menu shown.
			if(MeasurerEnabled && ((Control.ModifierKeys & Keys.Control) != 0))
			{
				if(measurerTrack.LastPoint != null)
				{
					DoActionWithRefresh( () =>
						{
							measurerTrack.Remove(measurerTrack.LastPoint);
						});
				}
			}
			else
			{
				var mappedPoint = screenPointsMapper.GetGeoPoint(e.Location);
				if(mappedPoint != null)
				{
					var mapItem = SelectMapItemByGeoPoint(mappedPoint);
					if(mapItem != null)
						GTClient.Instance.MainForm.ShowPopupMenu(mapItem.GetContextMenu(ItemMapMenuEnabled), e.Location, this);
				}
			}
		}
		private void OnMapDoubleClick(object sender, EventArgs e)
		{
			// EventArgs has no position, so the current mouse position is converted to map
			// coordinates; the hit point is selected and centered.
			Point mappedPoint = mapControl.Control.PointToClient(Control.MousePosition);
			var geoPoint = screenPointsMapper.GetGeoPoint(mappedPoint);
			if(geoPoint != null)
			{
				DoActionWithRefresh( () =>
					{
						SelectMapItemByGeoPoint(geoPoint);
						SelectedPoint = geoPoint;
						ShowOnMap(geoPoint);
					});
			}
		}

		private void LoadMap(string fileName)
		{
			try
			{
				// Any exception is swallowed; in finally the zoom dropdown and MapChanged are
				// updated whatever happened.
				DeleteExistingMapControl();
				CreateMapControl(fileName);
				mapControl.MapFileName = fileName;
			}
			catch
			{
				// in exceptional case just do nothing
			}
			finally
			{
				UpdateZoomLevelVisibility();
				RaiseMapChanged();
			}
		}
		/// <summary>
		/// Undoes CreateMapControl: tooltip registration, handlers, removal from the panel, then
		/// disposal; the mapControl field itself is not cleared.
		/// </summary>
		private void DeleteExistingMapControl()
		{
			if(mapControl == null)
				return;

			Control existingMapControl = mapControl.Control;
			if(existingMapControl == null)
				return;

			if(mapControl.ControlForToolTips != null)
				ToolTipController.DefaultController.RemoveClientControl(mapControl.ControlForToolTips);
			UnsubscribeMapControlEvents(existingMapControl);
            int existingIndex = splitContainerControl.Panel1.Controls.IndexOf(existingMapControl);
			if (existingIndex >= 0)
				splitContainerControl.Panel1.Controls.RemoveAt(existingIndex);
			existingMapControl.Dispose();
		}
		private void CreateMapControl(string mapFileName)
		{
			this.SuspendLayout();
			try
			{
				// Layout is suspended while the control is added; BringToFront keeps the map above
				// other panel content.
				mapControl = CreateMapControlWrapper(mapFileName);
				splitContainerControl.Panel1.Controls.Add(mapControl.Control);
				mapControl.Control.BringToFront();
				if(mapControl.ControlForToolTips != null)
					ToolTipController.DefaultController.AddClientControl(mapControl.ControlForToolTips, this);
			}
			finally
			{
				this.ResumeLayout();
			}
		}
		/// <summary>
		/// No file, a null result or any exception all fall back to an EmptyMapControl.
		/// </summary>
		private MapControlSafeWrapper CreateMapControlWrapper(string mapFileName)
		{
			if(string.IsNullOrEmpty(mapFileName))
				return CreateEmptyMapControl();

			try
			{
				var control = CreateMapControlCore(mapFileName);
				if(control == null)
					control = CreateEmptyMapControl();
				return control;
			}
			catch
			{
				return CreateEmptyMapControl();
			}
		}
		/// <summary>
		/// Returns null when there is no creator, no result, or the result is not a WinForms
		/// Control; the same object serves as both the control and the map interface of the
		/// wrapper.
		/// </summary>
		private MapControlSafeWrapper CreateMapControlCore(string mapFileName)
		{
			IMapControlCreator creator = GetMapControlCreator(mapFileName);
			if(creator == null)
				return null;

			var mapControl = creator.CreateMapControl(mapFileName);
			if(mapControl == null)
				return null;

			Control neededControl = mapControl as Control;
			if(neededControl == null)
				return null;

			InitializeMapControl(neededControl);
			return new MapControlSafeWrapper(neededControl, mapControl);
		}
		/// <summary>
		/// Looks up the loader service, picks an importer by file name and returns it only if it
		/// can create map controls; a missing service gives null.
		/// </summary>
		public static IMapControlCreator GetMapControlCreator(string mapFileName)
		{
			IMapLoaderManagerService loaderManager = (IMapLoaderManagerService)GuardTrackerServices.Instance.GetService(typeof(IMapLoaderManagerService));
			if(loaderManager == null)
				return null;

			var importer = new ImportHelper<MapFormat, bool>();
			var currentImporter = importer.GetImporterByFileName(mapFileName, loaderManager);
			if(importer == null)
				return null;

			return currentImporter as IMapControlCreator;
		}
		private MapControlSafeWrapper CreateEmptyMapControl()
		{
			var control = new EmptyMapControl();
			return new MapControlSafeWrapper(control, control);
		}
		/// <summary>
		/// Drops are enabled so OnMapDragDrop can receive items.
		/// </summary>
		private void InitializeMapControl(Control control)
		{
			control.Dock = DockStyle.Fill;
			control.TabIndex = 1;
			control.AllowDrop = true;

			SubscribeMapControlEvents(control);
		}

		#region IGeoCoder Members
		/// <summary>
		/// The map is loaded before the splitter and view are restored, and toolbar state before
		/// UpdateControls reads it.
		/// </summary>
		public void Init(MapConfig mapInfo)
		{
			this.mapInfo = mapInfo;

			RestoreToolBar();
			RestoreMapItems();
			LoadMap(mapInfo.MapPath);
            splitContainerControl.SplitterPosition = mapInfo.SplitterPosition;
			UpdateControls();

			RestoreScaleAndCenter();
			UpdateFilterText();
		}

		/// <summary>
		/// Only ids of UnitMapItem entries are saved; other item kinds are not persisted.
		/// </summary>
		public void Flush()
		{
			mapInfo.MapPath = mapControl.MapFileName;
			mapInfo.Scale = mapControl.RawScaleFactor;

            RalleLor.GuardTracker.Common.Maps.GeoPoint centarOfView = mapControl.GetCenterOfView();
			mapInfo.CenterLatitude = centarOfView.Latitude;
			mapInfo.CenterLongitude = centarOfView.Longitude;
			
            mapInfo.SplitterPosition = splitContainerControl.SplitterPosition;
			mapInfo.PointListEnabled = biPointList.Checked;
			mapInfo.ShowTracksEnabled = biShowTracks.Checked;
			mapInfo.FastDrawingEnabled = biFastDrawing.Checked;
			mapInfo.LockOnEnabled = biLockOn.Checked;
			mapInfo.UnitIdList = MapItemList.Where(item => item is UnitMapItem).Select(item => ((UnitMapItem)item).Unit.Id).ToArray();
		}
			
		private void RestoreScaleAndCenter()
		{
			// A scale of 0 (a fresh MapConfig) means no saved view yet, so the map keeps its own.
			if(mapInfo.Scale != 0)
				mapControl.RawScaleFactor = mapInfo.Scale;
			SetGeoCenter(mapInfo.CenterLatitude, mapInfo.CenterLongitude);
		}

		/// <summary>
		/// Wrapped in BeginUpdate/EndUpdate; ids whose unit is no longer found are skipped.
		/// </summary>
		private void RestoreMapItems()
		{
			MapItemList.BeginUpdate();
			try
			{
				MapItemList.Clear();

				if(MiscUtils.IsArrayNullOrEmpty(mapInfo.UnitIdList))
					return;

				foreach(var unitId in mapInfo.UnitIdList)
				{
					IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
					if(unit == null)
					{
						continue;
					}

					MapItemList.Add(unit.GetMapItem());
				}
			}
			finally
			{
				MapItemList.EndUpdate();
			}
		}
		/// <summary>
		/// Handlers are detached so setting Checked from config runs no side effects; the measurer
		/// is not part of the saved state.
		/// </summary>
		private void RestoreToolBar()
		{
			UnsubscribeToolbarEvents();
			try
			{
				biPointList.Checked = mapInfo.PointListEnabled;
				biShowTracks.Checked = mapInfo.ShowTracksEnabled;
				biFastDrawing.Checked = mapInfo.FastDrawingEnabled;
				biLockOn.Checked = mapInfo.LockOnEnabled;
			}
			finally
			{
				SubscribeToolbarEvents();
			}
		}
		#endregion
		
		#region IToolTipControlClient Members
		/// <summary>
		/// Returns null; tooltips come from DefaultController_GetActiveObjectInfo instead.
		/// </summary>
		ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point)
		{
			return null;
		}
		bool IToolTipControlClient.ShowToolTips { get { return true; } }
		#endregion
	}
}
