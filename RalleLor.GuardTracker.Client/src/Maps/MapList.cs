/*
 * Tab control that shows one map per tab page, with each page's Tag holding its MapControl.
 * Construction registers the image and Ingit map plugins with the shared service container, and
 * Init then rebuilds all pages from the maps listed in the client configuration. Opening a map
 * adds a config entry, saves the config and creates a page; closing one removes the entry, saves
 * and disposes the page. Each MapControl's item-list and selected-item events are relayed as this
 * control's events carrying the source map, and tab selection changes are raised as
 * SelectedMapChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.MapControls.ImageBased;
using RalleLor.GuardTracker.MapControls.Ingit;

namespace RalleLor.GuardTracker.Client.Maps
{
    class MapList : XtraTabControl
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="MapList"/> class.
        /// </summary>
        public MapList()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no plugins are registered and no
            // events are wired.
            if ( DesignerUtils.IsDesignMode )
                return;

            this.ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
            SubscribeSelectedPageChanged();
            
            ImageMapControlPlugin imagePlugin = new ImageMapControlPlugin();
            // Plugins register with GuardTrackerServices.Instance, so the first MapList created
            // also creates that singleton if it does not exist yet.
            imagePlugin.Initialize(GuardTrackerServices.Instance);
            new IngitMapControlPlugin().Initialize(GuardTrackerServices.Instance);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Gets the selected map.
        /// </summary>
        /// <value>The selected map.</value>
        public MapControl SelectedMap
        {
            // The cast holds because every page is created by AddTabPage with its MapControl as
            // the Tag.
            get { return SelectedTabPage == null ? null : (MapControl)SelectedTabPage.Tag; }
        }

        public event EventHandler SelectedMapChanged;
        
        /// <summary>
        /// Initializes the map list.
        /// </summary>
        public void Init()
        {
            // Selection changes during the rebuild are not raised. The handler is reattached in
            // finally even if loading throws, and SelectedMapChanged is not raised afterwards for
            // the final selection.
            UnsubscribeSelectedPageChanged();
            try
            {
                // Iterates a snapshot array so that disposing pages does not run over the live
                // collection; Clear then empties the collection.
                foreach ( XtraTabPage page in TabPages.ToArray() )
                    page.Dispose();
                TabPages.Clear();

                // Maps are created with fitMapToView false. Because CreateMap selects each new
                // page, the last map in the config ends up selected.
                foreach ( MapConfig info in GTClient.Instance.Config.MapInfoList )
                    CreateMap( info, false );
            }
            finally
            {
                SubscribeSelectedPageChanged();
            }
        }

        /// <summary>
        /// Refreshes the point lists.
        /// </summary>
        public void RefreshPointLists()
        {
            foreach ( MapControl map in GetMapControls() )
                map.RefreshPointList();
        }

        public event EventHandler<MapEventArgs> MapItemListChanged;

        public event EventHandler<MapEventArgs> SelectedMapItemChanged;

        public bool IsOnSelectedMap(IMapItem mapItem)
        {
            return SelectedMap != null && SelectedMap.MapItemList.Contains( mapItem );
        }

        /// <summary>
        /// Adds map item on selected map and focus it.
        /// </summary>
        /// <param name="mapItem">The map item.</param>
        public void AddToSelectedMapAndShow(IMapItem mapItem)
        {
            if ( SelectedMap == null )
                return;
            // Checked first because MapItemList throws when the same item is added twice.
            if ( !SelectedMap.MapItemList.Contains( mapItem ) )
                SelectedMap.MapItemList.Add( mapItem );
            SelectedMap.ShowOnMap( mapItem );
        }

        /// <summary>
        /// Removes map item from selected map.
        /// </summary>
        /// <param name="mapItem">The map item.</param>
        public void RemoveFromSelectedMap(IMapItem mapItem)
        {
            if ( SelectedMap == null )
                return;
            if ( SelectedMap.MapItemList.Contains( mapItem ) )
            {
                // The synchronizer lock is held only around the removal and is released in finally
                // even if Remove throws.
                SelectedItemSynchronizer.Instance.Lock();
                try
                {
                    SelectedMap.MapItemList.Remove( mapItem );
                }
                finally
                {
                    SelectedItemSynchronizer.Instance.Unlock();
                }
            }
        }
        
        /// <summary>
        /// Flushes changed maps configs
        /// </summary>
        /// <remarks>This method is called before closing the application.</remarks>
        public void Flush()
        {
            foreach ( MapControl mapControl in GetMapControls() )
                mapControl.Flush();
        }

        /// <summary>
        /// Gets the map controls.
        /// </summary>
        /// <returns>The map controls.</returns>
        public MapControl[] GetMapControls()
        {
            return TabPages.Select( tabPage => (MapControl)tabPage.Tag ).ToArray();
        }
        #endregion

        #region Event Handlers

        private void OnMapChanged(object sender, EventArgs e)
        {
            UpdateTabPageTitle( (MapControl)sender );
        }
        
        private void OnMapItemListChanged(object sender, EventArgs e)
        {
            RaiseMapItemListChanged( (MapControl)sender );
        }

        private void OnSelectedMapItemChanged(object sender, EventArgs e)
        {
            RaiseSelectedMapItemChanged( (MapControl)sender );
        }

        private void OnSelectedTabPageChanged(object sender, TabPageChangedEventArgs e)
        {
            RaiseSelectedMapChanged();
        }
        #endregion

        #region Methods
        private void SubscribeSelectedPageChanged()
        {
            this.SelectedPageChanged += OnSelectedTabPageChanged;
        }

        private void UnsubscribeSelectedPageChanged()
        {
            this.SelectedPageChanged -= OnSelectedTabPageChanged;
        }

        /// <summary>
        /// Opens the map.
        /// </summary>
        public void OpenMap()
        {
            // A null or empty name from the dialog is ignored by OpenMap.
            string fileName = MapHelper.OpenMapDialog();
            OpenMap( fileName );
        }

        /// <summary>
        /// Opens the map.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void OpenMap(string fileName)
        {
            if ( string.IsNullOrEmpty( fileName ) )
                return;

            MapConfig info = new MapConfig();
            info.MapPath = fileName;
            // The config is saved to file before the page is created, so the entry stays saved
            // even if creating the map throws.
            GTClient.Instance.Config.MapInfoList.Add( info );
            GTClient.Instance.Config.SerializeToFile();
            // Passing true fits the newly opened map to the view.
            CreateMap( info, true );
        }

        /// <summary>
        /// Closes the selected map.
        /// </summary>
        public void CloseSelectedMap()
        {
            if ( this.SelectedTabPage != null )
                CloseMapTabPage( this.SelectedTabPage );
        }
        #endregion

        #region Protected members
        protected override void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Base handling runs first. The page is closed only when the args are
            // ClosePageButtonEventArgs carrying an XtraTabPage.
            base.OnCloseButtonClick( sender, e );

            ClosePageButtonEventArgs args = e as ClosePageButtonEventArgs;
            if ( args == null )
                return;
            XtraTabPage page = args.Page as XtraTabPage;
            if ( page != null )
                CloseMapTabPage( page );
        }
        #endregion

        #region Private members
        private void CreateMap(MapConfig info, bool fitMapToView)
        {
            MapControl map = new MapControl();
            map.DragDropEnabled = true;
            map.ItemMapMenuEnabled = true;

            // Selecting the page before map.Init raises SelectedMapChanged, when subscribed, while
            // Init has not yet run on the new map.
            SelectedTabPage = AddTabPage( map );
            map.Init( info );

            if ( fitMapToView )
                map.FitToView();
            UpdateTabPageTitle( map );
            // Map events are wired last, so changes raised during Init and FitToView are not
            // relayed.
            SubscribeMapEvents( map );
        }
      
        private XtraTabPage AddTabPage(MapControl map)
        {
            XtraTabPage page = new XtraTabPage();
            page.Controls.Add( map );
            map.Dock = DockStyle.Fill;
            page.Tag = map;
            TabPages.Add( page );
            return page;
        }
      
        private void CloseMapTabPage(XtraTabPage tabPage)
        {
            MapControl map = (MapControl)tabPage.Tag;
            // Events are detached before the page is disposed, so the closed map no longer calls
            // into this list.
            UnsubscribeMapEvents( map );
            GTClient.Instance.Config.MapInfoList.Remove( map.MapInfo );
            GTClient.Instance.Config.SerializeToFile();
            TabPages.Remove( tabPage );
            tabPage.Dispose();
        }

        private void SubscribeMapEvents(MapControl map)
        {
            map.MapChanged += OnMapChanged;
            map.MapItemListChanged += OnMapItemListChanged;
            map.SelectedMapItemChanged += OnSelectedMapItemChanged;
        }

        private void UnsubscribeMapEvents(MapControl map)
        {
            map.MapChanged -= OnMapChanged;
            map.MapItemListChanged -= OnMapItemListChanged;
            map.SelectedMapItemChanged -= OnSelectedMapItemChanged;
        }

        private void RaiseSelectedMapChanged()
        {
            if ( SelectedMapChanged != null )
                SelectedMapChanged( this, EventArgs.Empty );
        }
        
        private void RaiseMapItemListChanged(MapControl map)
        {
            if ( MapItemListChanged != null )
                MapItemListChanged( this, new MapEventArgs( map ) );
        }

        private void RaiseSelectedMapItemChanged(MapControl map)
        {
            if ( SelectedMapItemChanged != null )
                SelectedMapItemChanged( this, new MapEventArgs( map ) );
        }
      
        private void UpdateTabPageTitle(MapControl map)
        {
            foreach ( XtraTabPage page in TabPages )
            {
                // Linear search that stops at the first page whose Tag is this map.
                if ( map == (MapControl)page.Tag )
                {
                    page.Text = map.GetMapTitle();
                    break;
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Empty, so components stays null and Dispose has nothing extra to release.
        /// </summary>
        private void InitializeComponent()
        {
        }

        private System.ComponentModel.IContainer components = null;
    }
}
