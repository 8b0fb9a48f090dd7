/*
 * Shows the client's units in a DevExpress grid whose top level is either a flat unit list or a
 * list of groups with units as detail rows, and keeps the focused unit in step across that
 * master-detail hierarchy. The constructor styles the bar, reads the saved root type from the
 * client config and prepares the grids. Init then builds virtual unit and group lists from the
 * object manager, and UpdateRootType rebuilds the level tree and binds the matching main view and
 * data source. SelectedUnit finds the units view on the focused branch by walking down through
 * expanded details and up through parent views. In group mode it expands the unit's first group to
 * reach the unit. Changing CurrentRootType saves the choice, rebuilds the grid and restores the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.Utils.ToolTip;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Localization;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.Filtering;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    internal partial class GridViewExplorer : ExplorerBase, ILayoutManager
    {
        // EVENTS, CONSTR, OVERRIDES

        public GridViewExplorer()
        {
            // The designer-created controls exist in both modes. The rest of the setup reads
            // GTClient.Instance and subscribes to the shared tooltip controller, so it runs only
            // outside design mode.
            InitializeComponent();

            if ( DesignerUtils.IsDesignMode )
                return;

            UiHelper.DefaultInitBar( bar );
            UiHelper.DefaultInitBarManager( barManager );

            // Both input buttons get one color for the normal and the hovered state, so their
            // header text does not change color on hover.
            barButtonItemInputs1.ItemAppearance.Normal.ForeColor =
            barButtonItemInputs1.ItemAppearance.Hovered.ForeColor =
            barButtonItemInputs2.ItemAppearance.Normal.ForeColor =
            barButtonItemInputs2.ItemAppearance.Hovered.ForeColor =
                GetColorForInputsHeader();

            barButtonItemOutputs.ItemAppearance.Normal.ForeColor =
            barButtonItemOutputs.ItemAppearance.Hovered.ForeColor =
                GetColorForOutputsHeader();

            // The value goes straight into the field rather than through the CurrentRootType
            // setter. This avoids a grid rebuild, a config write and a SelectedUnitChanged event
            // during construction; the grid is bound later by Init.
            currentRootType = GTClient.Instance.Config.Explorer.GridViewRootType;

            gridViewQueuedRemoteCommands.ViewCaption = GTLocalizer.GetString( GTStringId.Caption_QueuedCommands );
            gridViewFailedRemoteCommands.ViewCaption = GTLocalizer.GetString( GTStringId.Caption_FailedCommands );

            imageRepository_16x16 = new ImageRepository( imageList_16x16 );

            InitGrid();
            InitGridInputsAndOutputs();

            // Lets a master row be expanded even when a detail relation has no rows, so an empty
            // detail tab can still be opened.
            gridView.OptionsDetail.AllowExpandEmptyDetails = true;

            // The handler is attached to the process-wide default controller, which outlives this
            // control. Dispose removes it again.
            ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;

            // Must run after currentRootType is loaded above, because it presses the button
            // matching that value.
            InitBarButtons();
        }

        internal override IUnit SelectedUnit
        {
            get
            {
                // Returns null when no units view is on the focused branch, for example when a
                // group row is focused and none of its details is expanded.
                var branchView = FindUnitsViewInBranch( gridControl.FocusedView as ColumnView );
                if ( branchView == null )
                    return null;

                return ( IUnit ) branchView.GetRow( branchView.FocusedRowHandle );
            }
            set
            {
                // A null value is ignored, so this setter cannot clear the selection. Comparing
                // with the current unit avoids moving focus when that unit is already focused.
                if ( value == null || SelectedUnit == value )
                    return;

                // First tries the focused branch; this succeeds when the unit is in the list bound
                // to the nearest units view.
                if ( SetSelectedUnitInBranch( gridControl.FocusedView as ColumnView, value ) )
                    return;

                // In Units mode nothing more is tried, so a unit not found in the focused branch
                // leaves the focus unchanged.
                if ( CurrentRootType == RootType.Groups )
                {
                    // A unit with no groups has no group row that could be expanded to show it.
                    if ( value.Groups.Length == 0 )
                        return;

                    var virtualGroupList = ( VirtualGroupList ) gridControl.MainView.DataSource;
                    // Only the first group in name order is used. A unit in groups "B" and "A" is
                    // searched for under "A" only.
                    var firstUnitIndex =
                        virtualGroupList.IndexOf( value.Groups.GetGroupsOrderedByNameAscending().First() );

                    if ( firstUnitIndex < 0 )
                        return;

                    // The list index is converted to a row handle, because sorting or filtering
                    // can make the two differ. Expanding the master row creates the detail view
                    // that GetVisibleDetailView then returns.
                    var firstUnitRowHandle = ( ( GridView ) gridControl.MainView ).GetRowHandle( firstUnitIndex );
                    ( ( GridView ) gridControl.MainView ).ExpandMasterRow( firstUnitRowHandle );

                    var detailView = ( ( GridView ) gridControl.MainView ).GetVisibleDetailView( firstUnitRowHandle );

                    // The result is ignored. If the unit is missing from the expanded detail list,
                    // the group stays expanded and the focus does not move.
                    SetSelectedUnitInBranch( detailView as ColumnView, value );
                }
            }
        }

        internal override ExplorerType ExplorerType
        {
            get
            {
                return ExplorerType.Grid;
            }
        }

        internal RootType CurrentRootType
        {
            get
            {
                return currentRootType;
            }
            set
            {
                if ( currentRootType == value )
                    return;

                // Captured before the rebuild, since UpdateRootType swaps the main view and data
                // source and the old focused row goes with them.
                var oldSelectedUnit = SelectedUnit;
                // The flag stays true through both the rebuild and the selection restore. Once it
                // is cleared, exactly one RaiseSelectedUnitChanged is raised.
                SelfEventsOff = true;

                try
                {
                    currentRootType = value;
                    // Persisted so that the constructor reads this root type back the next time
                    // the explorer is created.
                    GTClient.Instance.Config.Explorer.GridViewRootType = currentRootType;

                    UpdateRootType();
                }
                finally
                {
                    // The finally block restores the selection and clears the flag even if
                    // UpdateRootType throws InternalException. In Groups mode this restore may
                    // expand the unit's first group.
                    SelectedUnit = oldSelectedUnit;
                    SelfEventsOff = false;

                    RaiseSelectedUnitChanged();
                }
            }
        }

        public override void Init()
        {
            // Init can run more than once. The previous lists drop their event subscriptions
            // before they are replaced.
            UnsubscribeVirtualListsEvents();

            // Units are ordered by number and groups by name. Both lists are built whatever the
            // root type, so switching root type later binds an existing list.
            virtualUnitList = new VirtualUnitList( GTClient.Instance.ObjectManager.Units.GetUnitsOrderedByNumberAscending() );
            virtualGroupList = new VirtualGroupList( GTClient.Instance.ObjectManager.Groups.GetGroupsOrderedByNameAscending() );

            // Binds whichever of the two new lists matches the current root type.
            UpdateRootType();
        }

        public override void ShowFocusedResponsibles()
        {
            var unitsView = FindUnitsViewInBranch( gridControl.FocusedView as ColumnView );
            if ( unitsView == null )
                return;

            // The "Responsibles" name must match the relation name given to layoutViewResponsibles
            // in UpdateRootType.
            unitsView.ExpandMasterRow( unitsView.FocusedRowHandle, "Responsibles" );
        }

        // PRIVATE

        private readonly ImageRepository imageRepository_16x16;
        /// <summary>
        /// Both lists are replaced by each Init call and have their events unsubscribed in Dispose.
        /// </summary>
        private VirtualUnitList virtualUnitList;
        private VirtualGroupList virtualGroupList;
        private IMapItem[] draggedUnits;
        private Rectangle dragBounds;
        /// <summary>
        /// This default is overwritten from the config in the constructor.
        /// </summary>
        private RootType currentRootType = RootType.Units;

        private string defaultBarManagerLayout;
        private string defaultGridViewLayout;
        private string defaultGridViewGroupsLayout;

        /// <summary>
        /// Matches names such as "Input12State" and captures the digits, here "12", in group 1;
        /// outputNameRegex works the same way for "Output12State".
        /// </summary>
        private readonly Regex inputNameRegex = new Regex( "^Input(\\d+)State$" );
        private readonly Regex outputNameRegex = new Regex( "^Output(\\d+)State$" );
        private readonly List<GridColumn> inputsPatternColumns = new List<GridColumn>();
        private readonly List<GridColumn> outputsPatternColumns = new List<GridColumn>();

        /// <summary>
        /// Fixed ARGB constants converted by GraphicsUtils. The constructor applies them to both
        /// the normal and the hovered state of the header buttons.
        /// </summary>
        private static Color GetColorForInputsHeader()
        {
            return GraphicsUtils.GetColorFromArgb( 0xFFB96D00 );
        }

        private static Color GetColorForOutputsHeader()
        {
            return GraphicsUtils.GetColorFromArgb( 0xFF217DBE );
        }

        private static Color GetBackColorForBlockedUnit()
        {
            // LightCoral at alpha 170 of 255, so whatever is painted beneath partly shows through.
            return Color.FromArgb( 170, Color.LightCoral );
        }

        private void InitBarButtons()
        {
            // Presses exactly one of the two root-type buttons; any other root type throws
            // InternalException.
            switch ( CurrentRootType )
            {
                case RootType.Units:
                    barButtonItemUnits.Down = true;
                    break;

                case RootType.Groups:
                    barButtonItemGroups.Down = true;
                    break;

                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Returns true only when the unit is in the units view's list. It then focuses that view
        /// as well as the row, so a unit found in a detail view makes that detail view the grid's
        /// focused view.
        /// </summary>
        private bool SetSelectedUnitInBranch( ColumnView branchView, IUnit unit )
        {
            var unitsView = FindUnitsViewInBranch( branchView );
            if ( unitsView != null )
            {
                var virtualUnitList = ( VirtualUnitList ) unitsView.DataSource;
                // IndexOf gives a negative index when the unit is not in this list, and the method
                // then returns false.
                int unitIndex = virtualUnitList.IndexOf( unit );

                if( unitIndex >= 0 )
                {
                    gridControl.FocusedView = unitsView;
                    // Maps the list index to a row handle, which can differ from the index once
                    // the view is sorted or filtered.
                    unitsView.FocusedRowHandle = unitsView.GetRowHandle( unitIndex );
                    
                    return true;
                }
            }

            return false;
        }

        private GridView FindUnitsViewInBranch( ColumnView branchView )
        {
            // Searches downward first, then upward. For example, with focus in an Inputs detail
            // under a unit row, the forward search finds no expanded detail on the focused input
            // row and returns null. The backward search then climbs from Inputs to its parent
            // units view.
            var unitsView = FindUnitsViewForward( branchView );
            if ( unitsView == null )
                unitsView = FindUnitsViewBackward( branchView );

            return ( GridView ) unitsView;
        }

        private ColumnView FindUnitsViewForward( ColumnView branchView )
        {
            // Each level follows only the focused row's visible detail, so a collapsed row or
            // another open detail tab ends the search with null.
            if ( branchView == null )
                return null;

            if ( IsUnitsView( branchView ) )
                return branchView;

            var gridView = branchView as GridView;
            // A LayoutView detail is not a GridView, so the downward search stops there.
            if ( gridView != null )
            {
                var detailView = gridView.GetVisibleDetailView( branchView.FocusedRowHandle );
                return FindUnitsViewForward( detailView as ColumnView );
            }
            else
                return null;
        }

        private ColumnView FindUnitsViewBackward( ColumnView branchView )
        {
            if ( branchView == null )
                return null;

            if ( IsUnitsView( branchView ) )
                return branchView;

            // Climbs ParentView until a units view is found or the top view's null parent ends the
            // search.
            return FindUnitsViewBackward( branchView.ParentView as ColumnView );
        }

        private void UnsubscribeVirtualListsEvents()
        {
            if( virtualUnitList != null )
                virtualUnitList.UnsubscribeEvents();

            if( virtualGroupList != null )
                virtualGroupList.UnsubscribeEvents();
        }

        private void UpdateRootType()
        {
            // Each RelationName names the detail relation that the grid looks up on a parent row
            // for that level.
            Func<ColumnView, string, GridLevelNode> createNode = ( columnView, relationName ) =>
                new GridLevelNode { LevelTemplate = columnView, RelationName = relationName };

            Func<GridLevelNode[]> createDetailViews = () =>
            {
                // New level nodes are created on every call, since the tree is cleared and rebuilt
                // each time.
                return new[]
                {
                    createNode( gridViewInputs, "Inputs" ),
                    createNode( gridViewOutputs, "Outputs" ),
                    createNode( gridViewPartitions, "Partitions" ),
                    createNode( gridViewQueuedRemoteCommands, "QueuedRemoteCommands" ),
                    createNode( gridViewFailedRemoteCommands, "FailedRemoteCommands" ),
                    createNode( layoutViewDeviceInfo, "DeviceInfo" ),
                    createNode( layoutViewConfigurationInfo, "ConfigurationInfo" ),
                    createNode( layoutViewResponsibles, "Responsibles" )
                };
            };

            // Clearing first stops repeated calls from adding duplicate nodes.
            gridControl.LevelTree.Nodes.Clear();

            switch ( CurrentRootType )
            {
                case RootType.Groups :
                    // In Groups mode gridView becomes the template for each group's "Units"
                    // detail, and the unit details hang below it. gridViewGroups becomes the main
                    // view.
                    var topNode = createNode( gridView, "Units" );
                    topNode.Nodes.AddRange( createDetailViews() );
                    gridControl.LevelTree.Nodes.Add( topNode );

                    gridControl.MainView = gridViewGroups;
                    gridControl.DataSource = virtualGroupList;
                    break;

                case RootType.Units:
                    // In Units mode the unit details hang directly off the root level, and
                    // gridView is the main view.
                    gridControl.LevelTree.Nodes.AddRange( createDetailViews() );
                    gridControl.MainView = gridView;
                    gridControl.DataSource = virtualUnitList;
                    break;

                default :
                    throw new InternalException();
            }
        }

        // DESIGNER

        private IContainer components = null;

        private ImageCollection imageList_16x16;
        private BindingSource virtualUnitListBindingSource;
        private GridControl gridControl;
        private GridColumn gridColumnInputNumber;
        private GridColumn gridColumnInputName;
        private GridColumn gridColumnInputStateIndicator;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxInputStateIndicator;
        private GridColumn gridColumnInputState;
        private GridColumn gridColumnOutputNumber;
        private GridColumn gridColumnOutputName;
        private GridColumn gridColumnOutputStateIndicator;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxOutputStateIndicator;
        private GridColumn gridColumnOutputState;
        private GridColumn gridColumnPartitionNumber;
        private GridColumn gridColumnPartitionName;
        private GridColumn gridColumnPartitionArm;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxPartitionArm;
        private GridColumn gridColumnPartitionAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxPartitionAlarms;
        private GridColumn gridColumnNumber;
        private GridColumn gridColumnName;
        private GridColumn gridColumnArm;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxArm;
        private GridColumn gridColumnAutotracking;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxAutotracking;
        private GridColumn gridColumnRegistrator;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxRegistrator;
        private GridColumn gridColumnInputsAlarmsAndAlarmCalls;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls;
        private GridColumn gridColumnTestVoiceCallFailAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxTestVoiceCallFailAlarms;
        private GridColumn gridColumnExternalPowerAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxExternalPowerAlarms;
        private GridColumn gridColumnGeoReceiverAlarm;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxGeoReceiverAlarm;
        private GridColumn gridColumnCaseOpenAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxCaseOpenAlarms;
        private GridColumn gridColumnVisualUnitType;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxVisualUnitType;
        private GridColumn gridColumnExistsOnSelectedMap;
        private GridColumn gridColumnQueuedRemoteCommandState;
        private GridColumn gridColumnQueuedRemoteCommandTransport;
        private GridColumn gridColumnQueuedRemoteCommandDescription;
        private GridColumn gridColumnFailedRemoteCommandDescription;
        private GridColumn gridColumnFailedRemoteCommandTransport;
        private GridColumn gridColumnFailedRemoteCommandState;
        private GridColumn gridColumnAutopoll;
        private GridColumn gridColumnConnection;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxConnection;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxAutopoll;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxExistsOnSelectedMap;
        private GridColumn gridColumnInputValue;
        private GridColumn gridColumnBalans;
        private NonValidatedGridView gridViewQueuedRemoteCommands;
        private NonValidatedGridView gridViewFailedRemoteCommands;
        private NonValidatedGridView gridViewInputs;
        private NonValidatedGridView gridViewOutputs;
        private NonValidatedGridView gridViewPartitions;
        /// <summary>
        /// gridView serves as the main view in Units mode and as the "Units" detail template in
        /// Groups mode.
        /// </summary>
        private NonValidatedGridView gridView;
        private GridColumn gridColumnInputAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxInputAlarms;
        private LayoutView layoutViewDeviceInfo;
        private LayoutViewColumn gridColumnReceiveTime;
        private LayoutViewColumn gridColumnDeviceType;
        private LayoutViewColumn gridColumnDeviceModification;
        private LayoutViewColumn gridColumnHardwareVersion;
        private LayoutViewColumn gridColumnFirmwareVersion;
        private LayoutViewColumn gridColumnBootLoaderVersion;
        private LayoutViewColumn gridColumnFirmwareBuildDate;
        private LayoutViewColumn gridColumnCountryCode;
        private LayoutViewColumn gridColumnSerialNumber;
        private LayoutViewColumn gridColumnImei;
        private RepositoryItemButtonEdit repositoryItemButtonEditConfigurationData;
        private SaveFileDialog saveFileDialogConfiguration;
        private LayoutView layoutViewConfigurationInfo;
        private LayoutViewColumn colConfigurationReceiveTime;
        private LayoutViewColumn colConfigurationData;
        private LayoutViewField layoutViewField_gridColumnReceiveTime;
        private LayoutViewField layoutViewField_gridColumnDeviceType;
        private LayoutViewField layoutViewField_gridColumnDeviceModification;
        private LayoutViewField layoutViewField_gridColumnHardwareVersion;
        private LayoutViewField layoutViewField_gridColumnFirmwareVersion;
        private LayoutViewField layoutViewField_gridColumnBootLoaderVersion;
        private LayoutViewField layoutViewField_gridColumnFirmwareBuildDate;
        private LayoutViewField layoutViewField_gridColumnCountryCode;
        private LayoutViewField layoutViewField_gridColumnSerialNumber;
        private LayoutViewField layoutViewField_gridColumnImei;
        private LayoutViewCard layoutViewCard1;
        private GridColumn gridColumnInputsState;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxInputsState;
        private LayoutViewField layoutViewField_colConfigurationReceiveTime;
        private LayoutViewField layoutViewField_colConfigurationData;
        private LayoutViewCard layoutViewCard2;
        private LayoutView layoutViewResponsibles;
        private LayoutViewColumn colResponsibleFullName;
        private LayoutViewField layoutViewField_colResponsibleFullName;
        private LayoutViewColumn colResponsibleMobile;
        private LayoutViewField layoutViewField_colResponsibleMobile;
        private LayoutViewColumn colResponsiblePhone;
        private LayoutViewField layoutViewField_colResponsiblePhone;
        private LayoutViewColumn colResponsibleAddress;
        private LayoutViewField layoutViewField_colResponsibleAddress;
        private LayoutViewColumn colResponsibleComments;
        private LayoutViewField layoutViewField_colResponsibleComments;
        private LayoutViewCard layoutViewCard3;
        private RepositoryItemMemoEdit repositoryItemMemoEditResponsibleComments;
        private GridColumn gridColumnRemoteCommandsState;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxRemoteCommandsState;
        private GridColumn gridColumnBatteryAlarms;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxBatteryAlarms;
        private GridView gridViewGroups;
        private GridColumn gridColumnGroupName;
        private BarManager barManager;
        private Bar bar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemUnits;
        private BarButtonItem barButtonItemGroups;
        private RepositoryItemTextEdit repositoryItemTextEditInputNState;
        private BarButtonItem barButtonItemInputs1;
        private BarButtonItem barButtonItemInputs2;
        private BarButtonItem barButtonItemOutputs;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // SelfEventsOff is set before teardown and never cleared. The tooltip handler
                // removed next pairs with the constructor's subscription; removing a delegate that
                // was never added, as in design mode, does nothing.
                SelfEventsOff = true;
                ToolTipController.DefaultController.GetActiveObjectInfo -= DefaultController_GetActiveObjectInfo;
                UnsubscribeVirtualListsEvents();

                if( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }
    }
}
