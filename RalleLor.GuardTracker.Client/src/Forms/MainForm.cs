/*
 * Hosts the explorer, map list, communications and log controls in dock panels, and shows the
 * state of server-side worker services in the status bar. The constructor applies the saved look
 * and feel, sets toolbar images and subscribes to server callback events. OnLoad then restores the
 * layout, applies license info, registers the explorer and map list with SelectedItemSynchronizer,
 * enables callbacks, starts worker services and calls Init. Callback events and a one-minute timer
 * refresh the status items through SetStatusBarPanelText, which hides an item when its text is
 * null or empty. The View toggle buttons and dock panel visibility are kept in step by two handler
 * pairs; each pair unsubscribes the other while it makes changes. OnClosing reverses the
 * registrations and saves the layout, but only if the close is not cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Communications;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.DataEditor.ObjectFactory;
using RalleLor.GuardTracker.Client.Licensing;
using RalleLor.GuardTracker.Client.Logging;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Maps.LoadTrack;
using RalleLor.GuardTracker.Client.ObjectExplorer;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Reports;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Settings;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.UI.DataEditor;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using NLog;

namespace RalleLor.GuardTracker.Client.Forms
{
	internal partial class MainForm : XtraForm, ILayoutManager
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Windows multimedia notify message. WndProc passes its LParam to SoundUtils.Handler, and
		/// the constructor gives SoundUtils this window's handle.
		/// </summary>
		private const int MM_MCINOTIFY = 0x3B9;

		/// <summary>
		/// UpdateLicenseExpirationText shows the expiration warning once the expiration date is
		/// closer than this span.
		/// </summary>
		private readonly TimeSpan licenseExpirationReminderSpan = TimeSpan.FromDays(15);

		/// <summary>
		/// Turns MainToolBarImages values into indices within imageList for the toolbar buttons.
		/// </summary>
		private readonly ImageRepository imageRepository;

		/// <summary>
		/// ResetLayout copies this value into Config.Layout.MainFormBarManager, and OnResetLayout
		/// then calls RestoreLayout to apply it.
		/// </summary>
		private string defaultBarManagerLayout;

		/// <summary>
		/// The one open reports window, or null when none is open. ShowReports reuses it, and
		/// OnReportsFormClosed disposes and clears it.
		/// </summary>
		ReportsForm reportsForm;

		public MainForm()
		{
			InitializeComponent();

			// Reading Handle creates the window handle now if it does not exist yet, so SoundUtils
			// has a window handle before the form is shown.
			SoundUtils.Handle = Handle;

			Icon = Icons.Modem;

			imageRepository = new ImageRepository(imageList);
			GTClient.Instance.Config.MainForm.FormLayout.Hook(this);

			// Look and feel.
			RestoreLookAndFeel();
			// Must run after RestoreLookAndFeel, because it checks the menu item that matches the
			// current style or skin.
			InitializeLookAndFeelSubMenu();

			UiHelper.DefaultInitBar(barToolBar);
			UiHelper.DefaultInitBar(barMainMenu);
			UiHelper.DefaultInitBarManager(barManager);

			InitToolBar();

			// base.OnClosing raises Closing, so this confirmation runs before the cleanup in
			// OnClosing and can cancel it.
			Closing += ConfirmClosing;

			// Server state info.
			ToolTipController.DefaultController.AutoPopDelay = 10000;
			// AutoPopDelay of 10000 keeps tooltips up for 10 seconds. The handler fills tooltips
			// for the TCP, HTTP and UDP status items.
			ToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;

			biResetLayout.ItemClick += OnResetLayout;

			MsgHelper.LookAndFeel = (UserLookAndFeel)LookAndFeel;

			GTClient.Instance.DatabasePurgerCallback.DatabasePurgerStateChanged += OnDatabasePurgerStateChanged;
			GTClient.Instance.DatabaseBackuperCallback.DatabaseBackupProgressChanged += OnDatabaseBackupProgressChanged;
			GTClient.Instance.TcpServerCallback.TcpServerStateChanged += OnTcpServerStateChanged;
			GTClient.Instance.HttpServerCallback.HttpServerStateChanged += OnHttpServerStateChanged;
			GTClient.Instance.UdpNotifierCallback.UdpNotifierStateChanged += OnUdpNotifierStateChanged;
		}

		internal LogControl Log
		{
			get { return log; }
		}

		internal Explorer Explorer
		{
			get { return explorer; }
		}

		internal MapList Maps
		{
			get { return maps; }
		}

		public void ShowPopupMenu(DXPopupMenu menu, Point point, Control owner)
		{
			MenuManagerHelper.ShowMenu(menu, (UserLookAndFeel)LookAndFeel, barManager, owner, point);
		}

		/// <summary>
		/// Admin rights pick one visibility for every admin-only item. An admin gets Always, and
		/// any other user gets Never for the Tools and Help menus, registration, settings, data
		/// editor, folder, purge and backup items. The logged-on user's login is then written into
		/// the status bar.
		/// </summary>
		public void UpdateLoggedOnUserDependencies()
		{
			var administratorVisibility = GTClient.Instance.LoggedOnUser.AdminRights ? BarItemVisibility.Always : BarItemVisibility.Never;
			bsiTools.Visibility = administratorVisibility;
			biRegistration.Visibility = administratorVisibility;
			bsiHelp.Visibility = administratorVisibility;

			biSettings.Visibility = administratorVisibility;
			biDataEditor.Visibility = administratorVisibility;
			biOpenDbFolder.Visibility = administratorVisibility;
			biOpenUserFolder.Visibility = administratorVisibility;
			biOpenBinFolder.Visibility = administratorVisibility;
			biPurgeDB.Visibility = administratorVisibility;
			biBackupDB.Visibility = administratorVisibility;

			barStaticItemLoggedOnUser.Caption = string.Format(GTLocalizer.GetString(GTStringId.Caption_LoginStatusBarFormat),
				GTClient.Instance.LoggedOnUser.Login);
		}

		/// <summary>
		/// The synchronizer stays locked while the status items and the three child controls
		/// initialize. The finally block unlocks it and pushes the selection to the maps even if
		/// one of the Init calls throws, then refreshes the log content.
		/// </summary>
		public void Init()
		{
			SelectedItemSynchronizer.Instance.Lock();
			try
			{
				UpdateTcpServerStateInfo();
				UpdateHttpServerStateInfo();
				UpdateUdpNotifierStateInfo();
				UpdateDatabasePurgerStateInfo();
				UpdateDatabaseBackupProgress();

				explorer.Init();
				maps.Init();
				pool.Init();
			}
			finally
			{
				SelectedItemSynchronizer.Instance.Unlock();
				SelectedItemSynchronizer.Instance.UpdateMapsSelectedItems();
				log.UpdateContent();
			}
		}

		/// <summary>
		/// The maps are flushed and the log's map form is closed before SaveLayout stores the
		/// layout.
		/// </summary>
		public void FlushAndSaveLayout()
		{
			maps.Flush();
			log.CloseMapForm();
			SaveLayout();
		}

		public void SetLogStateInfo(string text)
		{
			SetStatusBarPanelText(barStaticItemLog, text);
		}

		public void SetDockPanelLogHeader(string text)
		{
			dockPanelLog.Text = text;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Maps are docked into the tabbed view before the default layout is saved, so a later
			// reset brings back that tabbed docking. RestoreLayout then applies the user's saved
			// layout on top.
			SetMapsDefaultDocking();
			SaveDefaultLayout();
			RestoreLayout();

			var licenseInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetCurrentLicenseInfo());
			UpdateFormCaption(licenseInfo);
			UpdateLicenseRestrictions(licenseInfo);
			UpdateLicenseExpirationText(licenseInfo);

			UpdateLoggedOnUserDependencies();

			// Both subscriptions must be in place before the sync call below, because that method
			// unsubscribes and resubscribes the toggle handlers.
			SubscribeDockPanelBarItemsEvents();
			SubscibeDockPanelEvents();
			UpdateDockPanelBarItemsCheckedState();

			SelectedItemSynchronizer.Instance.RegisterExplorer(Explorer);
			SelectedItemSynchronizer.Instance.RegisterMapList(Maps);
			// SyncUtils gets the UI thread's scheduler before server callbacks are enabled.
			SyncUtils.Enable(TaskScheduler.FromCurrentSynchronizationContext());
			GTClient.Instance.ConnectionManager.EnableCallbacks();

			GTClient.Instance.ConnectionManager.InvokeCall((server) => server.WorkerServiceManagerService.StartAllWorkerServices());

			Init();

			// The license poll starts only after the whole startup sequence has run.
			pollTimer.Enabled = true;

			LicenseHelper.ShowDemoMessage();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base call raises Closing, so ConfirmClosing may set Cancel. In that case nothing
			// below runs and the form stays fully wired.
			base.OnClosing(e);
			if (!e.Cancel)
			{
				// Sync and callbacks are turned off before layout is saved, so no server event
				// updates the UI while it is torn down.
				SyncUtils.Disable();
				GTClient.Instance.ConnectionManager.DisableCallbacks();
				FlushAndSaveLayout();

				SelectedItemSynchronizer.Instance.RegisterExplorer(null);
				SelectedItemSynchronizer.Instance.RegisterMapList(null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case MM_MCINOTIFY:
					SoundUtils.Handler((int)m.LParam);
					break;
			}

			// The base handler still runs for every message, including MM_MCINOTIFY.
			base.WndProc(ref m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Ctrl+D toggles the communications control's debug mode. KeyPreview lets this fire
			// whichever child control has focus.
			if (e.Control && (e.KeyCode == Keys.D))
				pool.DebugModeEnabled = !pool.DebugModeEnabled;
		}

		/// <summary>
		/// A null or empty text clears the caption and hides the item; any other text sets the
		/// caption and shows the item.
		/// </summary>
		static void SetStatusBarPanelText(BarStaticItem item, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				item.Caption = string.Empty;
				item.Visibility = BarItemVisibility.Never;
			}
			else
			{
				item.Caption = text;
				item.Visibility = BarItemVisibility.Always;
			}
		}

		private void InitToolBar()
		{
			biToggleExplorer.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Explorer);
			biToggleMaps.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Maps);
			biToggleCommunications.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Communications);
			biToggleLog.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Log);
			biDataEditor.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.DataEditor);
			biSettings.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Settings);
			biReports.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.Reports);
			biOpenMap.ImageIndex = imageRepository.GetImageIndex(MainToolBarImages.OpenMap);

			// Fills the Open Map drop-down with one item per map shortcut, each handled by
			// OnOpenMapShortcutItemClick.
			MapHelper.FillOpenMapItems(popupMenu, OnOpenMapShortcutItemClick);
		}

		private void ConfirmClosing(object sender, CancelEventArgs e)
		{
			// If an earlier handler already cancelled the close, the user is not asked. Otherwise
			// a No answer cancels the close.
			if (!e.Cancel)
				e.Cancel = !MsgHelper.YesNo(GTLocalizer.GetString(GTStringId.Msg_QuitProgramQuestion));
		}

		private void OnResetLayout(object sender, ItemClickEventArgs e)
		{
			// ResetLayout puts the default bar layout into the config, and RestoreLayout then
			// applies it.
			ResetLayout();
			RestoreLayout();
		}

		private void biRegistration_ItemClick(object sender, ItemClickEventArgs e)
		{
			LicenseHelper.ShowLicenseForm(isTrialMode: false);
		}

		private void biAbout_ItemClick(object sender, ItemClickEventArgs e)
		{
			AboutForm.ShowForm();
		}

		private void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
		{
			// Runs for every tooltip of the default controller. Objects other than status-bar
			// static items return here untouched.
			var barStaticItemLink = e.SelectedObject as BarStaticItemLink;
			if (barStaticItemLink == null)
				return;

			var toolTip = string.Empty;
			if (barStaticItemLink.Item == barStaticItemTcpServer)
				toolTip = GetTcpServerStateToolTip();
			else if (barStaticItemLink.Item == barStaticItemHttpServer)
				toolTip = GetHttpServerStateToolTip();
			else if (barStaticItemLink.Item == barStaticItemUdpNotifier)
				toolTip = GetUdpNotifierStateToolTip();

			// Static items other than the three server items get empty text, so their tooltips are
			// suppressed. A server item with no state also gets empty text and no tooltip.
			if (string.IsNullOrEmpty(toolTip))
			{
				e.Show = false;
			}
			else
			{
				e.SuperTip.Items.Clear();
				e.SuperTip.Items.Add(toolTip);
			}
		}

		private void biPurgeDB_ItemClick(object sender, ItemClickEventArgs e)
		{
			GTClient.Instance.ConnectionManager.InvokeCall(server => server.DatabasePurgerService.StartDatabasePurgeByUser());
		}

		private void biBackupDB_ItemClick(object sender, ItemClickEventArgs e)
		{
			GTClient.Instance.ConnectionManager.InvokeCall(server => server.DatabaseBackuperService.StartDatabaseBackupByUser());
		}

		private void biLogin_ItemClick(object sender, ItemClickEventArgs e)
		{
			GTClient.Instance.LoginManager.Login(isAutoLogin: false);
		}

		private void biExit_ItemClick(object sender, ItemClickEventArgs e)
		{
			Close();
		}

		private void OpenFolder(string path, bool select)
		{
			try
			{
				// "/select,path" opens the parent folder with the item highlighted; without it the
				// path itself is opened.
				if (select)
					System.Diagnostics.Process.Start("explorer.exe", string.Format("/select,{0}", path));
				else
					System.Diagnostics.Process.Start("explorer.exe", path);
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				// Only a Win32Exception from starting explorer.exe is shown as an error message;
				// other exceptions pass to the caller.
				MsgHelper.Error(ex.Message);
			}
		}

		private void OnDatabasePurgerStateChanged(object sender, EventArgs e)
		{
			UpdateDatabasePurgerStateInfo();
		}

		private void UpdateDatabasePurgerStateInfo()
		{
			int purgedCount = GTClient.Instance.DatabasePurgerCallback.PurgedCount;
			// A negative PurgedCount hides the item. Otherwise the count is formatted with group
			// separators, for example 12345 as 12,345 in an English culture.
			string text = purgedCount < 0 ? string.Empty :
				string.Format(GTLocalizer.GetString(GTStringId.Caption_CleanupStatusBarFormat), StringUtils.FormatIntWithGroups(purgedCount));
			SetStatusBarPanelText(barStaticItemDatabasePurger, text);
		}

		private void OnDatabaseBackupProgressChanged(object sender, EventArgs e)
		{
			UpdateDatabaseBackupProgress();
		}

		private void UpdateDatabaseBackupProgress()
		{
			double? progress = GTClient.Instance.DatabaseBackuperCallback.DatabaseBackupProgress;
			// A null progress hides the item. Otherwise "P0" formats the value as a whole percent
			// in the current culture, so 0.42 becomes 42 percent.
			string text = !progress.HasValue ? string.Empty :
				string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_DatabaseBackupProgress), progress.Value.ToString("P0"));
			SetStatusBarPanelText(barStaticItemDatabaseBackupProgress, text);
		}

		private void OnTcpServerStateChanged(object sender, EventArgs e)
		{
			UpdateTcpServerStateInfo();
		}

		private void UpdateTcpServerStateInfo()
		{
			var stateInfo = GTClient.Instance.TcpServerCallback.TcpServerStateInfo;
			int connectedCount = GTClient.Instance.TcpServerCallback.ConnectedUnitsCount;
			string text;
			// With no state info the item is not hidden: it shows the missing-server text in the
			// default color.
			if (stateInfo == null)
				text = string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_TcpServer), GTLocalizer.GetString(GTStringId.MainForm_TcpServerState_Missing));
			else
			{
				// A Stopping server whose StartFault is set shows the start-fault phrase instead
				// of the state name.
				string textServerState =
					(stateInfo.State == TcpServerState.Stopping) && stateInfo.StartFault ?
					GTLocalizer.GetString(GTStringId.Phr_StartFault) :
					stateInfo.State.ConvertToString();
				string textServerStateExt = string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_TcpServer), textServerState);
				// The connected-unit count is added only while the server is Starting or
				// Listening. For example, Listening with 3 units gives the state text, then " / ",
				// then the count text.
				string textConnectedCountExt =
					((stateInfo.State == TcpServerState.Starting) || (stateInfo.State == TcpServerState.Listening)) ?
					string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_TcpServerUnitsCount), connectedCount) : string.Empty;
				text = StringUtils.ConcatStrings(" / ", textServerStateExt, textConnectedCountExt);
			}
			SetStatusBarPanelText(barStaticItemTcpServer, text);
			// The color is set on every update, including the no-state case, where it is
			// Color.Empty.
			barStaticItemTcpServer.Appearance.ForeColor = GetTcpServerTextColor(stateInfo);
		}

		private static Color GetTcpServerTextColor(TcpServerStateInfo stateInfo)
		{
			// Null state gives Color.Empty. Stopping is red after a start fault and yellow
			// otherwise; Starting is green, Listening yellow, Stopped the default color. Any other
			// enum value throws.
			return stateInfo == null ? Color.Empty : (stateInfo.State switch
			{
				TcpServerState.Stopping => stateInfo.StartFault ? Color.Red : Color.Yellow,
				TcpServerState.Starting => Color.Green,
				TcpServerState.Listening => Color.Yellow,
				TcpServerState.Stopped => Color.Empty,
				_ => throw GuardEx.GetDefaultSwitchEnum(stateInfo.State),
			});
		}

		private static string GetTcpServerStateToolTip()
		{
			var stateInfo = GTClient.Instance.TcpServerCallback.TcpServerStateInfo;
			if (stateInfo == null)
				return string.Empty;

			// The tooltip shows the server's IP and port. Null state returns empty text, which
			// suppresses the tooltip.
			return StatusBarTextHelper.GetIPPortText(stateInfo.EndPointInfo);
		}

		private void OnHttpServerStateChanged(object sender, EventArgs e)
		{
			UpdateHttpServerStateInfo();
		}

		private void UpdateHttpServerStateInfo()
		{
			var stateInfo = GTClient.Instance.HttpServerCallback.HttpServerStateInfo;
			// The item is hidden when there is no state, or when the service is Stopped because it
			// is Disabled. The foreground color is left unchanged in that case.
			if ((stateInfo == null) ||
				((stateInfo.State == WorkerServiceState.Stopped) && (stateInfo.StopReason == WorkerServiceStopReason.Disabled)))
			{
				SetStatusBarPanelText(barStaticItemHttpServer, null);
			}
			else
			{
				// Starting with StartListenerFault set shows the start-fault phrase; any other
				// case shows the state name.
				string textState = (stateInfo.State == WorkerServiceState.Starting) && stateInfo.StartListenerFault ?
					GTLocalizer.GetString(GTStringId.Phr_StartFault) :
					stateInfo.State.ConvertToString();
				string text = string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_HttpServer), textState);
				SetStatusBarPanelText(barStaticItemHttpServer, text);
				barStaticItemHttpServer.Appearance.ForeColor = GetHttpServerTextColor(stateInfo);
			}
		}

		private static Color GetHttpServerTextColor(HttpServerStateInfo stateInfo)
		{
			// Starting is red after a listener fault and green otherwise. Stopped is red only when
			// StopReason is StartFailed. Stopping and Running are yellow.
			return stateInfo == null ? Color.Empty : (stateInfo.State switch
			{
				WorkerServiceState.Stopping => Color.Yellow,
				WorkerServiceState.Starting => stateInfo.StartListenerFault ? Color.Red : Color.Green,
				WorkerServiceState.Running => Color.Yellow,
				WorkerServiceState.Stopped => (stateInfo.StopReason == WorkerServiceStopReason.StartFailed) ? Color.Red : Color.Empty,
				_ => throw GuardEx.GetDefaultSwitchEnum(stateInfo.State),
			});
		}

		private static string GetHttpServerStateToolTip()
		{
			var stateInfo = GTClient.Instance.HttpServerCallback.HttpServerStateInfo;
			if (stateInfo == null)
				return string.Empty;

			// The stop reason appears only in the Stopped state, on a line above the port text.
			var textFaultKind =
				(stateInfo.State == WorkerServiceState.Stopped) ? stateInfo.StopReason.ConvertToString() :
				string.Empty;
			var textPort = StatusBarTextHelper.GetPortText(stateInfo.Port);
			return StringUtils.ConcatStrings("\r\n", textFaultKind, textPort);
		}

		private void OnUdpNotifierStateChanged(object sender, EventArgs e)
		{
			UpdateUdpNotifierStateInfo();
		}

		private void UpdateUdpNotifierStateInfo()
		{
			// Hidden under the same rules as the HTTP item. Unlike the HTTP and TCP items, there
			// is no start-fault phrase, so the text is always the state name.
			var stateInfo = GTClient.Instance.UdpNotifierCallback.UdpNotifierStateInfo;
			if ((stateInfo == null) ||
				((stateInfo.State == WorkerServiceState.Stopped) && (stateInfo.StopReason == WorkerServiceStopReason.Disabled)))
			{
				SetStatusBarPanelText(barStaticItemUdpNotifier, null);
			}
			else
			{
				var textState = stateInfo.State.ConvertToString();
				string text = string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_UdpNotifier), textState);
				SetStatusBarPanelText(barStaticItemUdpNotifier, text);
				barStaticItemUdpNotifier.Appearance.ForeColor = GetUdpNotifierTextColor(stateInfo);
			}
		}

		private static Color GetUdpNotifierTextColor(UdpNotifierStateInfo stateInfo)
		{
			// Same colors as the HTTP server, except that Starting is always green.
			return stateInfo == null ? Color.Empty : (stateInfo.State switch
			{
				WorkerServiceState.Stopping => Color.Yellow,
				WorkerServiceState.Starting => Color.Green,
				WorkerServiceState.Running => Color.Yellow,
				WorkerServiceState.Stopped => (stateInfo.StopReason == WorkerServiceStopReason.StartFailed) ? Color.Red : Color.Empty,
				_ => throw GuardEx.GetDefaultSwitchEnum(stateInfo.State),
			});
		}

		private static string GetUdpNotifierStateToolTip()
		{
			var stateInfo = GTClient.Instance.UdpNotifierCallback.UdpNotifierStateInfo;
			if (stateInfo == null)
				return string.Empty;

			// Stopped adds the stop reason on a line above the IP and port text.
			var textFaultKind =
				(stateInfo.State == WorkerServiceState.Stopped) ? stateInfo.StopReason.ConvertToString() :
				string.Empty;
			string textIPPort = StatusBarTextHelper.GetIPPortText(stateInfo.EndPointInfo);
			return StringUtils.ConcatStrings("\r\n", textFaultKind, textIPPort);
		}

		private void SetMapsDefaultDocking()
		{
			tabbedView.Controller.Dock(dockPanelMaps);
		}

		private void UpdateDockPanelBarItemsCheckedState()
		{
			// Setting Checked raises CheckedChanged, which would change panel visibility and raise
			// VisibilityChanged again. Unsubscribing breaks that loop.
			UnsubscribeDockPanelBarItemsEvents();
			try
			{
				// Any state other than Hidden, including auto-hide, counts as checked.
				biToggleExplorer.Checked = (dockPanelExplorer.Visibility != DockVisibility.Hidden);
				biToggleMaps.Checked = (dockPanelMaps.Visibility != DockVisibility.Hidden);
				biToggleCommunications.Checked = (dockPanelCommunications.Visibility != DockVisibility.Hidden);
				biToggleLog.Checked = (dockPanelLog.Visibility != DockVisibility.Hidden);
			}
			finally
			{
				SubscribeDockPanelBarItemsEvents();
			}
		}

		private void SubscribeDockPanelBarItemsEvents()
		{
			biToggleExplorer.CheckedChanged += OnBiToggleCheckedChanged;
			biToggleMaps.CheckedChanged += OnBiToggleCheckedChanged;
			biToggleCommunications.CheckedChanged += OnBiToggleCheckedChanged;
			biToggleLog.CheckedChanged += OnBiToggleCheckedChanged;
		}

		private void UnsubscribeDockPanelBarItemsEvents()
		{
			biToggleExplorer.CheckedChanged -= OnBiToggleCheckedChanged;
			biToggleMaps.CheckedChanged -= OnBiToggleCheckedChanged;
			biToggleCommunications.CheckedChanged -= OnBiToggleCheckedChanged;
			biToggleLog.CheckedChanged -= OnBiToggleCheckedChanged;
		}

		private void OnBiToggleCheckedChanged(object sender, ItemClickEventArgs e)
		{
			UpdateDockPanelsVisibility();
		}

		private void UpdateDockPanelsVisibility()
		{
			// Detaching the visibility handlers keeps the panel changes below from calling back
			// into UpdateDockPanelBarItemsCheckedState.
			UnsubscibeDockPanelEvents();
			try
			{
				UpdateDockPanelVisibility(dockPanelExplorer, biToggleExplorer.Checked);
				UpdateDockPanelVisibility(dockPanelMaps, biToggleMaps.Checked);
				UpdateDockPanelVisibility(dockPanelCommunications, biToggleCommunications.Checked);
				UpdateDockPanelVisibility(dockPanelLog, biToggleLog.Checked);
			}
			finally
			{
				SubscibeDockPanelEvents();
			}
		}

		private static void UpdateDockPanelVisibility(DockPanel panel, bool visible)
		{
			// Showing a panel changes it only if it is Hidden, so an auto-hidden panel stays
			// auto-hidden. Unchecking always hides the panel.
			if (visible)
			{
				if (panel.Visibility == DockVisibility.Hidden)
					panel.Visibility = DockVisibility.Visible;
			}
			else
				panel.Visibility = DockVisibility.Hidden;
		}

		private void SubscibeDockPanelEvents()
		{
			dockPanelExplorer.VisibilityChanged += OnDockPanelVisibilityChanged;
			dockPanelMaps.VisibilityChanged += OnDockPanelVisibilityChanged;
			dockPanelCommunications.VisibilityChanged += OnDockPanelVisibilityChanged;
			dockPanelLog.VisibilityChanged += OnDockPanelVisibilityChanged;
		}

		private void UnsubscibeDockPanelEvents()
		{
			dockPanelExplorer.VisibilityChanged -= OnDockPanelVisibilityChanged;
			dockPanelMaps.VisibilityChanged -= OnDockPanelVisibilityChanged;
			dockPanelCommunications.VisibilityChanged -= OnDockPanelVisibilityChanged;
			dockPanelLog.VisibilityChanged -= OnDockPanelVisibilityChanged;
		}

		private void OnDockPanelVisibilityChanged(object sender, VisibilityChangedEventArgs e)
		{
			UpdateDockPanelBarItemsCheckedState();
		}

		private void dockManager_Docking(object sender, DockingEventArgs e)
		{
			// Cancels fill-docking onto an existing panel, so dock panels can't be merged into one
			// tabbed panel.
			if ((e.TargetPanel != null) && (e.Dock == DockingStyle.Fill))
				e.Cancel = true;
		}

		private void biOpenMap_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The maps panel is shown first, in case it was hidden, so the opened map is visible.
			dockPanelMaps.Show();
			maps.OpenMap();
		}

		private void OnOpenMapShortcutItemClick(object sender, ItemClickEventArgs e)
		{
			dockPanelMaps.Show();
			// The clicked shortcut item's Tag holds the map to open as a string.
			maps.OpenMap(e.Item.Tag as string);
		}

		private void biLoadTrack_ItemClick(object sender, ItemClickEventArgs e)
		{
			TrackLoader.LoadTrcFile(null);
		}

		private void biReports_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowReports();
		}

		private void ShowReports()
		{
			// Only one reports window exists at a time; a second request just activates the
			// existing one.
			if (reportsForm != null)
			{
				reportsForm.Activate();
				return;
			}

			reportsForm = new ReportsForm();
			// Owner keeps the reports window above this form.
			reportsForm.Owner = this;
			reportsForm.FormClosed += OnReportsFormClosed;
			reportsForm.Show();
		}

		private void OnReportsFormClosed(Object sender, FormClosedEventArgs e)
		{
			ReportsForm form = sender as ReportsForm;
			if (form is not null)
			{
				// The handler is detached and the form disposed, and the field is cleared so the
				// next ShowReports creates a new window.
				form.FormClosed -= OnReportsFormClosed;
				form.Dispose();
				reportsForm = null;
			}
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			// Each minute the license info is fetched again, and the caption and expiration text
			// are redrawn.
			var licenseInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetCurrentLicenseInfo());
			UpdateFormCaption(licenseInfo);
			UpdateLicenseExpirationText(licenseInfo);
		}

		public void UpdateLicenseRestrictions(Common.Licensing.CurrentLicenseInfo licenseInfo)
		{
			// Loading tracks is offered only when the license enables vehicles.
			biLoadTrack.Visibility = licenseInfo.IsVehiclesEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		public void UpdateFormCaption(Common.Licensing.CurrentLicenseInfo licenseInfo)
		{
			var textDemoExt = string.Empty;
			if (licenseInfo.IsDemoModeEnabled)
			{
				var textDemoReason = LicenseHelper.GetDemoReasonText(licenseInfo);
				// A non-empty demo reason is wrapped in parentheses after the demo-mode caption. A
				// non-demo license leaves textDemoExt empty.
				if (!string.IsNullOrEmpty(textDemoReason))
					textDemoReason = string.Format("({0})", textDemoReason);
				var textLicensingDemo = GTLocalizer.GetString(GTStringId.Caption_DemoMode);
				textDemoExt = StringUtils.ConcatStrings(" ", textLicensingDemo, textDemoReason);
			}
			Text = StringUtils.ConcatStrings(" - ", AppHelper.AppInfo, textDemoExt);
		}

		public void UpdateLicenseExpirationText(Common.Licensing.CurrentLicenseInfo licenseInfo)
		{
			// With a 15-day span, an expiration 10.6 days away passes the test and the cast shows
			// 10. An expired license gives a negative span, which Math.Max clamps to 0.
			if (DateTime.Now + licenseExpirationReminderSpan > licenseInfo.ExpirationDate)
			{
				var timeSpanLeft = licenseInfo.ExpirationDate - DateTime.Now;
				barStaticItemLicense.Caption = string.Format(GTLocalizer.GetString(GTStringId.Caption_LicenseExpirationStatusBarFormat), (int)Math.Max(0, timeSpanLeft.TotalDays));
				barStaticItemLicense.Appearance.ForeColor = Color.OrangeRed;
				barStaticItemLicense.Visibility = BarItemVisibility.Always;
			}
			else
				barStaticItemLicense.Visibility = BarItemVisibility.Never;
		}

		private void InitializeLookAndFeelSubMenu()
		{
			// Styles LookAndFeel
			LookAndFeelStyle[] styles = new LookAndFeelStyle[] { LookAndFeelStyle.Flat, LookAndFeelStyle.UltraFlat, LookAndFeelStyle.Office2003, LookAndFeelStyle.Style3D };
			// Each of the four plain styles becomes a check item. Its Tag holds the style, which
			// OnChangeStyle reads back.
			foreach (LookAndFeelStyle style in styles)
			{
				BarButtonItem item = new BarButtonItem(barManager, style.ToString());
				item.Name = "barItemStyle" + style.ToString();
				item.ButtonStyle = BarButtonStyle.Check;
				// Style and skin items share GroupIndex 2, so checking any one of them unchecks
				// all the others in both menus.
				item.GroupIndex = 2;
				// Ids come from GetNewItemId so they don't collide with the ids set in the
				// designer code.
				item.Id = barManager.GetNewItemId();
				item.ItemClick += new ItemClickEventHandler(OnChangeStyle);
				item.Tag = style;
				if (style == defaultLookAndFeel.LookAndFeel.Style)
					item.Down = true;
				bsiLookAndFeel.ItemLinks.Add(item);
			}

			// SkinStyle 
			BarSubItem skinStyleMenu = new BarSubItem(barManager, LookAndFeelStyle.Skin.ToString());
			skinStyleMenu.Name = "barItemStyle" + LookAndFeelStyle.Skin.ToString();
			skinStyleMenu.Id = barManager.GetNewItemId();
			bsiLookAndFeel.ItemLinks.Add(skinStyleMenu);

			//list of skins
			var lstSkins = new List<SkinContainer>();
			foreach (SkinContainer cnt in SkinManager.Default.Skins)
				lstSkins.Add(cnt);
			// Skins are sorted by name with an ordinal-aware string compare before menu items are
			// built.
			lstSkins.Sort((x, y) => x.SkinName.CompareTo(y.SkinName));

			foreach (SkinContainer cnt in lstSkins)
			{
				BarButtonItem item = new BarButtonItem(barManager, cnt.SkinName);
				item.Name = "barItemSkin" + cnt.SkinName;
				item.ButtonStyle = BarButtonStyle.Check;
				item.GroupIndex = 2;
				item.Id = barManager.GetNewItemId();
				item.ItemClick += new ItemClickEventHandler(OnChangeSkin);
				// A skin item starts checked only when the current style is Skin and the skin name
				// matches.
				if (defaultLookAndFeel.LookAndFeel.Style == LookAndFeelStyle.Skin &&
					defaultLookAndFeel.LookAndFeel.SkinName == cnt.SkinName)
					item.Down = true;
				skinStyleMenu.ItemLinks.Add(item);
			}
		}

		private void OnChangeStyle(object sender, ItemClickEventArgs e)
		{
			// Tag is the LookAndFeelStyle stored when the menu was built. The choice is applied
			// and also saved to the config.
			var value = (LookAndFeelStyle)e.Item.Tag;
			defaultLookAndFeel.LookAndFeel.Style = value;
			GTClient.Instance.Config.MainForm.LookAndFeelStyle = value;
		}

		private void OnChangeSkin(object sender, ItemClickEventArgs e)
		{
			// Skin items carry no Tag, so the caption is used as the skin name. The config records
			// both the Skin style and the skin name.
			var name = e.Item.Caption;
			defaultLookAndFeel.LookAndFeel.SetSkinStyle(name);
			GTClient.Instance.Config.MainForm.LookAndFeelStyle = LookAndFeelStyle.Skin;
			GTClient.Instance.Config.MainForm.SkinName = name;
		}

		private void RestoreLookAndFeel()
		{
			var config = GTClient.Instance.Config.MainForm;
			defaultLookAndFeel.LookAndFeel.Style = config.LookAndFeelStyle;
			// SkinName is applied only when the stored style is Skin.
			if (config.LookAndFeelStyle == LookAndFeelStyle.Skin)
				defaultLookAndFeel.LookAndFeel.SetSkinStyle(config.SkinName);
		}

		private void biDataEditor_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowDataEditor(null, false);
		}

		public void ShowDataEditor(DataEditorDebugObjectsInfo debugObjectsInfo, bool newEditor)
		{
			// newEditor picks a fresh DataEditorSessionProvider; otherwise the client's shared
			// provider is used.
			var dataSessionProvider = newEditor ? (IClientDataSessionProvider)new DataEditorSessionProvider() : GTClient.Instance.DataSessionProvider;
			using (var session = dataSessionProvider.CreateClientSession())
			{
				var launchResult = DataEditorLauncher.EditData(session, Explorer.SelectedUnit, GTClient.Instance.Config.DataEditorFormLayout.Hook, debugObjectsInfo);
				// If EditData returns false, nothing is committed and no splash window appears.
				if (!launchResult)
					return;

				var splashForm = new SplashForm();
				EventHandler onShown = null;
				// The first await returns control to ShowDialog's modal loop, so the using block
				// and the session stay alive until the handler closes the splash.
				onShown = async (sender, e) =>
				{
					// Detaching itself makes the handler run only once, on the first Shown.
					splashForm.Shown -= onShown;

					// The delay starts before the commit, so the splash stays up for whichever is
					// longer: the work or 5 seconds.
					var taskMinDelay = Task.Delay(TimeSpan.FromSeconds(5));

					// Callbacks are paused and the server is told a data model update is starting.
					// The finally block restarts the client, re-enables callbacks and ends the
					// update once it has begun, even if the commit fails.
					try
					{
						GTClient.Instance.ConnectionManager.DisableCallbacks();
						var updateBegun = false;
						try
						{
							await GTClient.Instance.ConnectionManager.InvokeCallAsync(server => server.DataEditorService.BeginUpdateDataModelAsync());
							updateBegun = true;
							await session.CommitChangesAsync();
						}
						finally
						{
							GTClient.Instance.HotStart();
							GTClient.Instance.ConnectionManager.EnableCallbacks();
							if (updateBegun)
								GTClient.Instance.ConnectionManager.InvokeCall((server) => server.DataEditorService.EndUpdateDataModel());
						}

						await taskMinDelay;
					}
					finally
					{
						splashForm.Close();
						splashForm.Dispose();
					}
				};
				splashForm.Shown += onShown;
				splashForm.SetDescription(GTLocalizer.GetString(GTStringId.Msg_ChangesSaving));
				// Blocks until the Shown handler closes the splash, after which the session is
				// disposed.
				splashForm.ShowDialog();
			}
		}

		private void biOpenDbFolder_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The folder opens with the database file selected.
			var dbPath = AppHelper.GetDatabaseFullPath(GTClient.Instance.DataSessionProvider.DatabaseName);
			OpenFolder(dbPath, true);
		}

		private void biOpenUserFolder_ItemClick(object sender, ItemClickEventArgs e)
		{
			var userPath = AppHelper.GetUserDataFullPath(string.Empty);
			OpenFolder(userPath, false);
		}

		private void biOpenBinFolder_ItemClick(object sender, ItemClickEventArgs e)
		{
			var binPath = AppHelper.GetBinPath();
			OpenFolder(binPath, false);
		}

		private void ShowSettings()
		{
			using (var form = new FormSettings())
			{
				// Only an OK result refreshes the map and log point lists and restarts the TCP,
				// HTTP and UDP worker services.
				if (form.ShowDialog() == DialogResult.OK)
				{
					maps.RefreshPointLists();
					log.RefreshMapPointList();

					GTClient.Instance.ConnectionManager.InvokeCall(server => server.WorkerServiceManagerService.RestartWorkerServiceAsync(WorkerServiceKind.TcpServer));
					GTClient.Instance.ConnectionManager.InvokeCall(server => server.WorkerServiceManagerService.RestartWorkerServiceAsync(WorkerServiceKind.HttpServer));
					GTClient.Instance.ConnectionManager.InvokeCall(server => server.WorkerServiceManagerService.RestartWorkerServiceAsync(WorkerServiceKind.UdpNotifier));
				}
			}
		}

		private void biSettings_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowSettings();
		}

		public void ResetLayout()
		{
			// Only the config value changes here. The caller must still call RestoreLayout to
			// apply the default bar layout, as OnResetLayout does.
			GTClient.Instance.Config.Layout.MainFormBarManager = defaultBarManagerLayout;
			explorer.ResetLayout();
			log.ResetLayout();
		}
	}
}
