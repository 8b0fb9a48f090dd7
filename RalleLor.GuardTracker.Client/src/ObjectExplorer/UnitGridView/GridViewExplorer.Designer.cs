using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Data;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Client.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    internal partial class GridViewExplorer : ExplorerBase, ILayoutManager
    {
        /// <summary>
        /// Designer-generated: every view shares one GridControl and one image collection, and
        /// BeginInit/EndInit bracket all setup so views, columns and editors resolve together
        /// before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridViewExplorer));
            this.gridViewInputs = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnInputNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnInputName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnInputAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxInputAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageList_16x16 = new DevExpress.Utils.ImageCollection(this.components);
            this.gridColumnInputStateIndicator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxInputStateIndicator = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnInputState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnInputValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.virtualUnitListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVisualUnitType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxVisualUnitType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBalans = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnArm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxArm = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnAutotracking = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxAutotracking = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnRegistrator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxRegistrator = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnInputsAlarmsAndAlarmCalls = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnInputsState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxInputsState = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnTestVoiceCallFailAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxTestVoiceCallFailAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnExternalPowerAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxExternalPowerAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnBatteryAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxBatteryAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnGeoReceiverAlarm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxGeoReceiverAlarm = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnCaseOpenAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxCaseOpenAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnExistsOnSelectedMap = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxExistsOnSelectedMap = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnAutopoll = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxAutopoll = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnRemoteCommandsState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxRemoteCommandsState = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnConnection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxConnection = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxOutputStateIndicator = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxPartitionArm = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxPartitionAlarms = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemButtonEditConfigurationData = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemMemoEditResponsibleComments = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.repositoryItemTextEditInputNState = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridViewOutputs = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnOutputNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOutputName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOutputStateIndicator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOutputState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewPartitions = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnPartitionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPartitionName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPartitionArm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPartitionAlarms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewQueuedRemoteCommands = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnQueuedRemoteCommandDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnQueuedRemoteCommandTransport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnQueuedRemoteCommandState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewFailedRemoteCommands = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
            this.gridColumnFailedRemoteCommandDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFailedRemoteCommandTransport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFailedRemoteCommandState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutViewDeviceInfo = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            this.gridColumnReceiveTime = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnReceiveTime = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnDeviceType = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnDeviceType = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnDeviceModification = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnDeviceModification = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnHardwareVersion = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnHardwareVersion = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnFirmwareVersion = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnFirmwareVersion = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnBootLoaderVersion = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnBootLoaderVersion = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnFirmwareBuildDate = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnFirmwareBuildDate = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnCountryCode = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnCountryCode = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnSerialNumber = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnSerialNumber = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.gridColumnImei = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_gridColumnImei = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.layoutViewConfigurationInfo = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            this.colConfigurationReceiveTime = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colConfigurationReceiveTime = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colConfigurationData = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colConfigurationData = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.layoutViewCard2 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.layoutViewResponsibles = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            this.colResponsibleFullName = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colResponsibleFullName = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colResponsibleMobile = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colResponsibleMobile = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colResponsiblePhone = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colResponsiblePhone = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colResponsibleAddress = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colResponsibleAddress = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.colResponsibleComments = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_colResponsibleComments = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.layoutViewCard3 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.gridViewGroups = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.saveFileDialogConfiguration = new System.Windows.Forms.SaveFileDialog();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar = new DevExpress.XtraBars.Bar();
            this.barButtonItemUnits = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemGroups = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemInputs1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemInputs2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOutputs = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewInputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputStateIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.virtualUnitListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxVisualUnitType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxArm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxAutotracking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRegistrator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputsState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTestVoiceCallFailAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxExternalPowerAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxBatteryAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxGeoReceiverAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCaseOpenAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxExistsOnSelectedMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxAutopoll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRemoteCommandsState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxOutputStateIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPartitionArm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPartitionAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditConfigurationData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditResponsibleComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditInputNState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOutputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPartitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewQueuedRemoteCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFailedRemoteCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewDeviceInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnReceiveTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnDeviceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnDeviceModification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnHardwareVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnFirmwareVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnBootLoaderVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnFirmwareBuildDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnCountryCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnSerialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnImei)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewConfigurationInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colConfigurationReceiveTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colConfigurationData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewResponsibles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleFullName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsiblePhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewInputs
            // 
            this.gridViewInputs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnInputNumber,
            this.gridColumnInputName,
            this.gridColumnInputAlarms,
            this.gridColumnInputStateIndicator,
            this.gridColumnInputState,
            this.gridColumnInputValue});
            this.gridViewInputs.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewInputs.GridControl = this.gridControl;
            resources.ApplyResources(this.gridViewInputs, "gridViewInputs");
            this.gridViewInputs.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewInputs.GroupSummary"))), resources.GetString("gridViewInputs.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewInputs.GroupSummary2"))), resources.GetString("gridViewInputs.GroupSummary3"))});
            this.gridViewInputs.Images = this.imageList_16x16;
            this.gridViewInputs.Name = "gridViewInputs";
            this.gridViewInputs.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewInputs.OptionsFind.AllowFindPanel = false;
            this.gridViewInputs.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewInputs.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridViewInputs_CustomColumnSort);
            // 
            // gridColumnInputNumber
            // 
            this.gridColumnInputNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnInputNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnInputNumber, "gridColumnInputNumber");
            this.gridColumnInputNumber.FieldName = "Number";
            this.gridColumnInputNumber.MinWidth = 30;
            this.gridColumnInputNumber.Name = "gridColumnInputNumber";
            this.gridColumnInputNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnInputNumber.OptionsColumn.FixedWidth = true;
            this.gridColumnInputNumber.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnInputName
            // 
            resources.ApplyResources(this.gridColumnInputName, "gridColumnInputName");
            this.gridColumnInputName.FieldName = "Name";
            this.gridColumnInputName.Name = "gridColumnInputName";
            this.gridColumnInputName.OptionsColumn.AllowEdit = false;
            this.gridColumnInputName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnInputAlarms
            // 
            resources.ApplyResources(this.gridColumnInputAlarms, "gridColumnInputAlarms");
            this.gridColumnInputAlarms.ColumnEdit = this.repositoryItemImageComboBoxInputAlarms;
            this.gridColumnInputAlarms.FieldName = "InputAlarms";
            this.gridColumnInputAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnInputAlarms.ImageOptions.Alignment")));
            this.gridColumnInputAlarms.Name = "gridColumnInputAlarms";
            this.gridColumnInputAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnInputAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnInputAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnInputAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnInputAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnInputAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxInputAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxInputAlarms, "repositoryItemImageComboBoxInputAlarms");
            this.repositoryItemImageComboBoxInputAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxInputAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxInputAlarms.Name = "repositoryItemImageComboBoxInputAlarms";
            this.repositoryItemImageComboBoxInputAlarms.SmallImages = this.imageList_16x16;
            // 
            // imageList_16x16
            // 
            this.imageList_16x16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageList_16x16.ImageStream")));
            resources.ApplyResources(this.imageList_16x16, "imageList_16x16");
            // 
            // gridColumnInputStateIndicator
            // 
            resources.ApplyResources(this.gridColumnInputStateIndicator, "gridColumnInputStateIndicator");
            this.gridColumnInputStateIndicator.ColumnEdit = this.repositoryItemImageComboBoxInputStateIndicator;
            this.gridColumnInputStateIndicator.FieldName = "StateIndicator";
            this.gridColumnInputStateIndicator.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnInputStateIndicator.ImageOptions.Alignment")));
            this.gridColumnInputStateIndicator.Name = "gridColumnInputStateIndicator";
            this.gridColumnInputStateIndicator.OptionsColumn.AllowEdit = false;
            this.gridColumnInputStateIndicator.OptionsColumn.AllowSize = false;
            this.gridColumnInputStateIndicator.OptionsColumn.FixedWidth = true;
            this.gridColumnInputStateIndicator.OptionsColumn.ShowCaption = false;
            this.gridColumnInputStateIndicator.OptionsFilter.AllowFilter = false;
            this.gridColumnInputStateIndicator.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxInputStateIndicator
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxInputStateIndicator, "repositoryItemImageComboBoxInputStateIndicator");
            this.repositoryItemImageComboBoxInputStateIndicator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxInputStateIndicator.Buttons"))))});
            this.repositoryItemImageComboBoxInputStateIndicator.Name = "repositoryItemImageComboBoxInputStateIndicator";
            this.repositoryItemImageComboBoxInputStateIndicator.SmallImages = this.imageList_16x16;
            // 
            // gridColumnInputState
            // 
            resources.ApplyResources(this.gridColumnInputState, "gridColumnInputState");
            this.gridColumnInputState.FieldName = "State";
            this.gridColumnInputState.Name = "gridColumnInputState";
            this.gridColumnInputState.OptionsColumn.AllowEdit = false;
            this.gridColumnInputState.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnInputValue
            // 
            resources.ApplyResources(this.gridColumnInputValue, "gridColumnInputValue");
            this.gridColumnInputValue.FieldName = "Value";
            this.gridColumnInputValue.Name = "gridColumnInputValue";
            this.gridColumnInputValue.OptionsColumn.AllowEdit = false;
            this.gridColumnInputValue.OptionsFilter.AllowFilter = false;
            this.gridColumnInputValue.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.virtualUnitListBindingSource;
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxArm,
            this.repositoryItemImageComboBoxAutotracking,
            this.repositoryItemImageComboBoxRegistrator,
            this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls,
            this.repositoryItemImageComboBoxTestVoiceCallFailAlarms,
            this.repositoryItemImageComboBoxExternalPowerAlarms,
            this.repositoryItemImageComboBoxGeoReceiverAlarm,
            this.repositoryItemImageComboBoxCaseOpenAlarms,
            this.repositoryItemImageComboBoxInputStateIndicator,
            this.repositoryItemImageComboBoxOutputStateIndicator,
            this.repositoryItemImageComboBoxPartitionArm,
            this.repositoryItemImageComboBoxPartitionAlarms,
            this.repositoryItemImageComboBoxVisualUnitType,
            this.repositoryItemImageComboBoxConnection,
            this.repositoryItemImageComboBoxAutopoll,
            this.repositoryItemImageComboBoxExistsOnSelectedMap,
            this.repositoryItemImageComboBoxInputAlarms,
            this.repositoryItemButtonEditConfigurationData,
            this.repositoryItemImageComboBoxInputsState,
            this.repositoryItemMemoEditResponsibleComments,
            this.repositoryItemImageComboBoxRemoteCommandsState,
            this.repositoryItemImageComboBoxBatteryAlarms,
            this.repositoryItemTextEditInputNState});
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridViewOutputs,
            this.gridViewPartitions,
            this.gridViewQueuedRemoteCommands,
            this.gridViewFailedRemoteCommands,
            this.layoutViewDeviceInfo,
            this.layoutViewConfigurationInfo,
            this.layoutViewResponsibles,
            this.gridViewGroups,
            this.gridViewInputs});
            this.gridControl.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControl_FocusedViewChanged);
            this.gridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
            this.gridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseMove);
            // 
            // virtualUnitListBindingSource
            // 
            this.virtualUnitListBindingSource.DataSource = typeof(RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization.VirtualUnitList);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNumber,
            this.gridColumnVisualUnitType,
            this.gridColumnName,
            this.gridColumnBalans,
            this.gridColumnArm,
            this.gridColumnAutotracking,
            this.gridColumnRegistrator,
            this.gridColumnInputsAlarmsAndAlarmCalls,
            this.gridColumnInputsState,
            this.gridColumnTestVoiceCallFailAlarms,
            this.gridColumnExternalPowerAlarms,
            this.gridColumnBatteryAlarms,
            this.gridColumnGeoReceiverAlarm,
            this.gridColumnCaseOpenAlarms,
            this.gridColumnExistsOnSelectedMap,
            this.gridColumnAutopoll,
            this.gridColumnRemoteCommandsState,
            this.gridColumnConnection});
            this.gridView.GridControl = this.gridControl;
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView.GroupSummary"))), resources.GetString("gridView.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView.GroupSummary2"))), resources.GetString("gridView.GroupSummary3"))});
            this.gridView.Images = this.imageList_16x16;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsFind.AllowFindPanel = false;
            this.gridView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gridView_CustomDrawColumnHeader);
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView_RowStyle);
            this.gridView.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gridView_FocusedRowObjectChanged);
            this.gridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridView_CustomColumnSort);
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnNumber, "gridColumnNumber");
            this.gridColumnNumber.FieldName = "Number";
            this.gridColumnNumber.MinWidth = 30;
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnNumber.OptionsColumn.AllowFocus = false;
            this.gridColumnNumber.OptionsColumn.FixedWidth = true;
            this.gridColumnNumber.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnVisualUnitType
            // 
            resources.ApplyResources(this.gridColumnVisualUnitType, "gridColumnVisualUnitType");
            this.gridColumnVisualUnitType.ColumnEdit = this.repositoryItemImageComboBoxVisualUnitType;
            this.gridColumnVisualUnitType.FieldName = "VisualUnitType";
            this.gridColumnVisualUnitType.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnVisualUnitType.ImageOptions.Alignment")));
            this.gridColumnVisualUnitType.Name = "gridColumnVisualUnitType";
            this.gridColumnVisualUnitType.OptionsColumn.AllowEdit = false;
            this.gridColumnVisualUnitType.OptionsColumn.AllowFocus = false;
            this.gridColumnVisualUnitType.OptionsColumn.AllowSize = false;
            this.gridColumnVisualUnitType.OptionsColumn.FixedWidth = true;
            this.gridColumnVisualUnitType.OptionsColumn.ShowCaption = false;
            this.gridColumnVisualUnitType.OptionsFilter.AllowFilter = false;
            this.gridColumnVisualUnitType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxVisualUnitType
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxVisualUnitType, "repositoryItemImageComboBoxVisualUnitType");
            this.repositoryItemImageComboBoxVisualUnitType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxVisualUnitType.Buttons"))))});
            this.repositoryItemImageComboBoxVisualUnitType.Name = "repositoryItemImageComboBoxVisualUnitType";
            this.repositoryItemImageComboBoxVisualUnitType.SmallImages = this.imageList_16x16;
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.OptionsColumn.AllowFocus = false;
            this.gridColumnName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnBalans
            // 
            resources.ApplyResources(this.gridColumnBalans, "gridColumnBalans");
            this.gridColumnBalans.FieldName = "Balans";
            this.gridColumnBalans.Name = "gridColumnBalans";
            this.gridColumnBalans.OptionsColumn.AllowEdit = false;
            this.gridColumnBalans.OptionsColumn.AllowFocus = false;
            this.gridColumnBalans.OptionsFilter.AllowFilter = false;
            this.gridColumnBalans.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnArm
            // 
            resources.ApplyResources(this.gridColumnArm, "gridColumnArm");
            this.gridColumnArm.ColumnEdit = this.repositoryItemImageComboBoxArm;
            this.gridColumnArm.FieldName = "Arm";
            this.gridColumnArm.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnArm.ImageOptions.Alignment")));
            this.gridColumnArm.Name = "gridColumnArm";
            this.gridColumnArm.OptionsColumn.AllowEdit = false;
            this.gridColumnArm.OptionsColumn.AllowFocus = false;
            this.gridColumnArm.OptionsColumn.AllowSize = false;
            this.gridColumnArm.OptionsColumn.FixedWidth = true;
            this.gridColumnArm.OptionsColumn.ShowCaption = false;
            this.gridColumnArm.OptionsFilter.AllowFilter = false;
            this.gridColumnArm.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxArm
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxArm, "repositoryItemImageComboBoxArm");
            this.repositoryItemImageComboBoxArm.Name = "repositoryItemImageComboBoxArm";
            this.repositoryItemImageComboBoxArm.SmallImages = this.imageList_16x16;
            // 
            // gridColumnAutotracking
            // 
            resources.ApplyResources(this.gridColumnAutotracking, "gridColumnAutotracking");
            this.gridColumnAutotracking.ColumnEdit = this.repositoryItemImageComboBoxAutotracking;
            this.gridColumnAutotracking.FieldName = "Autotracking";
            this.gridColumnAutotracking.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnAutotracking.ImageOptions.Alignment")));
            this.gridColumnAutotracking.Name = "gridColumnAutotracking";
            this.gridColumnAutotracking.OptionsColumn.AllowEdit = false;
            this.gridColumnAutotracking.OptionsColumn.AllowFocus = false;
            this.gridColumnAutotracking.OptionsColumn.AllowSize = false;
            this.gridColumnAutotracking.OptionsColumn.FixedWidth = true;
            this.gridColumnAutotracking.OptionsColumn.ShowCaption = false;
            this.gridColumnAutotracking.OptionsFilter.AllowFilter = false;
            this.gridColumnAutotracking.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxAutotracking
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxAutotracking, "repositoryItemImageComboBoxAutotracking");
            this.repositoryItemImageComboBoxAutotracking.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxAutotracking.Buttons"))))});
            this.repositoryItemImageComboBoxAutotracking.Name = "repositoryItemImageComboBoxAutotracking";
            this.repositoryItemImageComboBoxAutotracking.SmallImages = this.imageList_16x16;
            // 
            // gridColumnRegistrator
            // 
            resources.ApplyResources(this.gridColumnRegistrator, "gridColumnRegistrator");
            this.gridColumnRegistrator.ColumnEdit = this.repositoryItemImageComboBoxRegistrator;
            this.gridColumnRegistrator.FieldName = "Registrator";
            this.gridColumnRegistrator.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnRegistrator.ImageOptions.Alignment")));
            this.gridColumnRegistrator.Name = "gridColumnRegistrator";
            this.gridColumnRegistrator.OptionsColumn.AllowEdit = false;
            this.gridColumnRegistrator.OptionsColumn.AllowFocus = false;
            this.gridColumnRegistrator.OptionsColumn.AllowSize = false;
            this.gridColumnRegistrator.OptionsColumn.FixedWidth = true;
            this.gridColumnRegistrator.OptionsColumn.ShowCaption = false;
            this.gridColumnRegistrator.OptionsFilter.AllowFilter = false;
            this.gridColumnRegistrator.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxRegistrator
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxRegistrator, "repositoryItemImageComboBoxRegistrator");
            this.repositoryItemImageComboBoxRegistrator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxRegistrator.Buttons"))))});
            this.repositoryItemImageComboBoxRegistrator.Name = "repositoryItemImageComboBoxRegistrator";
            this.repositoryItemImageComboBoxRegistrator.SmallImages = this.imageList_16x16;
            // 
            // gridColumnInputsAlarmsAndAlarmCalls
            // 
            resources.ApplyResources(this.gridColumnInputsAlarmsAndAlarmCalls, "gridColumnInputsAlarmsAndAlarmCalls");
            this.gridColumnInputsAlarmsAndAlarmCalls.ColumnEdit = this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls;
            this.gridColumnInputsAlarmsAndAlarmCalls.FieldName = "InputsAlarmsAndAlarmCalls";
            this.gridColumnInputsAlarmsAndAlarmCalls.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnInputsAlarmsAndAlarmCalls.ImageOptions.Alignment")));
            this.gridColumnInputsAlarmsAndAlarmCalls.Name = "gridColumnInputsAlarmsAndAlarmCalls";
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsColumn.AllowEdit = false;
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsColumn.AllowFocus = false;
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsColumn.AllowSize = false;
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsColumn.FixedWidth = true;
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsColumn.ShowCaption = false;
            this.gridColumnInputsAlarmsAndAlarmCalls.OptionsFilter.AllowFilter = false;
            this.gridColumnInputsAlarmsAndAlarmCalls.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls, "repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls");
            this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Buttons"))))});
            this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Name = "repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls";
            this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.SmallImages = this.imageList_16x16;
            // 
            // gridColumnInputsState
            // 
            resources.ApplyResources(this.gridColumnInputsState, "gridColumnInputsState");
            this.gridColumnInputsState.ColumnEdit = this.repositoryItemImageComboBoxInputsState;
            this.gridColumnInputsState.FieldName = "InputsState";
            this.gridColumnInputsState.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnInputsState.ImageOptions.Alignment")));
            this.gridColumnInputsState.Name = "gridColumnInputsState";
            this.gridColumnInputsState.OptionsColumn.AllowEdit = false;
            this.gridColumnInputsState.OptionsColumn.AllowFocus = false;
            this.gridColumnInputsState.OptionsColumn.AllowSize = false;
            this.gridColumnInputsState.OptionsColumn.FixedWidth = true;
            this.gridColumnInputsState.OptionsColumn.ShowCaption = false;
            this.gridColumnInputsState.OptionsFilter.AllowFilter = false;
            this.gridColumnInputsState.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxInputsState
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxInputsState, "repositoryItemImageComboBoxInputsState");
            this.repositoryItemImageComboBoxInputsState.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxInputsState.Buttons"))))});
            this.repositoryItemImageComboBoxInputsState.Name = "repositoryItemImageComboBoxInputsState";
            this.repositoryItemImageComboBoxInputsState.SmallImages = this.imageList_16x16;
            // 
            // gridColumnTestVoiceCallFailAlarms
            // 
            resources.ApplyResources(this.gridColumnTestVoiceCallFailAlarms, "gridColumnTestVoiceCallFailAlarms");
            this.gridColumnTestVoiceCallFailAlarms.ColumnEdit = this.repositoryItemImageComboBoxTestVoiceCallFailAlarms;
            this.gridColumnTestVoiceCallFailAlarms.FieldName = "TestVoiceCallFailAlarm";
            this.gridColumnTestVoiceCallFailAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnTestVoiceCallFailAlarms.ImageOptions.Alignment")));
            this.gridColumnTestVoiceCallFailAlarms.Name = "gridColumnTestVoiceCallFailAlarms";
            this.gridColumnTestVoiceCallFailAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnTestVoiceCallFailAlarms.OptionsColumn.AllowFocus = false;
            this.gridColumnTestVoiceCallFailAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnTestVoiceCallFailAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnTestVoiceCallFailAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnTestVoiceCallFailAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnTestVoiceCallFailAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxTestVoiceCallFailAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxTestVoiceCallFailAlarms, "repositoryItemImageComboBoxTestVoiceCallFailAlarms");
            this.repositoryItemImageComboBoxTestVoiceCallFailAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxTestVoiceCallFailAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxTestVoiceCallFailAlarms.Name = "repositoryItemImageComboBoxTestVoiceCallFailAlarms";
            this.repositoryItemImageComboBoxTestVoiceCallFailAlarms.SmallImages = this.imageList_16x16;
            // 
            // gridColumnExternalPowerAlarms
            // 
            resources.ApplyResources(this.gridColumnExternalPowerAlarms, "gridColumnExternalPowerAlarms");
            this.gridColumnExternalPowerAlarms.ColumnEdit = this.repositoryItemImageComboBoxExternalPowerAlarms;
            this.gridColumnExternalPowerAlarms.FieldName = "ExternalPowerAlarms";
            this.gridColumnExternalPowerAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnExternalPowerAlarms.ImageOptions.Alignment")));
            this.gridColumnExternalPowerAlarms.Name = "gridColumnExternalPowerAlarms";
            this.gridColumnExternalPowerAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnExternalPowerAlarms.OptionsColumn.AllowFocus = false;
            this.gridColumnExternalPowerAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnExternalPowerAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnExternalPowerAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnExternalPowerAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnExternalPowerAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxExternalPowerAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxExternalPowerAlarms, "repositoryItemImageComboBoxExternalPowerAlarms");
            this.repositoryItemImageComboBoxExternalPowerAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxExternalPowerAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxExternalPowerAlarms.Name = "repositoryItemImageComboBoxExternalPowerAlarms";
            this.repositoryItemImageComboBoxExternalPowerAlarms.SmallImages = this.imageList_16x16;
            // 
            // gridColumnBatteryAlarms
            // 
            resources.ApplyResources(this.gridColumnBatteryAlarms, "gridColumnBatteryAlarms");
            this.gridColumnBatteryAlarms.ColumnEdit = this.repositoryItemImageComboBoxBatteryAlarms;
            this.gridColumnBatteryAlarms.FieldName = "BatteryAlarms";
            this.gridColumnBatteryAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnBatteryAlarms.ImageOptions.Alignment")));
            this.gridColumnBatteryAlarms.Name = "gridColumnBatteryAlarms";
            this.gridColumnBatteryAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnBatteryAlarms.OptionsColumn.AllowFocus = false;
            this.gridColumnBatteryAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnBatteryAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnBatteryAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnBatteryAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnBatteryAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxBatteryAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxBatteryAlarms, "repositoryItemImageComboBoxBatteryAlarms");
            this.repositoryItemImageComboBoxBatteryAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxBatteryAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxBatteryAlarms.Name = "repositoryItemImageComboBoxBatteryAlarms";
            this.repositoryItemImageComboBoxBatteryAlarms.SmallImages = this.imageList_16x16;
            // 
            // gridColumnGeoReceiverAlarm
            // 
            resources.ApplyResources(this.gridColumnGeoReceiverAlarm, "gridColumnGeoReceiverAlarm");
            this.gridColumnGeoReceiverAlarm.ColumnEdit = this.repositoryItemImageComboBoxGeoReceiverAlarm;
            this.gridColumnGeoReceiverAlarm.FieldName = "GeoReceiverAlarm";
            this.gridColumnGeoReceiverAlarm.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnGeoReceiverAlarm.ImageOptions.Alignment")));
            this.gridColumnGeoReceiverAlarm.Name = "gridColumnGeoReceiverAlarm";
            this.gridColumnGeoReceiverAlarm.OptionsColumn.AllowEdit = false;
            this.gridColumnGeoReceiverAlarm.OptionsColumn.AllowFocus = false;
            this.gridColumnGeoReceiverAlarm.OptionsColumn.AllowSize = false;
            this.gridColumnGeoReceiverAlarm.OptionsColumn.FixedWidth = true;
            this.gridColumnGeoReceiverAlarm.OptionsColumn.ShowCaption = false;
            this.gridColumnGeoReceiverAlarm.OptionsFilter.AllowFilter = false;
            this.gridColumnGeoReceiverAlarm.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxGeoReceiverAlarm
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxGeoReceiverAlarm, "repositoryItemImageComboBoxGeoReceiverAlarm");
            this.repositoryItemImageComboBoxGeoReceiverAlarm.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxGeoReceiverAlarm.Buttons"))))});
            this.repositoryItemImageComboBoxGeoReceiverAlarm.Name = "repositoryItemImageComboBoxGeoReceiverAlarm";
            this.repositoryItemImageComboBoxGeoReceiverAlarm.SmallImages = this.imageList_16x16;
            // 
            // gridColumnCaseOpenAlarms
            // 
            resources.ApplyResources(this.gridColumnCaseOpenAlarms, "gridColumnCaseOpenAlarms");
            this.gridColumnCaseOpenAlarms.ColumnEdit = this.repositoryItemImageComboBoxCaseOpenAlarms;
            this.gridColumnCaseOpenAlarms.FieldName = "CaseOpenAlarms";
            this.gridColumnCaseOpenAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnCaseOpenAlarms.ImageOptions.Alignment")));
            this.gridColumnCaseOpenAlarms.Name = "gridColumnCaseOpenAlarms";
            this.gridColumnCaseOpenAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnCaseOpenAlarms.OptionsColumn.AllowFocus = false;
            this.gridColumnCaseOpenAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnCaseOpenAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnCaseOpenAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnCaseOpenAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnCaseOpenAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxCaseOpenAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxCaseOpenAlarms, "repositoryItemImageComboBoxCaseOpenAlarms");
            this.repositoryItemImageComboBoxCaseOpenAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxCaseOpenAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxCaseOpenAlarms.Name = "repositoryItemImageComboBoxCaseOpenAlarms";
            this.repositoryItemImageComboBoxCaseOpenAlarms.SmallImages = this.imageList_16x16;
            // 
            // gridColumnExistsOnSelectedMap
            // 
            resources.ApplyResources(this.gridColumnExistsOnSelectedMap, "gridColumnExistsOnSelectedMap");
            this.gridColumnExistsOnSelectedMap.ColumnEdit = this.repositoryItemImageComboBoxExistsOnSelectedMap;
            this.gridColumnExistsOnSelectedMap.FieldName = "ExistsOnSelectedMap";
            this.gridColumnExistsOnSelectedMap.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnExistsOnSelectedMap.ImageOptions.Alignment")));
            this.gridColumnExistsOnSelectedMap.Name = "gridColumnExistsOnSelectedMap";
            this.gridColumnExistsOnSelectedMap.OptionsColumn.AllowEdit = false;
            this.gridColumnExistsOnSelectedMap.OptionsColumn.AllowFocus = false;
            this.gridColumnExistsOnSelectedMap.OptionsColumn.AllowSize = false;
            this.gridColumnExistsOnSelectedMap.OptionsColumn.FixedWidth = true;
            this.gridColumnExistsOnSelectedMap.OptionsColumn.ShowCaption = false;
            this.gridColumnExistsOnSelectedMap.OptionsFilter.AllowFilter = false;
            this.gridColumnExistsOnSelectedMap.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxExistsOnSelectedMap
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxExistsOnSelectedMap, "repositoryItemImageComboBoxExistsOnSelectedMap");
            this.repositoryItemImageComboBoxExistsOnSelectedMap.Name = "repositoryItemImageComboBoxExistsOnSelectedMap";
            this.repositoryItemImageComboBoxExistsOnSelectedMap.SmallImages = this.imageList_16x16;
            // 
            // gridColumnAutopoll
            // 
            resources.ApplyResources(this.gridColumnAutopoll, "gridColumnAutopoll");
            this.gridColumnAutopoll.ColumnEdit = this.repositoryItemImageComboBoxAutopoll;
            this.gridColumnAutopoll.FieldName = "Autopoll";
            this.gridColumnAutopoll.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnAutopoll.ImageOptions.Alignment")));
            this.gridColumnAutopoll.Name = "gridColumnAutopoll";
            this.gridColumnAutopoll.OptionsColumn.AllowEdit = false;
            this.gridColumnAutopoll.OptionsColumn.AllowFocus = false;
            this.gridColumnAutopoll.OptionsColumn.AllowSize = false;
            this.gridColumnAutopoll.OptionsColumn.FixedWidth = true;
            this.gridColumnAutopoll.OptionsColumn.ShowCaption = false;
            this.gridColumnAutopoll.OptionsFilter.AllowFilter = false;
            this.gridColumnAutopoll.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxAutopoll
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxAutopoll, "repositoryItemImageComboBoxAutopoll");
            this.repositoryItemImageComboBoxAutopoll.Name = "repositoryItemImageComboBoxAutopoll";
            this.repositoryItemImageComboBoxAutopoll.SmallImages = this.imageList_16x16;
            // 
            // gridColumnRemoteCommandsState
            // 
            resources.ApplyResources(this.gridColumnRemoteCommandsState, "gridColumnRemoteCommandsState");
            this.gridColumnRemoteCommandsState.ColumnEdit = this.repositoryItemImageComboBoxRemoteCommandsState;
            this.gridColumnRemoteCommandsState.FieldName = "CommandsState";
            this.gridColumnRemoteCommandsState.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnRemoteCommandsState.ImageOptions.Alignment")));
            this.gridColumnRemoteCommandsState.Name = "gridColumnRemoteCommandsState";
            this.gridColumnRemoteCommandsState.OptionsColumn.AllowEdit = false;
            this.gridColumnRemoteCommandsState.OptionsColumn.AllowFocus = false;
            this.gridColumnRemoteCommandsState.OptionsColumn.AllowSize = false;
            this.gridColumnRemoteCommandsState.OptionsColumn.FixedWidth = true;
            this.gridColumnRemoteCommandsState.OptionsColumn.ShowCaption = false;
            this.gridColumnRemoteCommandsState.OptionsFilter.AllowFilter = false;
            this.gridColumnRemoteCommandsState.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxRemoteCommandsState
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxRemoteCommandsState, "repositoryItemImageComboBoxRemoteCommandsState");
            this.repositoryItemImageComboBoxRemoteCommandsState.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxRemoteCommandsState.Buttons"))))});
            this.repositoryItemImageComboBoxRemoteCommandsState.Name = "repositoryItemImageComboBoxRemoteCommandsState";
            this.repositoryItemImageComboBoxRemoteCommandsState.SmallImages = this.imageList_16x16;
            // 
            // gridColumnConnection
            // 
            resources.ApplyResources(this.gridColumnConnection, "gridColumnConnection");
            this.gridColumnConnection.ColumnEdit = this.repositoryItemImageComboBoxConnection;
            this.gridColumnConnection.FieldName = "Connection";
            this.gridColumnConnection.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnConnection.ImageOptions.Alignment")));
            this.gridColumnConnection.Name = "gridColumnConnection";
            this.gridColumnConnection.OptionsColumn.AllowEdit = false;
            this.gridColumnConnection.OptionsColumn.AllowFocus = false;
            this.gridColumnConnection.OptionsColumn.FixedWidth = true;
            this.gridColumnConnection.OptionsColumn.ShowCaption = false;
            this.gridColumnConnection.OptionsFilter.AllowFilter = false;
            this.gridColumnConnection.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxConnection
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxConnection, "repositoryItemImageComboBoxConnection");
            this.repositoryItemImageComboBoxConnection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxConnection.Buttons"))))});
            this.repositoryItemImageComboBoxConnection.Name = "repositoryItemImageComboBoxConnection";
            this.repositoryItemImageComboBoxConnection.SmallImages = this.imageList_16x16;
            // 
            // repositoryItemImageComboBoxOutputStateIndicator
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxOutputStateIndicator, "repositoryItemImageComboBoxOutputStateIndicator");
            this.repositoryItemImageComboBoxOutputStateIndicator.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxOutputStateIndicator.Buttons"))))});
            this.repositoryItemImageComboBoxOutputStateIndicator.Name = "repositoryItemImageComboBoxOutputStateIndicator";
            this.repositoryItemImageComboBoxOutputStateIndicator.SmallImages = this.imageList_16x16;
            // 
            // repositoryItemImageComboBoxPartitionArm
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxPartitionArm, "repositoryItemImageComboBoxPartitionArm");
            this.repositoryItemImageComboBoxPartitionArm.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxPartitionArm.Buttons"))))});
            this.repositoryItemImageComboBoxPartitionArm.Name = "repositoryItemImageComboBoxPartitionArm";
            this.repositoryItemImageComboBoxPartitionArm.SmallImages = this.imageList_16x16;
            // 
            // repositoryItemImageComboBoxPartitionAlarms
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxPartitionAlarms, "repositoryItemImageComboBoxPartitionAlarms");
            this.repositoryItemImageComboBoxPartitionAlarms.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxPartitionAlarms.Buttons"))))});
            this.repositoryItemImageComboBoxPartitionAlarms.Name = "repositoryItemImageComboBoxPartitionAlarms";
            this.repositoryItemImageComboBoxPartitionAlarms.SmallImages = this.imageList_16x16;
            // 
            // repositoryItemButtonEditConfigurationData
            // 
            resources.ApplyResources(this.repositoryItemButtonEditConfigurationData, "repositoryItemButtonEditConfigurationData");
            this.repositoryItemButtonEditConfigurationData.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditConfigurationData.Name = "repositoryItemButtonEditConfigurationData";
            this.repositoryItemButtonEditConfigurationData.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditConfigurationData_ButtonClick);
            // 
            // repositoryItemMemoEditResponsibleComments
            // 
            this.repositoryItemMemoEditResponsibleComments.Name = "repositoryItemMemoEditResponsibleComments";
            // 
            // repositoryItemTextEditInputNState
            // 
            resources.ApplyResources(this.repositoryItemTextEditInputNState, "repositoryItemTextEditInputNState");
            this.repositoryItemTextEditInputNState.Name = "repositoryItemTextEditInputNState";
            // 
            // gridViewOutputs
            // 
            this.gridViewOutputs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnOutputNumber,
            this.gridColumnOutputName,
            this.gridColumnOutputStateIndicator,
            this.gridColumnOutputState});
            this.gridViewOutputs.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewOutputs.GridControl = this.gridControl;
            resources.ApplyResources(this.gridViewOutputs, "gridViewOutputs");
            this.gridViewOutputs.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewOutputs.GroupSummary"))), resources.GetString("gridViewOutputs.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewOutputs.GroupSummary2"))), resources.GetString("gridViewOutputs.GroupSummary3"))});
            this.gridViewOutputs.Images = this.imageList_16x16;
            this.gridViewOutputs.Name = "gridViewOutputs";
            this.gridViewOutputs.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewOutputs.OptionsFind.AllowFindPanel = false;
            this.gridViewOutputs.OptionsSelection.EnableAppearanceFocusedCell = false;
            // 
            // gridColumnOutputNumber
            // 
            this.gridColumnOutputNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnOutputNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnOutputNumber, "gridColumnOutputNumber");
            this.gridColumnOutputNumber.FieldName = "Number";
            this.gridColumnOutputNumber.MinWidth = 30;
            this.gridColumnOutputNumber.Name = "gridColumnOutputNumber";
            this.gridColumnOutputNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnOutputNumber.OptionsColumn.FixedWidth = true;
            this.gridColumnOutputNumber.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnOutputName
            // 
            resources.ApplyResources(this.gridColumnOutputName, "gridColumnOutputName");
            this.gridColumnOutputName.FieldName = "Name";
            this.gridColumnOutputName.Name = "gridColumnOutputName";
            this.gridColumnOutputName.OptionsColumn.AllowEdit = false;
            this.gridColumnOutputName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnOutputStateIndicator
            // 
            resources.ApplyResources(this.gridColumnOutputStateIndicator, "gridColumnOutputStateIndicator");
            this.gridColumnOutputStateIndicator.ColumnEdit = this.repositoryItemImageComboBoxOutputStateIndicator;
            this.gridColumnOutputStateIndicator.FieldName = "StateIndicator";
            this.gridColumnOutputStateIndicator.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnOutputStateIndicator.ImageOptions.Alignment")));
            this.gridColumnOutputStateIndicator.Name = "gridColumnOutputStateIndicator";
            this.gridColumnOutputStateIndicator.OptionsColumn.AllowEdit = false;
            this.gridColumnOutputStateIndicator.OptionsColumn.AllowSize = false;
            this.gridColumnOutputStateIndicator.OptionsColumn.FixedWidth = true;
            this.gridColumnOutputStateIndicator.OptionsColumn.ShowCaption = false;
            this.gridColumnOutputStateIndicator.OptionsFilter.AllowFilter = false;
            this.gridColumnOutputStateIndicator.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumnOutputState
            // 
            resources.ApplyResources(this.gridColumnOutputState, "gridColumnOutputState");
            this.gridColumnOutputState.FieldName = "State";
            this.gridColumnOutputState.Name = "gridColumnOutputState";
            this.gridColumnOutputState.OptionsColumn.AllowEdit = false;
            this.gridColumnOutputState.OptionsFilter.AllowFilter = false;
            // 
            // gridViewPartitions
            // 
            this.gridViewPartitions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnPartitionNumber,
            this.gridColumnPartitionName,
            this.gridColumnPartitionArm,
            this.gridColumnPartitionAlarms});
            this.gridViewPartitions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewPartitions.GridControl = this.gridControl;
            resources.ApplyResources(this.gridViewPartitions, "gridViewPartitions");
            this.gridViewPartitions.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewPartitions.GroupSummary"))), resources.GetString("gridViewPartitions.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewPartitions.GroupSummary2"))), resources.GetString("gridViewPartitions.GroupSummary3"))});
            this.gridViewPartitions.Images = this.imageList_16x16;
            this.gridViewPartitions.Name = "gridViewPartitions";
            this.gridViewPartitions.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewPartitions.OptionsFind.AllowFindPanel = false;
            this.gridViewPartitions.OptionsSelection.EnableAppearanceFocusedCell = false;
            // 
            // gridColumnPartitionNumber
            // 
            this.gridColumnPartitionNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnPartitionNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnPartitionNumber, "gridColumnPartitionNumber");
            this.gridColumnPartitionNumber.FieldName = "Number";
            this.gridColumnPartitionNumber.MinWidth = 30;
            this.gridColumnPartitionNumber.Name = "gridColumnPartitionNumber";
            this.gridColumnPartitionNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnPartitionNumber.OptionsColumn.FixedWidth = true;
            this.gridColumnPartitionNumber.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnPartitionName
            // 
            resources.ApplyResources(this.gridColumnPartitionName, "gridColumnPartitionName");
            this.gridColumnPartitionName.FieldName = "Name";
            this.gridColumnPartitionName.Name = "gridColumnPartitionName";
            this.gridColumnPartitionName.OptionsColumn.AllowEdit = false;
            this.gridColumnPartitionName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnPartitionArm
            // 
            resources.ApplyResources(this.gridColumnPartitionArm, "gridColumnPartitionArm");
            this.gridColumnPartitionArm.ColumnEdit = this.repositoryItemImageComboBoxPartitionArm;
            this.gridColumnPartitionArm.FieldName = "Arm";
            this.gridColumnPartitionArm.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnPartitionArm.ImageOptions.Alignment")));
            this.gridColumnPartitionArm.Name = "gridColumnPartitionArm";
            this.gridColumnPartitionArm.OptionsColumn.AllowEdit = false;
            this.gridColumnPartitionArm.OptionsColumn.AllowSize = false;
            this.gridColumnPartitionArm.OptionsColumn.FixedWidth = true;
            this.gridColumnPartitionArm.OptionsColumn.ShowCaption = false;
            this.gridColumnPartitionArm.OptionsFilter.AllowFilter = false;
            this.gridColumnPartitionArm.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumnPartitionAlarms
            // 
            resources.ApplyResources(this.gridColumnPartitionAlarms, "gridColumnPartitionAlarms");
            this.gridColumnPartitionAlarms.ColumnEdit = this.repositoryItemImageComboBoxPartitionAlarms;
            this.gridColumnPartitionAlarms.FieldName = "PartitionAlarms";
            this.gridColumnPartitionAlarms.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnPartitionAlarms.ImageOptions.Alignment")));
            this.gridColumnPartitionAlarms.Name = "gridColumnPartitionAlarms";
            this.gridColumnPartitionAlarms.OptionsColumn.AllowEdit = false;
            this.gridColumnPartitionAlarms.OptionsColumn.AllowSize = false;
            this.gridColumnPartitionAlarms.OptionsColumn.FixedWidth = true;
            this.gridColumnPartitionAlarms.OptionsColumn.ShowCaption = false;
            this.gridColumnPartitionAlarms.OptionsFilter.AllowFilter = false;
            this.gridColumnPartitionAlarms.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridViewQueuedRemoteCommands
            // 
            this.gridViewQueuedRemoteCommands.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnQueuedRemoteCommandDescription,
            this.gridColumnQueuedRemoteCommandTransport,
            this.gridColumnQueuedRemoteCommandState});
            this.gridViewQueuedRemoteCommands.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewQueuedRemoteCommands.GridControl = this.gridControl;
            resources.ApplyResources(this.gridViewQueuedRemoteCommands, "gridViewQueuedRemoteCommands");
            this.gridViewQueuedRemoteCommands.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewQueuedRemoteCommands.GroupSummary"))), resources.GetString("gridViewQueuedRemoteCommands.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewQueuedRemoteCommands.GroupSummary2"))), resources.GetString("gridViewQueuedRemoteCommands.GroupSummary3"))});
            this.gridViewQueuedRemoteCommands.Images = this.imageList_16x16;
            this.gridViewQueuedRemoteCommands.Name = "gridViewQueuedRemoteCommands";
            this.gridViewQueuedRemoteCommands.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewQueuedRemoteCommands.OptionsFind.AllowFindPanel = false;
            this.gridViewQueuedRemoteCommands.OptionsSelection.EnableAppearanceFocusedCell = false;
            // 
            // gridColumnQueuedRemoteCommandDescription
            // 
            resources.ApplyResources(this.gridColumnQueuedRemoteCommandDescription, "gridColumnQueuedRemoteCommandDescription");
            this.gridColumnQueuedRemoteCommandDescription.FieldName = "Description";
            this.gridColumnQueuedRemoteCommandDescription.Name = "gridColumnQueuedRemoteCommandDescription";
            this.gridColumnQueuedRemoteCommandDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnQueuedRemoteCommandDescription.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnQueuedRemoteCommandTransport
            // 
            resources.ApplyResources(this.gridColumnQueuedRemoteCommandTransport, "gridColumnQueuedRemoteCommandTransport");
            this.gridColumnQueuedRemoteCommandTransport.FieldName = "Transport";
            this.gridColumnQueuedRemoteCommandTransport.Name = "gridColumnQueuedRemoteCommandTransport";
            this.gridColumnQueuedRemoteCommandTransport.OptionsColumn.AllowEdit = false;
            this.gridColumnQueuedRemoteCommandTransport.OptionsColumn.FixedWidth = true;
            this.gridColumnQueuedRemoteCommandTransport.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnQueuedRemoteCommandState
            // 
            resources.ApplyResources(this.gridColumnQueuedRemoteCommandState, "gridColumnQueuedRemoteCommandState");
            this.gridColumnQueuedRemoteCommandState.FieldName = "CommandState";
            this.gridColumnQueuedRemoteCommandState.Name = "gridColumnQueuedRemoteCommandState";
            this.gridColumnQueuedRemoteCommandState.OptionsColumn.AllowEdit = false;
            this.gridColumnQueuedRemoteCommandState.OptionsFilter.AllowFilter = false;
            // 
            // gridViewFailedRemoteCommands
            // 
            this.gridViewFailedRemoteCommands.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnFailedRemoteCommandDescription,
            this.gridColumnFailedRemoteCommandTransport,
            this.gridColumnFailedRemoteCommandState});
            this.gridViewFailedRemoteCommands.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewFailedRemoteCommands.GridControl = this.gridControl;
            resources.ApplyResources(this.gridViewFailedRemoteCommands, "gridViewFailedRemoteCommands");
            this.gridViewFailedRemoteCommands.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewFailedRemoteCommands.GroupSummary"))), resources.GetString("gridViewFailedRemoteCommands.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewFailedRemoteCommands.GroupSummary2"))), resources.GetString("gridViewFailedRemoteCommands.GroupSummary3"))});
            this.gridViewFailedRemoteCommands.Images = this.imageList_16x16;
            this.gridViewFailedRemoteCommands.Name = "gridViewFailedRemoteCommands";
            this.gridViewFailedRemoteCommands.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewFailedRemoteCommands.OptionsFind.AllowFindPanel = false;
            this.gridViewFailedRemoteCommands.OptionsSelection.EnableAppearanceFocusedCell = false;
            // 
            // gridColumnFailedRemoteCommandDescription
            // 
            resources.ApplyResources(this.gridColumnFailedRemoteCommandDescription, "gridColumnFailedRemoteCommandDescription");
            this.gridColumnFailedRemoteCommandDescription.FieldName = "Description";
            this.gridColumnFailedRemoteCommandDescription.Name = "gridColumnFailedRemoteCommandDescription";
            this.gridColumnFailedRemoteCommandDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnFailedRemoteCommandDescription.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnFailedRemoteCommandTransport
            // 
            resources.ApplyResources(this.gridColumnFailedRemoteCommandTransport, "gridColumnFailedRemoteCommandTransport");
            this.gridColumnFailedRemoteCommandTransport.FieldName = "Transport";
            this.gridColumnFailedRemoteCommandTransport.Name = "gridColumnFailedRemoteCommandTransport";
            this.gridColumnFailedRemoteCommandTransport.OptionsColumn.AllowEdit = false;
            this.gridColumnFailedRemoteCommandTransport.OptionsColumn.FixedWidth = true;
            this.gridColumnFailedRemoteCommandTransport.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnFailedRemoteCommandState
            // 
            resources.ApplyResources(this.gridColumnFailedRemoteCommandState, "gridColumnFailedRemoteCommandState");
            this.gridColumnFailedRemoteCommandState.FieldName = "CommandState";
            this.gridColumnFailedRemoteCommandState.Name = "gridColumnFailedRemoteCommandState";
            this.gridColumnFailedRemoteCommandState.OptionsColumn.AllowEdit = false;
            this.gridColumnFailedRemoteCommandState.OptionsFilter.AllowFilter = false;
            // 
            // layoutViewDeviceInfo
            // 
            this.layoutViewDeviceInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.gridColumnReceiveTime,
            this.gridColumnDeviceType,
            this.gridColumnDeviceModification,
            this.gridColumnHardwareVersion,
            this.gridColumnFirmwareVersion,
            this.gridColumnBootLoaderVersion,
            this.gridColumnFirmwareBuildDate,
            this.gridColumnCountryCode,
            this.gridColumnSerialNumber,
            this.gridColumnImei});
            this.layoutViewDeviceInfo.GridControl = this.gridControl;
            this.layoutViewDeviceInfo.Name = "layoutViewDeviceInfo";
            this.layoutViewDeviceInfo.OptionsBehavior.ScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.layoutViewDeviceInfo.OptionsCustomization.AllowFilter = false;
            this.layoutViewDeviceInfo.OptionsCustomization.AllowSort = false;
            this.layoutViewDeviceInfo.OptionsFind.AllowFindPanel = false;
            this.layoutViewDeviceInfo.OptionsSingleRecordMode.CardAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Default;
            this.layoutViewDeviceInfo.OptionsSingleRecordMode.StretchCardToViewWidth = true;
            this.layoutViewDeviceInfo.OptionsView.ShowCardCaption = false;
            this.layoutViewDeviceInfo.OptionsView.ShowCardExpandButton = false;
            this.layoutViewDeviceInfo.OptionsView.ShowHeaderPanel = false;
            this.layoutViewDeviceInfo.TemplateCard = this.layoutViewCard1;
            resources.ApplyResources(this.layoutViewDeviceInfo, "layoutViewDeviceInfo");
            // 
            // gridColumnReceiveTime
            // 
            resources.ApplyResources(this.gridColumnReceiveTime, "gridColumnReceiveTime");
            this.gridColumnReceiveTime.FieldName = "ReceiveTime";
            this.gridColumnReceiveTime.LayoutViewField = this.layoutViewField_gridColumnReceiveTime;
            this.gridColumnReceiveTime.Name = "gridColumnReceiveTime";
            // 
            // layoutViewField_gridColumnReceiveTime
            // 
            this.layoutViewField_gridColumnReceiveTime.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnReceiveTime.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_gridColumnReceiveTime.Name = "layoutViewField_gridColumnReceiveTime";
            this.layoutViewField_gridColumnReceiveTime.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnReceiveTime.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnDeviceType
            // 
            resources.ApplyResources(this.gridColumnDeviceType, "gridColumnDeviceType");
            this.gridColumnDeviceType.FieldName = "DeviceType";
            this.gridColumnDeviceType.LayoutViewField = this.layoutViewField_gridColumnDeviceType;
            this.gridColumnDeviceType.Name = "gridColumnDeviceType";
            // 
            // layoutViewField_gridColumnDeviceType
            // 
            this.layoutViewField_gridColumnDeviceType.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnDeviceType.Location = new System.Drawing.Point(0, 20);
            this.layoutViewField_gridColumnDeviceType.Name = "layoutViewField_gridColumnDeviceType";
            this.layoutViewField_gridColumnDeviceType.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnDeviceType.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnDeviceModification
            // 
            resources.ApplyResources(this.gridColumnDeviceModification, "gridColumnDeviceModification");
            this.gridColumnDeviceModification.FieldName = "DeviceModification";
            this.gridColumnDeviceModification.LayoutViewField = this.layoutViewField_gridColumnDeviceModification;
            this.gridColumnDeviceModification.Name = "gridColumnDeviceModification";
            // 
            // layoutViewField_gridColumnDeviceModification
            // 
            this.layoutViewField_gridColumnDeviceModification.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnDeviceModification.Location = new System.Drawing.Point(0, 40);
            this.layoutViewField_gridColumnDeviceModification.Name = "layoutViewField_gridColumnDeviceModification";
            this.layoutViewField_gridColumnDeviceModification.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnDeviceModification.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnHardwareVersion
            // 
            resources.ApplyResources(this.gridColumnHardwareVersion, "gridColumnHardwareVersion");
            this.gridColumnHardwareVersion.FieldName = "HardwareVersion";
            this.gridColumnHardwareVersion.LayoutViewField = this.layoutViewField_gridColumnHardwareVersion;
            this.gridColumnHardwareVersion.Name = "gridColumnHardwareVersion";
            // 
            // layoutViewField_gridColumnHardwareVersion
            // 
            this.layoutViewField_gridColumnHardwareVersion.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnHardwareVersion.Location = new System.Drawing.Point(0, 60);
            this.layoutViewField_gridColumnHardwareVersion.Name = "layoutViewField_gridColumnHardwareVersion";
            this.layoutViewField_gridColumnHardwareVersion.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnHardwareVersion.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnFirmwareVersion
            // 
            resources.ApplyResources(this.gridColumnFirmwareVersion, "gridColumnFirmwareVersion");
            this.gridColumnFirmwareVersion.FieldName = "FirmwareVersion";
            this.gridColumnFirmwareVersion.LayoutViewField = this.layoutViewField_gridColumnFirmwareVersion;
            this.gridColumnFirmwareVersion.Name = "gridColumnFirmwareVersion";
            // 
            // layoutViewField_gridColumnFirmwareVersion
            // 
            this.layoutViewField_gridColumnFirmwareVersion.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnFirmwareVersion.Location = new System.Drawing.Point(0, 80);
            this.layoutViewField_gridColumnFirmwareVersion.Name = "layoutViewField_gridColumnFirmwareVersion";
            this.layoutViewField_gridColumnFirmwareVersion.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnFirmwareVersion.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnBootLoaderVersion
            // 
            resources.ApplyResources(this.gridColumnBootLoaderVersion, "gridColumnBootLoaderVersion");
            this.gridColumnBootLoaderVersion.FieldName = "BootLoaderVersion";
            this.gridColumnBootLoaderVersion.LayoutViewField = this.layoutViewField_gridColumnBootLoaderVersion;
            this.gridColumnBootLoaderVersion.Name = "gridColumnBootLoaderVersion";
            // 
            // layoutViewField_gridColumnBootLoaderVersion
            // 
            this.layoutViewField_gridColumnBootLoaderVersion.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnBootLoaderVersion.Location = new System.Drawing.Point(0, 100);
            this.layoutViewField_gridColumnBootLoaderVersion.Name = "layoutViewField_gridColumnBootLoaderVersion";
            this.layoutViewField_gridColumnBootLoaderVersion.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnBootLoaderVersion.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnFirmwareBuildDate
            // 
            resources.ApplyResources(this.gridColumnFirmwareBuildDate, "gridColumnFirmwareBuildDate");
            this.gridColumnFirmwareBuildDate.FieldName = "FirmwareBuildDate";
            this.gridColumnFirmwareBuildDate.LayoutViewField = this.layoutViewField_gridColumnFirmwareBuildDate;
            this.gridColumnFirmwareBuildDate.Name = "gridColumnFirmwareBuildDate";
            // 
            // layoutViewField_gridColumnFirmwareBuildDate
            // 
            this.layoutViewField_gridColumnFirmwareBuildDate.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnFirmwareBuildDate.Location = new System.Drawing.Point(0, 120);
            this.layoutViewField_gridColumnFirmwareBuildDate.Name = "layoutViewField_gridColumnFirmwareBuildDate";
            this.layoutViewField_gridColumnFirmwareBuildDate.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnFirmwareBuildDate.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnCountryCode
            // 
            resources.ApplyResources(this.gridColumnCountryCode, "gridColumnCountryCode");
            this.gridColumnCountryCode.FieldName = "CountryCode";
            this.gridColumnCountryCode.LayoutViewField = this.layoutViewField_gridColumnCountryCode;
            this.gridColumnCountryCode.Name = "gridColumnCountryCode";
            // 
            // layoutViewField_gridColumnCountryCode
            // 
            this.layoutViewField_gridColumnCountryCode.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnCountryCode.Location = new System.Drawing.Point(0, 140);
            this.layoutViewField_gridColumnCountryCode.Name = "layoutViewField_gridColumnCountryCode";
            this.layoutViewField_gridColumnCountryCode.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnCountryCode.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnSerialNumber
            // 
            resources.ApplyResources(this.gridColumnSerialNumber, "gridColumnSerialNumber");
            this.gridColumnSerialNumber.FieldName = "SerialNumber";
            this.gridColumnSerialNumber.LayoutViewField = this.layoutViewField_gridColumnSerialNumber;
            this.gridColumnSerialNumber.Name = "gridColumnSerialNumber";
            // 
            // layoutViewField_gridColumnSerialNumber
            // 
            this.layoutViewField_gridColumnSerialNumber.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnSerialNumber.Location = new System.Drawing.Point(0, 160);
            this.layoutViewField_gridColumnSerialNumber.Name = "layoutViewField_gridColumnSerialNumber";
            this.layoutViewField_gridColumnSerialNumber.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnSerialNumber.TextSize = new System.Drawing.Size(100, 13);
            // 
            // gridColumnImei
            // 
            resources.ApplyResources(this.gridColumnImei, "gridColumnImei");
            this.gridColumnImei.FieldName = "IMEI";
            this.gridColumnImei.LayoutViewField = this.layoutViewField_gridColumnImei;
            this.gridColumnImei.Name = "gridColumnImei";
            // 
            // layoutViewField_gridColumnImei
            // 
            this.layoutViewField_gridColumnImei.EditorPreferredWidth = 94;
            this.layoutViewField_gridColumnImei.Location = new System.Drawing.Point(0, 180);
            this.layoutViewField_gridColumnImei.Name = "layoutViewField_gridColumnImei";
            this.layoutViewField_gridColumnImei.Size = new System.Drawing.Size(203, 20);
            this.layoutViewField_gridColumnImei.TextSize = new System.Drawing.Size(100, 13);
            // 
            // layoutViewCard1
            // 
            resources.ApplyResources(this.layoutViewCard1, "layoutViewCard1");
            this.layoutViewCard1.GroupBordersVisible = false;
            this.layoutViewCard1.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_gridColumnReceiveTime,
            this.layoutViewField_gridColumnDeviceType,
            this.layoutViewField_gridColumnDeviceModification,
            this.layoutViewField_gridColumnHardwareVersion,
            this.layoutViewField_gridColumnFirmwareVersion,
            this.layoutViewField_gridColumnBootLoaderVersion,
            this.layoutViewField_gridColumnFirmwareBuildDate,
            this.layoutViewField_gridColumnCountryCode,
            this.layoutViewField_gridColumnSerialNumber,
            this.layoutViewField_gridColumnImei});
            this.layoutViewCard1.Name = "layoutViewCard1";
            this.layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
            // 
            // layoutViewConfigurationInfo
            // 
            this.layoutViewConfigurationInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.colConfigurationReceiveTime,
            this.colConfigurationData});
            this.layoutViewConfigurationInfo.GridControl = this.gridControl;
            this.layoutViewConfigurationInfo.Name = "layoutViewConfigurationInfo";
            this.layoutViewConfigurationInfo.OptionsBehavior.ScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.layoutViewConfigurationInfo.OptionsCustomization.AllowFilter = false;
            this.layoutViewConfigurationInfo.OptionsCustomization.AllowSort = false;
            this.layoutViewConfigurationInfo.OptionsFind.AllowFindPanel = false;
            this.layoutViewConfigurationInfo.OptionsSingleRecordMode.CardAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Default;
            this.layoutViewConfigurationInfo.OptionsSingleRecordMode.StretchCardToViewWidth = true;
            this.layoutViewConfigurationInfo.OptionsView.ShowCardCaption = false;
            this.layoutViewConfigurationInfo.OptionsView.ShowCardExpandButton = false;
            this.layoutViewConfigurationInfo.OptionsView.ShowHeaderPanel = false;
            this.layoutViewConfigurationInfo.TemplateCard = this.layoutViewCard2;
            resources.ApplyResources(this.layoutViewConfigurationInfo, "layoutViewConfigurationInfo");
            // 
            // colConfigurationReceiveTime
            // 
            resources.ApplyResources(this.colConfigurationReceiveTime, "colConfigurationReceiveTime");
            this.colConfigurationReceiveTime.FieldName = "ReceiveTime";
            this.colConfigurationReceiveTime.LayoutViewField = this.layoutViewField_colConfigurationReceiveTime;
            this.colConfigurationReceiveTime.Name = "colConfigurationReceiveTime";
            // 
            // layoutViewField_colConfigurationReceiveTime
            // 
            this.layoutViewField_colConfigurationReceiveTime.EditorPreferredWidth = 128;
            this.layoutViewField_colConfigurationReceiveTime.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_colConfigurationReceiveTime.Name = "layoutViewField_colConfigurationReceiveTime";
            this.layoutViewField_colConfigurationReceiveTime.Size = new System.Drawing.Size(203, 24);
            this.layoutViewField_colConfigurationReceiveTime.TextSize = new System.Drawing.Size(67, 13);
            // 
            // colConfigurationData
            // 
            resources.ApplyResources(this.colConfigurationData, "colConfigurationData");
            this.colConfigurationData.ColumnEdit = this.repositoryItemButtonEditConfigurationData;
            this.colConfigurationData.FieldName = "Data";
            this.colConfigurationData.LayoutViewField = this.layoutViewField_colConfigurationData;
            this.colConfigurationData.Name = "colConfigurationData";
            this.colConfigurationData.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // layoutViewField_colConfigurationData
            // 
            this.layoutViewField_colConfigurationData.EditorPreferredWidth = 128;
            this.layoutViewField_colConfigurationData.Location = new System.Drawing.Point(0, 24);
            this.layoutViewField_colConfigurationData.Name = "layoutViewField_colConfigurationData";
            this.layoutViewField_colConfigurationData.Size = new System.Drawing.Size(203, 24);
            this.layoutViewField_colConfigurationData.TextSize = new System.Drawing.Size(67, 13);
            // 
            // layoutViewCard2
            // 
            this.layoutViewCard2.GroupBordersVisible = false;
            this.layoutViewCard2.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_colConfigurationReceiveTime,
            this.layoutViewField_colConfigurationData});
            this.layoutViewCard2.Name = "layoutViewTemplateCard";
            // 
            // layoutViewResponsibles
            // 
            resources.ApplyResources(this.layoutViewResponsibles, "layoutViewResponsibles");
            this.layoutViewResponsibles.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.colResponsibleFullName,
            this.colResponsibleMobile,
            this.colResponsiblePhone,
            this.colResponsibleAddress,
            this.colResponsibleComments});
            this.layoutViewResponsibles.GridControl = this.gridControl;
            this.layoutViewResponsibles.Name = "layoutViewResponsibles";
            this.layoutViewResponsibles.OptionsBehavior.AllowRuntimeCustomization = false;
            this.layoutViewResponsibles.OptionsCustomization.AllowFilter = false;
            this.layoutViewResponsibles.OptionsCustomization.AllowSort = false;
            this.layoutViewResponsibles.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Carousel;
            this.layoutViewResponsibles.TemplateCard = this.layoutViewCard3;
            // 
            // colResponsibleFullName
            // 
            resources.ApplyResources(this.colResponsibleFullName, "colResponsibleFullName");
            this.colResponsibleFullName.FieldName = "FullName";
            this.colResponsibleFullName.LayoutViewField = this.layoutViewField_colResponsibleFullName;
            this.colResponsibleFullName.Name = "colResponsibleFullName";
            // 
            // layoutViewField_colResponsibleFullName
            // 
            this.layoutViewField_colResponsibleFullName.EditorPreferredWidth = 146;
            this.layoutViewField_colResponsibleFullName.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_colResponsibleFullName.Name = "layoutViewField_colResponsibleFullName";
            this.layoutViewField_colResponsibleFullName.Size = new System.Drawing.Size(208, 24);
            this.layoutViewField_colResponsibleFullName.TextSize = new System.Drawing.Size(54, 13);
            // 
            // colResponsibleMobile
            // 
            resources.ApplyResources(this.colResponsibleMobile, "colResponsibleMobile");
            this.colResponsibleMobile.FieldName = "Mobile";
            this.colResponsibleMobile.LayoutViewField = this.layoutViewField_colResponsibleMobile;
            this.colResponsibleMobile.Name = "colResponsibleMobile";
            // 
            // layoutViewField_colResponsibleMobile
            // 
            this.layoutViewField_colResponsibleMobile.EditorPreferredWidth = 145;
            this.layoutViewField_colResponsibleMobile.Location = new System.Drawing.Point(0, 24);
            this.layoutViewField_colResponsibleMobile.Name = "layoutViewField_colResponsibleMobile";
            this.layoutViewField_colResponsibleMobile.Size = new System.Drawing.Size(208, 24);
            this.layoutViewField_colResponsibleMobile.TextSize = new System.Drawing.Size(54, 13);
            // 
            // colResponsiblePhone
            // 
            resources.ApplyResources(this.colResponsiblePhone, "colResponsiblePhone");
            this.colResponsiblePhone.FieldName = "Phone";
            this.colResponsiblePhone.LayoutViewField = this.layoutViewField_colResponsiblePhone;
            this.colResponsiblePhone.Name = "colResponsiblePhone";
            // 
            // layoutViewField_colResponsiblePhone
            // 
            this.layoutViewField_colResponsiblePhone.EditorPreferredWidth = 145;
            this.layoutViewField_colResponsiblePhone.Location = new System.Drawing.Point(0, 48);
            this.layoutViewField_colResponsiblePhone.Name = "layoutViewField_colResponsiblePhone";
            this.layoutViewField_colResponsiblePhone.Size = new System.Drawing.Size(208, 24);
            this.layoutViewField_colResponsiblePhone.TextSize = new System.Drawing.Size(54, 13);
            // 
            // colResponsibleAddress
            // 
            resources.ApplyResources(this.colResponsibleAddress, "colResponsibleAddress");
            this.colResponsibleAddress.FieldName = "Address";
            this.colResponsibleAddress.LayoutViewField = this.layoutViewField_colResponsibleAddress;
            this.colResponsibleAddress.Name = "colResponsibleAddress";
            // 
            // layoutViewField_colResponsibleAddress
            // 
            this.layoutViewField_colResponsibleAddress.EditorPreferredWidth = 145;
            this.layoutViewField_colResponsibleAddress.Location = new System.Drawing.Point(0, 72);
            this.layoutViewField_colResponsibleAddress.Name = "layoutViewField_colResponsibleAddress";
            this.layoutViewField_colResponsibleAddress.Size = new System.Drawing.Size(208, 24);
            this.layoutViewField_colResponsibleAddress.TextSize = new System.Drawing.Size(54, 13);
            // 
            // colResponsibleComments
            // 
            this.colResponsibleComments.AppearanceHeader.Options.UseTextOptions = true;
            this.colResponsibleComments.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.colResponsibleComments, "colResponsibleComments");
            this.colResponsibleComments.ColumnEdit = this.repositoryItemMemoEditResponsibleComments;
            this.colResponsibleComments.FieldName = "Comments";
            this.colResponsibleComments.LayoutViewField = this.layoutViewField_colResponsibleComments;
            this.colResponsibleComments.Name = "colResponsibleComments";
            // 
            // layoutViewField_colResponsibleComments
            // 
            this.layoutViewField_colResponsibleComments.EditorPreferredWidth = 141;
            this.layoutViewField_colResponsibleComments.Location = new System.Drawing.Point(0, 96);
            this.layoutViewField_colResponsibleComments.Name = "layoutViewField_colResponsibleComments";
            this.layoutViewField_colResponsibleComments.Size = new System.Drawing.Size(208, 21);
            this.layoutViewField_colResponsibleComments.TextSize = new System.Drawing.Size(54, 13);
            // 
            // layoutViewCard3
            // 
            this.layoutViewCard3.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_colResponsibleFullName,
            this.layoutViewField_colResponsibleMobile,
            this.layoutViewField_colResponsiblePhone,
            this.layoutViewField_colResponsibleAddress,
            this.layoutViewField_colResponsibleComments});
            this.layoutViewCard3.Name = "layoutViewCard3";
            // 
            // gridViewGroups
            // 
            this.gridViewGroups.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnGroupName});
            this.gridViewGroups.GridControl = this.gridControl;
            this.gridViewGroups.Name = "gridViewGroups";
            this.gridViewGroups.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewGroups.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewGroups.OptionsDetail.ShowDetailTabs = false;
            this.gridViewGroups.OptionsFind.AllowFindPanel = false;
            this.gridViewGroups.OptionsView.ShowGroupPanel = false;
            this.gridViewGroups.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gridViewGroups_FocusedRowObjectChanged);
            // 
            // gridColumnGroupName
            // 
            resources.ApplyResources(this.gridColumnGroupName, "gridColumnGroupName");
            this.gridColumnGroupName.FieldName = "Name";
            this.gridColumnGroupName.Name = "gridColumnGroupName";
            this.gridColumnGroupName.OptionsColumn.AllowEdit = false;
            this.gridColumnGroupName.OptionsFilter.AllowFilter = false;
            // 
            // saveFileDialogConfiguration
            // 
            this.saveFileDialogConfiguration.DefaultExt = "cnt";
            resources.ApplyResources(this.saveFileDialogConfiguration, "saveFileDialogConfiguration");
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemUnits,
            this.barButtonItemGroups,
            this.barButtonItemInputs1,
            this.barButtonItemInputs2,
            this.barButtonItemOutputs});
            this.barManager.MaxItemId = 5;
            // 
            // bar
            // 
            this.bar.BarName = "Tools";
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUnits),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemGroups),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemInputs1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemInputs2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOutputs)});
            resources.ApplyResources(this.bar, "bar");
            // 
            // barButtonItemUnits
            // 
            this.barButtonItemUnits.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemUnits, "barButtonItemUnits");
            this.barButtonItemUnits.GroupIndex = 1;
            this.barButtonItemUnits.Id = 0;
            this.barButtonItemUnits.Name = "barButtonItemUnits";
            this.barButtonItemUnits.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUnits_ItemClick);
            // 
            // barButtonItemGroups
            // 
            this.barButtonItemGroups.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemGroups, "barButtonItemGroups");
            this.barButtonItemGroups.GroupIndex = 1;
            this.barButtonItemGroups.Id = 1;
            this.barButtonItemGroups.Name = "barButtonItemGroups";
            this.barButtonItemGroups.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemGroups_ItemClick);
            // 
            // barButtonItemInputs1
            // 
            resources.ApplyResources(this.barButtonItemInputs1, "barButtonItemInputs1");
            this.barButtonItemInputs1.Id = 2;
            this.barButtonItemInputs1.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barButtonItemInputs1.ItemAppearance.Normal.Font")));
            this.barButtonItemInputs1.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemInputs1.Name = "barButtonItemInputs1";
            this.barButtonItemInputs1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemInputs1_ItemClick);
            // 
            // barButtonItemInputs2
            // 
            resources.ApplyResources(this.barButtonItemInputs2, "barButtonItemInputs2");
            this.barButtonItemInputs2.Id = 3;
            this.barButtonItemInputs2.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barButtonItemInputs2.ItemAppearance.Normal.Font")));
            this.barButtonItemInputs2.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemInputs2.Name = "barButtonItemInputs2";
            this.barButtonItemInputs2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemInputs2_ItemClick);
            // 
            // barButtonItemOutputs
            // 
            resources.ApplyResources(this.barButtonItemOutputs, "barButtonItemOutputs");
            this.barButtonItemOutputs.Id = 4;
            this.barButtonItemOutputs.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barButtonItemOutputs.ItemAppearance.Normal.Font")));
            this.barButtonItemOutputs.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemOutputs.Name = "barButtonItemOutputs";
            this.barButtonItemOutputs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOutputs_ItemClick);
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
            // GridViewExplorer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GridViewExplorer";
            ((System.ComponentModel.ISupportInitialize)(this.gridViewInputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputStateIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.virtualUnitListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxVisualUnitType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxArm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxAutotracking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRegistrator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxInputsState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxTestVoiceCallFailAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxExternalPowerAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxBatteryAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxGeoReceiverAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCaseOpenAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxExistsOnSelectedMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxAutopoll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRemoteCommandsState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxOutputStateIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPartitionArm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPartitionAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditConfigurationData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditResponsibleComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditInputNState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOutputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPartitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewQueuedRemoteCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFailedRemoteCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewDeviceInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnReceiveTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnDeviceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnDeviceModification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnHardwareVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnFirmwareVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnBootLoaderVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnFirmwareBuildDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnCountryCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnSerialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_gridColumnImei)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewConfigurationInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colConfigurationReceiveTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colConfigurationData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewResponsibles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleFullName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsiblePhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colResponsibleComments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
