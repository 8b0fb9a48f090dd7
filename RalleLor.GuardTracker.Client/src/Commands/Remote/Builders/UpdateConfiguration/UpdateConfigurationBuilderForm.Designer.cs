namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration
{
	partial class UpdateConfigurationBuilderForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateConfigurationBuilderForm));
            this.vGridControl = new DevExpress.XtraVerticalGrid.VGridControl();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rowInfoSource = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowConfigurationVersion = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.simpleButtonOpenFile = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlCommon
            // 
            this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelControlCommon.Appearance.BackColor")));
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.panelControlCommon, "panelControlCommon");
            // 
            // vGridControl
            // 
            resources.ApplyResources(this.vGridControl, "vGridControl");
            this.vGridControl.DataSource = this.bindingSource;
            this.vGridControl.Name = "vGridControl";
            this.vGridControl.OptionsBehavior.ResizeHeaderPanel = false;
            this.vGridControl.OptionsBehavior.ResizeRowHeaders = false;
            this.vGridControl.OptionsBehavior.ResizeRowValues = false;
            this.vGridControl.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowInfoSource,
            this.rowConfigurationVersion});
            this.vGridControl.CustomDrawRowHeaderCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventHandler(this.vGridControl_CustomDrawRowHeaderCell);
            this.vGridControl.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.vGridControl_CustomDrawRowValueCell);
            this.vGridControl.LeftVisibleRecordChanged += new DevExpress.XtraVerticalGrid.Events.IndexChangedEventHandler(this.vGridControl_LeftVisibleRecordChanged);
            this.vGridControl.SizeChanged += new System.EventHandler(this.vGridControl_SizeChanged);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization.VirtualConfigurationVisualInfoList);
            // 
            // rowInfoSource
            // 
            resources.ApplyResources(this.rowInfoSource, "rowInfoSource");
            this.rowInfoSource.OptionsRow.AllowFocus = false;
            this.rowInfoSource.Properties.FieldName = "InfoSource";
            this.rowInfoSource.Properties.ReadOnly = ((System.Nullable<bool>)(resources.GetObject("rowInfoSource.Properties.ReadOnly")));
            // 
            // rowConfigurationVersion
            // 
            resources.ApplyResources(this.rowConfigurationVersion, "rowConfigurationVersion");
            this.rowConfigurationVersion.Properties.Caption = resources.GetString("rowConfigurationVersion.Properties.Caption");
            this.rowConfigurationVersion.Properties.FieldName = "ConfigurationVersion";
            this.rowConfigurationVersion.Properties.ReadOnly = ((System.Nullable<bool>)(resources.GetObject("rowConfigurationVersion.Properties.ReadOnly")));
            // 
            // simpleButtonOpenFile
            // 
            resources.ApplyResources(this.simpleButtonOpenFile, "simpleButtonOpenFile");
            this.simpleButtonOpenFile.Name = "simpleButtonOpenFile";
            this.simpleButtonOpenFile.Click += new System.EventHandler(this.simpleButtonOpenFile_Click);
            // 
            // textEditPassword
            // 
            resources.ApplyResources(this.textEditPassword, "textEditPassword");
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.MaxLength = 8;
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // UpdateConfigurationBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textEditPassword);
            this.Controls.Add(this.simpleButtonOpenFile);
            this.Controls.Add(this.vGridControl);
            this.Name = "UpdateConfigurationBuilderForm";
            this.Controls.SetChildIndex(this.panelControlCommon, 0);
            this.Controls.SetChildIndex(this.vGridControl, 0);
            this.Controls.SetChildIndex(this.simpleButtonOpenFile, 0);
            this.Controls.SetChildIndex(this.textEditPassword, 0);
            this.Controls.SetChildIndex(this.labelPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraVerticalGrid.VGridControl vGridControl;
		private DevExpress.XtraVerticalGrid.Rows.EditorRow rowInfoSource;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOpenFile;
		private System.Windows.Forms.BindingSource bindingSource;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private DevExpress.XtraEditors.TextEdit textEditPassword;
		private DevExpress.XtraEditors.LabelControl labelPassword;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowConfigurationVersion;
	}
}
