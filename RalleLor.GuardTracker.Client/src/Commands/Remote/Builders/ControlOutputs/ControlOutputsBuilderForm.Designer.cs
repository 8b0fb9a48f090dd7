namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs
{
    partial class ControlOutputsBuilderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ControlOutputsBuilderForm));
            this.checkBoxRequestState = new DevExpress.XtraEditors.CheckEdit ();
            this.gridControl = new DevExpress.XtraGrid.GridControl ();
            this.virtualControlOutputListBindingSource = new System.Windows.Forms.BindingSource (this.components);
            this.gridView = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView ();
            this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn ();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn ();
            this.gridColumnStateIndicator = new DevExpress.XtraGrid.Columns.GridColumn ();
            this.repositoryItemImageComboBoxStateIndicator = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ();
            this.imageList_16x16 = new DevExpress.Utils.ImageCollection (this.components);
            this.gridColumnState = new DevExpress.XtraGrid.Columns.GridColumn ();
            this.gridColumnCommand = new DevExpress.XtraGrid.Columns.GridColumn ();
            this.repositoryItemImageComboBoxCommand = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ();
            this.simpleButtonOnAll = new DevExpress.XtraEditors.SimpleButton ();
            this.simpleButtonOffAll = new DevExpress.XtraEditors.SimpleButton ();
            this.simpleButtonResetAll = new DevExpress.XtraEditors.SimpleButton ();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRequestState.Properties)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.virtualControlOutputListBindingSource)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxStateIndicator)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCommand)).BeginInit ();
            this.SuspendLayout ();
            // 
            // panelControlCommon
            // 
            this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject ("panelControlCommon.Appearance.BackColor")));
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources (this.panelControlCommon, "panelControlCommon");
            // 
            // checkBoxRequestState
            // 
            resources.ApplyResources (this.checkBoxRequestState, "checkBoxRequestState");
            this.checkBoxRequestState.Name = "checkBoxRequestState";
            this.checkBoxRequestState.Properties.AutoWidth = true;
            this.checkBoxRequestState.Properties.Caption = resources.GetString ("checkBoxRequestState.Properties.Caption");
            this.checkBoxRequestState.CheckedChanged += new System.EventHandler (this.checkBoxRequestState_CheckedChanged);
            // 
            // gridControl
            // 
            resources.ApplyResources (this.gridControl, "gridControl");
            this.gridControl.DataSource = this.virtualControlOutputListBindingSource;
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange (new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxCommand,
            this.repositoryItemImageComboBoxStateIndicator});
            this.gridControl.ViewCollection.AddRange (new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // virtualControlOutputListBindingSource
            // 
            this.virtualControlOutputListBindingSource.DataSource = typeof (RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs.OutputVirtualization.VirtualControlOutputList);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange (new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNumber,
            this.gridColumnName,
            this.gridColumnStateIndicator,
            this.gridColumnState,
            this.gridColumnCommand});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Images = this.imageList_16x16;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsFind.AllowFindPanel = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler (this.gridView_CustomColumnDisplayText);
            // 
            // gridColumnNumber
            // 
            this.gridColumnNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources (this.gridColumnNumber, "gridColumnNumber");
            this.gridColumnNumber.FieldName = "Number";
            this.gridColumnNumber.Name = "gridColumnNumber";
            this.gridColumnNumber.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnName
            // 
            resources.ApplyResources (this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnStateIndicator
            // 
            resources.ApplyResources (this.gridColumnStateIndicator, "gridColumnStateIndicator");
            this.gridColumnStateIndicator.ColumnEdit = this.repositoryItemImageComboBoxStateIndicator;
            this.gridColumnStateIndicator.FieldName = "StateIndicator";
            this.gridColumnStateIndicator.Name = "gridColumnStateIndicator";
            this.gridColumnStateIndicator.OptionsColumn.AllowEdit = false;
            this.gridColumnStateIndicator.OptionsColumn.AllowSize = false;
            this.gridColumnStateIndicator.OptionsColumn.FixedWidth = true;
            this.gridColumnStateIndicator.OptionsColumn.ReadOnly = true;
            this.gridColumnStateIndicator.OptionsColumn.ShowCaption = false;
            this.gridColumnStateIndicator.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemImageComboBoxStateIndicator
            // 
            resources.ApplyResources (this.repositoryItemImageComboBoxStateIndicator, "repositoryItemImageComboBoxStateIndicator");
            this.repositoryItemImageComboBoxStateIndicator.Name = "repositoryItemImageComboBoxStateIndicator";
            this.repositoryItemImageComboBoxStateIndicator.SmallImages = this.imageList_16x16;
            // 
            // imageList_16x16
            // 
            this.imageList_16x16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject ("imageList_16x16.ImageStream")));
            resources.ApplyResources (this.imageList_16x16, "imageList_16x16");
            // 
            // gridColumnState
            // 
            resources.ApplyResources (this.gridColumnState, "gridColumnState");
            this.gridColumnState.FieldName = "State";
            this.gridColumnState.Name = "gridColumnState";
            this.gridColumnState.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnCommand
            // 
            resources.ApplyResources (this.gridColumnCommand, "gridColumnCommand");
            this.gridColumnCommand.ColumnEdit = this.repositoryItemImageComboBoxCommand;
            this.gridColumnCommand.FieldName = "Command";
            this.gridColumnCommand.Name = "gridColumnCommand";
            // 
            // repositoryItemImageComboBoxCommand
            // 
            resources.ApplyResources (this.repositoryItemImageComboBoxCommand, "repositoryItemImageComboBoxCommand");
            this.repositoryItemImageComboBoxCommand.Buttons.AddRange (new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton (((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject ("repositoryItemImageComboBoxCommand.Buttons"))))});
            this.repositoryItemImageComboBoxCommand.Name = "repositoryItemImageComboBoxCommand";
            this.repositoryItemImageComboBoxCommand.QueryPopUp += new System.ComponentModel.CancelEventHandler (this.repositoryItemImageComboBoxCommand_QueryPopUp);
            this.repositoryItemImageComboBoxCommand.EditValueChanged += new System.EventHandler (this.repositoryItemImageComboBoxCommand_EditValueChanged);
            // 
            // simpleButtonOnAll
            // 
            resources.ApplyResources (this.simpleButtonOnAll, "simpleButtonOnAll");
            this.simpleButtonOnAll.Name = "simpleButtonOnAll";
            this.simpleButtonOnAll.Click += new System.EventHandler (this.simpleButtonOnAll_Click);
            // 
            // simpleButtonOffAll
            // 
            resources.ApplyResources (this.simpleButtonOffAll, "simpleButtonOffAll");
            this.simpleButtonOffAll.Name = "simpleButtonOffAll";
            this.simpleButtonOffAll.Click += new System.EventHandler (this.simpleButtonOffAll_Click);
            // 
            // simpleButtonResetAll
            // 
            resources.ApplyResources (this.simpleButtonResetAll, "simpleButtonResetAll");
            this.simpleButtonResetAll.Name = "simpleButtonResetAll";
            this.simpleButtonResetAll.Click += new System.EventHandler (this.simpleButtonResetAll_Click);
            // 
            // ControlOutputsBuilderForm
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.simpleButtonOnAll);
            this.Controls.Add (this.simpleButtonOffAll);
            this.Controls.Add (this.simpleButtonResetAll);
            this.Controls.Add (this.gridControl);
            this.Controls.Add (this.checkBoxRequestState);
            this.Name = "ControlOutputsBuilderForm";
            this.Controls.SetChildIndex (this.panelControlCommon, 0);
            this.Controls.SetChildIndex (this.checkBoxRequestState, 0);
            this.Controls.SetChildIndex (this.gridControl, 0);
            this.Controls.SetChildIndex (this.simpleButtonResetAll, 0);
            this.Controls.SetChildIndex (this.simpleButtonOffAll, 0);
            this.Controls.SetChildIndex (this.simpleButtonOnAll, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRequestState.Properties)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.virtualControlOutputListBindingSource)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxStateIndicator)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCommand)).EndInit ();
            this.ResumeLayout (false);
        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkBoxRequestState;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxCommand;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnState;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCommand;
        private System.Windows.Forms.BindingSource virtualControlOutputListBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStateIndicator;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxStateIndicator;
        private DevExpress.Utils.ImageCollection imageList_16x16;
        private RalleLor.GuardTracker.Client.Utils.NonValidatedGridView gridView;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOnAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOffAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonResetAll;
    }
}
