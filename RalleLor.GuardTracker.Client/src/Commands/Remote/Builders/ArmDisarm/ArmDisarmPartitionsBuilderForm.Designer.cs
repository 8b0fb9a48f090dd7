namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm
{
	partial class ArmDisarmPartitionsBuilderForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArmDisarmPartitionsBuilderForm));
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.virtualControlPartitionListBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.gridView = new RalleLor.GuardTracker.Client.Utils.NonValidatedGridView();
			this.gridColumnNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnArm = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBoxArm = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imageList_16x16 = new DevExpress.Utils.ImageCollection(this.components);
			this.gridColumnCommand = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBoxCommand = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.simpleButtonResetAll = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonDisarmAll = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonArmAll = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.virtualControlPartitionListBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxArm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCommand)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControlCommon
			// 
			this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelControlCommon.Appearance.BackColor")));
			this.panelControlCommon.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.panelControlCommon, "panelControlCommon");
			// 
			// gridControl
			// 
			resources.ApplyResources(this.gridControl, "gridControl");
			this.gridControl.DataSource = this.virtualControlPartitionListBindingSource;
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemImageComboBoxCommand,
				this.repositoryItemImageComboBoxArm});
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridView});
			// 
			// virtualControlPartitionListBindingSource
			// 
			this.virtualControlPartitionListBindingSource.DataSource = typeof(RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm.PartitionVirtualization.VirtualArmDisarmPartitionList);
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.gridColumnNumber,
				this.gridColumnName,
				this.gridColumnArm,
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
			this.gridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView_CustomColumnDisplayText);
			// 
			// gridColumnNumber
			// 
			this.gridColumnNumber.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.gridColumnNumber, "gridColumnNumber");
			this.gridColumnNumber.FieldName = "Number";
			this.gridColumnNumber.Name = "gridColumnNumber";
			this.gridColumnNumber.OptionsColumn.AllowEdit = false;
			this.gridColumnNumber.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnName
			// 
			resources.ApplyResources(this.gridColumnName, "gridColumnName");
			this.gridColumnName.FieldName = "Name";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnArm
			// 
			resources.ApplyResources(this.gridColumnArm, "gridColumnArm");
			this.gridColumnArm.ColumnEdit = this.repositoryItemImageComboBoxArm;
			this.gridColumnArm.FieldName = "Arm";
			this.gridColumnArm.Name = "gridColumnArm";
			this.gridColumnArm.OptionsColumn.AllowEdit = false;
			this.gridColumnArm.OptionsColumn.AllowSize = false;
			this.gridColumnArm.OptionsColumn.FixedWidth = true;
			this.gridColumnArm.OptionsColumn.ReadOnly = true;
			this.gridColumnArm.OptionsColumn.ShowCaption = false;
			this.gridColumnArm.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// repositoryItemImageComboBoxArm
			// 
			resources.ApplyResources(this.repositoryItemImageComboBoxArm, "repositoryItemImageComboBoxArm");
			this.repositoryItemImageComboBoxArm.Name = "repositoryItemImageComboBoxArm";
			this.repositoryItemImageComboBoxArm.SmallImages = this.imageList_16x16;
			// 
			// imageList_16x16
			// 
			this.imageList_16x16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageList_16x16.ImageStream")));
			resources.ApplyResources(this.imageList_16x16, "imageList_16x16");
			// 
			// gridColumnCommand
			// 
			resources.ApplyResources(this.gridColumnCommand, "gridColumnCommand");
			this.gridColumnCommand.ColumnEdit = this.repositoryItemImageComboBoxCommand;
			this.gridColumnCommand.FieldName = "Command";
			this.gridColumnCommand.Name = "gridColumnCommand";
			// 
			// repositoryItemImageComboBoxCommand
			// 
			resources.ApplyResources(this.repositoryItemImageComboBoxCommand, "repositoryItemImageComboBoxCommand");
			this.repositoryItemImageComboBoxCommand.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxCommand.Buttons"))))});
			this.repositoryItemImageComboBoxCommand.Name = "repositoryItemImageComboBoxCommand";
			this.repositoryItemImageComboBoxCommand.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemImageComboBoxCommand_QueryPopUp);
			this.repositoryItemImageComboBoxCommand.EditValueChanged += new System.EventHandler(this.repositoryItemImageComboBoxCommand_EditValueChanged);
			// 
			// simpleButtonResetAll
			// 
			resources.ApplyResources(this.simpleButtonResetAll, "simpleButtonResetAll");
			this.simpleButtonResetAll.Name = "simpleButtonResetAll";
			this.simpleButtonResetAll.Click += new System.EventHandler(this.simpleButtonResetAll_Click);
			// 
			// simpleButtonDisarmAll
			// 
			resources.ApplyResources(this.simpleButtonDisarmAll, "simpleButtonDisarmAll");
			this.simpleButtonDisarmAll.Name = "simpleButtonDisarmAll";
			this.simpleButtonDisarmAll.Click += new System.EventHandler(this.simpleButtonDisarmAll_Click);
			// 
			// simpleButtonArmAll
			// 
			resources.ApplyResources(this.simpleButtonArmAll, "simpleButtonArmAll");
			this.simpleButtonArmAll.Name = "simpleButtonArmAll";
			this.simpleButtonArmAll.Click += new System.EventHandler(this.simpleButtonArmAll_Click);
			// 
			// ArmDisarmPartitionsBuilderForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.simpleButtonArmAll);
			this.Controls.Add(this.simpleButtonDisarmAll);
			this.Controls.Add(this.gridControl);
			this.Controls.Add(this.simpleButtonResetAll);
			this.Name = "ArmDisarmPartitionsBuilderForm";
			this.Controls.SetChildIndex(this.panelControlCommon, 0);
			this.Controls.SetChildIndex(this.simpleButtonResetAll, 0);
			this.Controls.SetChildIndex(this.gridControl, 0);
			this.Controls.SetChildIndex(this.simpleButtonDisarmAll, 0);
			this.Controls.SetChildIndex(this.simpleButtonArmAll, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.virtualControlPartitionListBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxArm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageList_16x16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCommand)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnArm;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnCommand;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxCommand;
		private System.Windows.Forms.BindingSource virtualControlPartitionListBindingSource;
		private DevExpress.Utils.ImageCollection imageList_16x16;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxArm;
		private RalleLor.GuardTracker.Client.Utils.NonValidatedGridView gridView;
		private DevExpress.XtraEditors.SimpleButton simpleButtonResetAll;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDisarmAll;
		private DevExpress.XtraEditors.SimpleButton simpleButtonArmAll;
	}
}
