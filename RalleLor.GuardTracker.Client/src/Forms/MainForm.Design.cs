/*
 * Lays out the main window's controls and leaves runtime wiring to MainForm.cs.
 * InitializeComponent builds the explorer, map list, communications and log controls, puts each in
 * its own dock panel, and builds the menu, tool and status bars. It ends by adding the panels and
 * bar dock controls to the form, which is an MDI container with a tabbed document view. Text,
 * sizes and images come from the form's resources through ApplyResources.
 */
namespace RalleLor.GuardTracker.Client.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.Utils.ImageCollection imageList;
        /// <summary>
        /// Ticks every 60000 ms, which is one minute, into OnTimerTick. It starts only when OnLoad
        /// sets Enabled.
        /// </summary>
        private System.Windows.Forms.Timer pollTimer;
        private ObjectExplorer.Explorer explorer;
        /// <summary>
        /// Hosted in the communications dock panel. Ctrl+D in OnKeyDown flips its DebugModeEnabled,
        /// and KeyPreview lets the form see that key when a child control has focus.
        /// </summary>
        private Communications.CommunicationsControl pool;
        private Maps.MapList maps;
        /// <summary>
        /// Its Docking handler, dockManager_Docking, cancels any attempt to fill-dock a panel onto
        /// another panel.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelLog;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanelLogContainer;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelCommunications;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanelPoolContainer;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelExplorer;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanelExplorerContainer;

        private Logging.LogControl log;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        /// <summary>
        /// MaxItemId is 45, above the highest fixed Id of 44. The look-and-feel items added at
        /// runtime take their ids from GetNewItemId, so they don't collide with these.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager;
        private Utils.GuardTrackerBar barToolBar;
        private DevExpress.XtraBars.BarSubItem bsiFile;
        private DevExpress.XtraBars.BarButtonItem biLoadTrack;
        private DevExpress.XtraBars.BarButtonItem biLogin;
        private DevExpress.XtraBars.BarButtonItem biExit;
        private DevExpress.XtraBars.BarSubItem bsiView;
        private DevExpress.XtraBars.BarCheckItem biToggleExplorer;
        private DevExpress.XtraBars.BarCheckItem biToggleMaps;
        private DevExpress.XtraBars.BarCheckItem biToggleCommunications;
        private DevExpress.XtraBars.BarCheckItem biToggleLog;
        private DevExpress.XtraBars.BarSubItem bsiTools;
        private DevExpress.XtraBars.BarButtonItem biDataEditor;
        private DevExpress.XtraBars.BarButtonItem biSettings;
        private DevExpress.XtraBars.BarButtonItem biReports;

        private Utils.GuardTrackerBar barStatusBar;
        private DevExpress.XtraBars.BarSubItem bsiHelp;
        private DevExpress.XtraBars.BarButtonItem biAbout;
        private DevExpress.XtraBars.BarButtonItem biRegistration;
        private DevExpress.XtraBars.BarStaticItem barStaticItemLoggedOnUser;
        private DevExpress.XtraBars.BarStaticItem barStaticItemLog;
        private DevExpress.XtraBars.BarStaticItem statusBarLogRecordsCount;
        private DevExpress.XtraBars.BarStaticItem barStaticItemDatabasePurger;
        private Utils.GuardTrackerBar barMainMenu;
        /// <summary>
        /// Spring auto-size stretches this empty item, which pushes the status items after it to
        /// the right edge.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem statusBarSplitter;
        /// <summary>
        /// Starts with Visibility Never. UpdateLicenseExpirationText shows it only when expiration
        /// is near.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem barStaticItemLicense;
        /// <summary>
        /// Holds no links here. InitializeLookAndFeelSubMenu fills it with style and skin items at
        /// runtime.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem bsiLookAndFeel;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private DevExpress.XtraBars.BarButtonItem biOpenMap;
        /// <summary>
        /// Drop-down of biOpenMap. InitToolBar fills it through MapHelper.FillOpenMapItems.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem biCompactRepairDB;
        private DevExpress.XtraBars.BarButtonItem biPurgeDB;
        private DevExpress.XtraBars.BarButtonItem biResetLayout;
        private DevExpress.XtraBars.BarStaticItem barStaticItemTcpServer;
        /// <summary>
        /// Makes the form an MDI parent with a tabbed view. SetMapsDefaultDocking docks the maps
        /// panel into that view as a tab.
        /// </summary>
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelMaps;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanelMaps_Container;
        private DevExpress.XtraBars.BarButtonItem biOpenDbFolder;
        private DevExpress.XtraBars.BarButtonItem biBackupDB;
        private DevExpress.XtraBars.BarStaticItem barStaticItemDatabaseBackupProgress;
        private DevExpress.XtraBars.BarStaticItem barStaticItemHttpServer;
        private DevExpress.XtraBars.BarButtonItem biOpenUserFolder;
        private DevExpress.XtraBars.BarButtonItem biOpenBinFolder;
        private DevExpress.XtraBars.BarStaticItem barStaticItemUdpNotifier;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new DevExpress.Utils.ImageCollection(this.components);
            this.pool = new RalleLor.GuardTracker.Client.Communications.CommunicationsControl();
            this.explorer = new RalleLor.GuardTracker.Client.ObjectExplorer.Explorer();
            this.maps = new RalleLor.GuardTracker.Client.Maps.MapList();
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.log = new RalleLor.GuardTracker.Client.Logging.LogControl();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barToolBar = new RalleLor.GuardTracker.Client.Utils.GuardTrackerBar();
            this.biToggleExplorer = new DevExpress.XtraBars.BarCheckItem();
            this.biToggleMaps = new DevExpress.XtraBars.BarCheckItem();
            this.biToggleCommunications = new DevExpress.XtraBars.BarCheckItem();
            this.biToggleLog = new DevExpress.XtraBars.BarCheckItem();
            this.biDataEditor = new DevExpress.XtraBars.BarButtonItem();
            this.biSettings = new DevExpress.XtraBars.BarButtonItem();
            this.biReports = new DevExpress.XtraBars.BarButtonItem();
            this.biOpenMap = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barStatusBar = new RalleLor.GuardTracker.Client.Utils.GuardTrackerBar();
            this.barStaticItemLoggedOnUser = new DevExpress.XtraBars.BarStaticItem();
            this.statusBarSplitter = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemLicense = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemLog = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemDatabasePurger = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemDatabaseBackupProgress = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemTcpServer = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemHttpServer = new DevExpress.XtraBars.BarStaticItem();
            this.barMainMenu = new RalleLor.GuardTracker.Client.Utils.GuardTrackerBar();
            this.bsiFile = new DevExpress.XtraBars.BarSubItem();
            this.biLoadTrack = new DevExpress.XtraBars.BarButtonItem();
            this.biOpenDbFolder = new DevExpress.XtraBars.BarButtonItem();
            this.biOpenUserFolder = new DevExpress.XtraBars.BarButtonItem();
            this.biOpenBinFolder = new DevExpress.XtraBars.BarButtonItem();
            this.biPurgeDB = new DevExpress.XtraBars.BarButtonItem();
            this.biBackupDB = new DevExpress.XtraBars.BarButtonItem();
            this.biLogin = new DevExpress.XtraBars.BarButtonItem();
            this.biExit = new DevExpress.XtraBars.BarButtonItem();
            this.bsiView = new DevExpress.XtraBars.BarSubItem();
            this.biResetLayout = new DevExpress.XtraBars.BarButtonItem();
            this.bsiTools = new DevExpress.XtraBars.BarSubItem();
            this.bsiLookAndFeel = new DevExpress.XtraBars.BarSubItem();
            this.bsiHelp = new DevExpress.XtraBars.BarSubItem();
            this.biRegistration = new DevExpress.XtraBars.BarButtonItem();
            this.biAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.statusBarLogRecordsCount = new DevExpress.XtraBars.BarStaticItem();
            this.biCompactRepairDB = new DevExpress.XtraBars.BarButtonItem();
            this.dockPanelLog = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelLogContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelExplorer = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelExplorerContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelCommunications = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelPoolContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelMaps = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelMaps_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.documentManager = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            this.barStaticItemUdpNotifier = new DevExpress.XtraBars.BarStaticItem();
            ((System.ComponentModel.ISupportInitialize)(this.imageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.dockPanelLog.SuspendLayout();
            this.dockPanelLogContainer.SuspendLayout();
            this.dockPanelExplorer.SuspendLayout();
            this.dockPanelExplorerContainer.SuspendLayout();
            this.dockPanelCommunications.SuspendLayout();
            this.dockPanelPoolContainer.SuspendLayout();
            this.dockPanelMaps.SuspendLayout();
            this.dockPanelMaps_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageList.ImageStream")));
            // 
            // pool
            // 
            resources.ApplyResources(this.pool, "pool");
            this.pool.Name = "pool";
            // 
            // explorer
            // 
            this.explorer.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("explorer.Appearance.Font")));
            this.explorer.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.explorer, "explorer");
            this.explorer.Name = "explorer";
            // 
            // maps
            // 
            resources.ApplyResources(this.maps, "maps");
            this.maps.Name = "maps";
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 60000;
            this.pollTimer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // log
            // 
            resources.ApplyResources(this.log, "log");
            this.log.Name = "log";
            // 
            // dockManager
            // 
            this.dockManager.Form = this;
            this.dockManager.MenuManager = this.barManager;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelLog,
            this.dockPanelExplorer,
            this.dockPanelCommunications,
            this.dockPanelMaps});
            this.dockManager.SerializationOptions.RestoreDockPanelsText = false;
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager.Docking += new DevExpress.XtraBars.Docking.DockingEventHandler(this.dockManager_Docking);
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barToolBar,
            this.barStatusBar,
            this.barMainMenu});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager.Categories1")))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Images = this.imageList;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bsiFile,
            this.biLoadTrack,
            this.biLogin,
            this.biExit,
            this.bsiView,
            this.biToggleExplorer,
            this.biToggleMaps,
            this.biToggleCommunications,
            this.biToggleLog,
            this.bsiTools,
            this.biDataEditor,
            this.biSettings,
            this.biReports,
            this.bsiHelp,
            this.biAbout,
            this.biRegistration,
            this.barStaticItemLoggedOnUser,
            this.barStaticItemLog,
            this.statusBarLogRecordsCount,
            this.barStaticItemDatabasePurger,
            this.statusBarSplitter,
            this.barStaticItemLicense,
            this.bsiLookAndFeel,
            this.biOpenMap,
            this.biCompactRepairDB,
            this.biPurgeDB,
            this.biResetLayout,
            this.barStaticItemTcpServer,

            this.biOpenDbFolder,
            this.biBackupDB,
            this.barStaticItemDatabaseBackupProgress,
            this.barStaticItemHttpServer,
            this.biOpenUserFolder,
            this.biOpenBinFolder,
            this.barStaticItemUdpNotifier
            });
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 45;

            this.barManager.OptionsLayout.LayoutVersion = "1";
            this.barManager.ShowFullMenus = true;
            this.barManager.StatusBar = this.barStatusBar;
            // 
            // barToolBar
            // 
            this.barToolBar.BarName = "Tools";
            this.barToolBar.DockCol = 0;
            this.barToolBar.DockRow = 1;
            this.barToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biToggleExplorer),
            new DevExpress.XtraBars.LinkPersistInfo(this.biToggleMaps),
            new DevExpress.XtraBars.LinkPersistInfo(this.biToggleCommunications),
            new DevExpress.XtraBars.LinkPersistInfo(this.biToggleLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.biDataEditor, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.biReports),
            new DevExpress.XtraBars.LinkPersistInfo(this.biOpenMap, true)});
            this.barToolBar.OptionsBar.MultiLine = true;
            this.barToolBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barToolBar, "barToolBar");
            // 
            // biToggleExplorer
            // 
            resources.ApplyResources(this.biToggleExplorer, "biToggleExplorer");
            this.biToggleExplorer.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biToggleExplorer.Id = 9;
            this.biToggleExplorer.Name = "biToggleExplorer";
            // 
            // biToggleMaps
            // 
            resources.ApplyResources(this.biToggleMaps, "biToggleMaps");
            this.biToggleMaps.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biToggleMaps.Id = 10;
            this.biToggleMaps.Name = "biToggleMaps";
            // 
            // biToggleCommunications
            // 
            resources.ApplyResources(this.biToggleCommunications, "biToggleCommunications");
            this.biToggleCommunications.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biToggleCommunications.Id = 11;
            this.biToggleCommunications.Name = "biToggleCommunications";
            // 
            // biToggleLog
            // 
            resources.ApplyResources(this.biToggleLog, "biToggleLog");
            this.biToggleLog.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biToggleLog.Id = 12;
            this.biToggleLog.Name = "biToggleLog";
            // 
            // biDataEditor
            // 
            resources.ApplyResources(this.biDataEditor, "biDataEditor");
            this.biDataEditor.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biDataEditor.Id = 14;
            this.biDataEditor.Name = "biDataEditor";
            this.biDataEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biDataEditor_ItemClick);
            // 
            // biSettings
            // 
            resources.ApplyResources(this.biSettings, "biSettings");
            this.biSettings.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biSettings.Id = 15;
            this.biSettings.Name = "biSettings";
            this.biSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSettings_ItemClick);
            // 
            // biReports
            // 
            resources.ApplyResources(this.biReports, "biReports");
            this.biReports.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biReports.Id = 29;
            this.biReports.Name = "biReports";
            this.biReports.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biReports_ItemClick);
            // 
            // biOpenMap
            // 
            this.biOpenMap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.biOpenMap, "biOpenMap");
            this.biOpenMap.DropDownControl = this.popupMenu;
            this.biOpenMap.Id = 30;
            this.biOpenMap.Name = "biOpenMap";
            this.biOpenMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenMap_ItemClick);
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barStatusBar
            // 
            this.barStatusBar.BarName = "Status bar";
            this.barStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatusBar.DockCol = 0;
            this.barStatusBar.DockRow = 0;
            this.barStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemLoggedOnUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusBarSplitter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemLicense),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemDatabasePurger),

            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemDatabaseBackupProgress),

            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemTcpServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemHttpServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemUdpNotifier)});
            this.barStatusBar.OptionsBar.AllowQuickCustomization = false;
            this.barStatusBar.OptionsBar.DrawDragBorder = false;
            this.barStatusBar.OptionsBar.DrawSizeGrip = true;
            this.barStatusBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatusBar, "barStatusBar");
            // 
            // barStaticItemLoggedOnUser
            // 
            resources.ApplyResources(this.barStaticItemLoggedOnUser, "barStaticItemLoggedOnUser");
            this.barStaticItemLoggedOnUser.Id = 19;
            this.barStaticItemLoggedOnUser.Name = "barStaticItemLoggedOnUser";
            // 
            // statusBarSplitter
            // 
            this.statusBarSplitter.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.statusBarSplitter.Id = 23;
            this.statusBarSplitter.Name = "statusBarSplitter";
            resources.ApplyResources(this.statusBarSplitter, "statusBarSplitter");
            this.statusBarSplitter.Width = 32;
            // 
            // barStaticItemLicense
            // 
            this.barStaticItemLicense.Id = 24;
            this.barStaticItemLicense.Name = "barStaticItemLicense";
            this.barStaticItemLicense.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barStaticItemLog
            // 
            resources.ApplyResources(this.barStaticItemLog, "barStaticItemLog");
            this.barStaticItemLog.Id = 20;
            this.barStaticItemLog.Name = "barStaticItemLog";
            // 
            // barStaticItemDatabasePurger
            // 
            resources.ApplyResources(this.barStaticItemDatabasePurger, "barStaticItemDatabasePurger");
            this.barStaticItemDatabasePurger.Id = 22;
            this.barStaticItemDatabasePurger.Name = "barStaticItemDatabasePurger";
            // 
            // barStaticItemDatabaseBackupProgress
            // 
            resources.ApplyResources(this.barStaticItemDatabaseBackupProgress, "barStaticItemDatabaseBackupProgress");
            this.barStaticItemDatabaseBackupProgress.Id = 40;
            this.barStaticItemDatabaseBackupProgress.Name = "barStaticItemDatabaseBackupProgress";
            // 
            // barStaticItemTcpServer
            // 
            resources.ApplyResources(this.barStaticItemTcpServer, "barStaticItemTcpServer");
            this.barStaticItemTcpServer.Id = 37;
            this.barStaticItemTcpServer.Name = "barStaticItemTcpServer";
            // 
            // barStaticItemHttpServer
            // 
            resources.ApplyResources(this.barStaticItemHttpServer, "barStaticItemHttpServer");
            this.barStaticItemHttpServer.Id = 41;
            this.barStaticItemHttpServer.Name = "barStaticItemHttpServer";
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "MainMenu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiView),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiTools),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiLookAndFeel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiHelp)});
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMainMenu, "barMainMenu");
            // 
            // bsiFile
            // 
            resources.ApplyResources(this.bsiFile, "bsiFile");
            this.bsiFile.CategoryGuid = new System.Guid("ac98ce39-821c-498c-b8c2-27cebb93e12b");
            this.bsiFile.Id = 1;
            this.bsiFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biOpenMap),
            new DevExpress.XtraBars.LinkPersistInfo(this.biLoadTrack, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biOpenDbFolder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biOpenUserFolder),
            new DevExpress.XtraBars.LinkPersistInfo(this.biOpenBinFolder),
            new DevExpress.XtraBars.LinkPersistInfo(this.biPurgeDB, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biBackupDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.biLogin, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.biExit)});
            this.bsiFile.Name = "bsiFile";
            // 
            // biLoadTrack
            // 
            resources.ApplyResources(this.biLoadTrack, "biLoadTrack");
            this.biLoadTrack.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biLoadTrack.Id = 5;
            this.biLoadTrack.Name = "biLoadTrack";
            this.biLoadTrack.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biLoadTrack_ItemClick);
            // 
            // biOpenDbFolder
            // 
            resources.ApplyResources(this.biOpenDbFolder, "biOpenDbFolder");
            this.biOpenDbFolder.Id = 38;
            this.biOpenDbFolder.Name = "biOpenDbFolder";
            this.biOpenDbFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenDbFolder_ItemClick);
            // 
            // biOpenUserFolder
            // 
            resources.ApplyResources(this.biOpenUserFolder, "biOpenUserFolder");
            this.biOpenUserFolder.Id = 42;
            this.biOpenUserFolder.Name = "biOpenUserFolder";
            this.biOpenUserFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenUserFolder_ItemClick);
            // 
            // biOpenBinFolder
            // 
            resources.ApplyResources(this.biOpenBinFolder, "biOpenBinFolder");
            this.biOpenBinFolder.Id = 43;
            this.biOpenBinFolder.Name = "biOpenBinFolder";
            this.biOpenBinFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biOpenBinFolder_ItemClick);
            // 
            // biPurgeDB
            // 
            resources.ApplyResources(this.biPurgeDB, "biPurgeDB");
            this.biPurgeDB.Id = 32;
            this.biPurgeDB.Name = "biPurgeDB";
            this.biPurgeDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biPurgeDB_ItemClick);
            // 
            // biBackupDB
            // 
            resources.ApplyResources(this.biBackupDB, "biBackupDB");
            this.biBackupDB.Id = 39;
            this.biBackupDB.Name = "biBackupDB";
            this.biBackupDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biBackupDB_ItemClick);
            // 
            // biLogin
            // 
            resources.ApplyResources(this.biLogin, "biLogin");
            this.biLogin.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biLogin.Id = 6;
            this.biLogin.Name = "biLogin";
            this.biLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biLogin_ItemClick);
            // 
            // biExit
            // 
            resources.ApplyResources(this.biExit, "biExit");
            this.biExit.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biExit.Id = 7;
            this.biExit.Name = "biExit";
            this.biExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExit_ItemClick);
            // 
            // bsiView
            // 
            resources.ApplyResources(this.bsiView, "bsiView");
            this.bsiView.CategoryGuid = new System.Guid("ac98ce39-821c-498c-b8c2-27cebb93e12b");
            this.bsiView.Id = 8;
            this.bsiView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biToggleExplorer, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biToggleMaps, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biToggleCommunications, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.biToggleLog, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.biResetLayout, true)});
            this.bsiView.Name = "bsiView";
            // 
            // biResetLayout
            // 
            resources.ApplyResources(this.biResetLayout, "biResetLayout");
            this.biResetLayout.Id = 34;
            this.biResetLayout.Name = "biResetLayout";
            // 
            // bsiTools
            // 
            resources.ApplyResources(this.bsiTools, "bsiTools");
            this.bsiTools.CategoryGuid = new System.Guid("ac98ce39-821c-498c-b8c2-27cebb93e12b");
            this.bsiTools.Id = 13;
            this.bsiTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biDataEditor),
            new DevExpress.XtraBars.LinkPersistInfo(this.biSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.biReports)});
            this.bsiTools.Name = "bsiTools";
            // 
            // bsiLookAndFeel
            // 
            resources.ApplyResources(this.bsiLookAndFeel, "bsiLookAndFeel");
            this.bsiLookAndFeel.Id = 26;
            this.bsiLookAndFeel.Name = "bsiLookAndFeel";
            // 
            // bsiHelp
            // 
            resources.ApplyResources(this.bsiHelp, "bsiHelp");
            this.bsiHelp.CategoryGuid = new System.Guid("ac98ce39-821c-498c-b8c2-27cebb93e12b");
            this.bsiHelp.Id = 16;
            this.bsiHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.biRegistration),
            new DevExpress.XtraBars.LinkPersistInfo(this.biAbout)});
            this.bsiHelp.Name = "bsiHelp";
            // 
            // biRegistration
            // 
            resources.ApplyResources(this.biRegistration, "biRegistration");
            this.biRegistration.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biRegistration.Id = 18;
            this.biRegistration.Name = "biRegistration";
            this.biRegistration.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biRegistration_ItemClick);
            // 
            // biAbout
            // 
            resources.ApplyResources(this.biAbout, "biAbout");
            this.biAbout.CategoryGuid = new System.Guid("74b321ba-b674-49b3-938b-da74741a792b");
            this.biAbout.Id = 17;
            this.biAbout.Name = "biAbout";
            this.biAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biAbout_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager;
            // 
            // statusBarLogRecordsCount
            // 
            resources.ApplyResources(this.statusBarLogRecordsCount, "statusBarLogRecordsCount");
            this.statusBarLogRecordsCount.Id = 21;
            this.statusBarLogRecordsCount.Name = "statusBarLogRecordsCount";
            // 
            // biCompactRepairDB
            // 
            resources.ApplyResources(this.biCompactRepairDB, "biCompactRepairDB");
            this.biCompactRepairDB.Id = 31;
            this.biCompactRepairDB.Name = "biCompactRepairDB";
            // 
            // dockPanelLog
            // 
            this.dockPanelLog.Controls.Add(this.dockPanelLogContainer);
            this.dockPanelLog.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanelLog.FloatSize = new System.Drawing.Size(851, 200);
            this.dockPanelLog.ID = new System.Guid("809a1fcb-4f37-4218-8cae-8abe55c02c55");
            resources.ApplyResources(this.dockPanelLog, "dockPanelLog");
            this.dockPanelLog.Name = "dockPanelLog";
            this.dockPanelLog.OriginalSize = new System.Drawing.Size(200, 267);
            // 
            // dockPanelLogContainer
            // 
            this.dockPanelLogContainer.Controls.Add(this.log);
            resources.ApplyResources(this.dockPanelLogContainer, "dockPanelLogContainer");
            this.dockPanelLogContainer.Name = "dockPanelLogContainer";
            // 
            // dockPanelExplorer
            // 
            this.dockPanelExplorer.Controls.Add(this.dockPanelExplorerContainer);
            this.dockPanelExplorer.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelExplorer.FloatSize = new System.Drawing.Size(341, 439);
            this.dockPanelExplorer.ID = new System.Guid("11b975d1-9788-467b-ba70-58e443b92bef");
            resources.ApplyResources(this.dockPanelExplorer, "dockPanelExplorer");
            this.dockPanelExplorer.Name = "dockPanelExplorer";
            this.dockPanelExplorer.OriginalSize = new System.Drawing.Size(766, 200);
            // 
            // dockPanelExplorerContainer
            // 
            this.dockPanelExplorerContainer.Controls.Add(this.explorer);
            resources.ApplyResources(this.dockPanelExplorerContainer, "dockPanelExplorerContainer");
            this.dockPanelExplorerContainer.Name = "dockPanelExplorerContainer";
            // 
            // dockPanelCommunications
            // 
            this.dockPanelCommunications.Controls.Add(this.dockPanelPoolContainer);
            this.dockPanelCommunications.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelCommunications.FloatSize = new System.Drawing.Size(200, 437);
            this.dockPanelCommunications.ID = new System.Guid("fdd83d8e-7c47-428c-9b15-f34363f3e8ea");
            resources.ApplyResources(this.dockPanelCommunications, "dockPanelCommunications");
            this.dockPanelCommunications.Name = "dockPanelCommunications";
            this.dockPanelCommunications.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanelPoolContainer
            // 
            this.dockPanelPoolContainer.Controls.Add(this.pool);
            resources.ApplyResources(this.dockPanelPoolContainer, "dockPanelPoolContainer");
            this.dockPanelPoolContainer.Name = "dockPanelPoolContainer";
            // 
            // dockPanelMaps
            // 
            this.dockPanelMaps.Controls.Add(this.dockPanelMaps_Container);
            this.dockPanelMaps.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockPanelMaps.FloatSize = new System.Drawing.Size(325, 305);
            this.dockPanelMaps.ID = new System.Guid("c8a1e9a2-1467-48ca-8272-9da29f811b47");
            resources.ApplyResources(this.dockPanelMaps, "dockPanelMaps");
            this.dockPanelMaps.Name = "dockPanelMaps";
            this.dockPanelMaps.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanelMaps_Container
            // 
            this.dockPanelMaps_Container.Controls.Add(this.maps);
            resources.ApplyResources(this.dockPanelMaps_Container, "dockPanelMaps_Container");
            this.dockPanelMaps_Container.Name = "dockPanelMaps_Container";
            // 
            // documentManager
            // 
            this.documentManager.MdiParent = this;
            this.documentManager.MenuManager = this.barManager;
            this.documentManager.View = this.tabbedView;
            this.documentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView});
            // 
            // barStaticItemUdpNotifier
            // 
            resources.ApplyResources(this.barStaticItemUdpNotifier, "barStaticItemUdpNotifier");
            this.barStaticItemUdpNotifier.Id = 44;
            this.barStaticItemUdpNotifier.Name = "barStaticItemUdpNotifier";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dockPanelExplorer);
            this.Controls.Add(this.dockPanelLog);
            this.Controls.Add(this.dockPanelMaps);
            this.Controls.Add(this.dockPanelCommunications);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Name = "MainForm";
            ((System.ComponentModel.ISupportInitialize)(this.imageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.dockPanelLog.ResumeLayout(false);
            this.dockPanelLogContainer.ResumeLayout(false);
            this.dockPanelExplorer.ResumeLayout(false);
            this.dockPanelExplorerContainer.ResumeLayout(false);
            this.dockPanelCommunications.ResumeLayout(false);
            this.dockPanelPoolContainer.ResumeLayout(false);
            this.dockPanelMaps.ResumeLayout(false);
            this.dockPanelMaps_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.documentManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
