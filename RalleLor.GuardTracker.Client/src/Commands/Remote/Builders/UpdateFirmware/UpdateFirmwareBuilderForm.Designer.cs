namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    partial class UpdateFirmwareBuilderForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateFirmwareBuilderForm));
            this.vGridControl = new DevExpress.XtraVerticalGrid.VGridControl();
            this.virtualFirmwareInfoListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rowFirmwareSource = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowDeviceType = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowDeviceModification = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowHardwareVersion = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowFirmwareVersion = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowBootLoaderVersion = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowFirmwareBuildDate = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowCountryCode = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.rowSerialNumber = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.simpleButtonOpenFile = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.virtualFirmwareInfoListBindingSource)).BeginInit();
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
            this.vGridControl.DataSource = this.virtualFirmwareInfoListBindingSource;
            this.vGridControl.Name = "vGridControl";
            this.vGridControl.OptionsBehavior.ResizeHeaderPanel = false;
            this.vGridControl.OptionsBehavior.ResizeRowHeaders = false;
            this.vGridControl.OptionsBehavior.ResizeRowValues = false;
            this.vGridControl.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowFirmwareSource,
            this.rowDeviceType,
            this.rowDeviceModification,
            this.rowHardwareVersion,
            this.rowFirmwareVersion,
            this.rowBootLoaderVersion,
            this.rowFirmwareBuildDate,
            this.rowCountryCode,
            this.rowSerialNumber});
            this.vGridControl.CustomDrawRowHeaderCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventHandler(this.vGridControl_CustomDrawRowHeaderCell);
            this.vGridControl.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.vGridControl_CustomDrawRowValueCell);
            this.vGridControl.LeftVisibleRecordChanged += new DevExpress.XtraVerticalGrid.Events.IndexChangedEventHandler(this.vGridControl_LeftVisibleRecordChanged);
            this.vGridControl.SizeChanged += new System.EventHandler(this.vGridControl_SizeChanged);
            // 
            // virtualFirmwareInfoListBindingSource
            // 
            this.virtualFirmwareInfoListBindingSource.DataSource = typeof(RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware.FirmwareInfoVirtualization.VirtualFirmwareInfoList);
            // 
            // rowFirmwareSource
            // 
            resources.ApplyResources(this.rowFirmwareSource, "rowFirmwareSource");
            this.rowFirmwareSource.OptionsRow.AllowFocus = false;
            this.rowFirmwareSource.Properties.FieldName = "FirmwareSource";
            this.rowFirmwareSource.Properties.ReadOnly = ((bool)(resources.GetObject("rowFirmwareSource.Properties.ReadOnly")));
            // 
            // rowDeviceType
            // 
            resources.ApplyResources(this.rowDeviceType, "rowDeviceType");
            this.rowDeviceType.Properties.Caption = resources.GetString("rowDeviceType.Properties.Caption");
            this.rowDeviceType.Properties.FieldName = "DeviceType";
            this.rowDeviceType.Properties.ReadOnly = ((bool)(resources.GetObject("rowDeviceType.Properties.ReadOnly")));
            // 
            // rowDeviceModification
            // 
            resources.ApplyResources(this.rowDeviceModification, "rowDeviceModification");
            this.rowDeviceModification.Properties.Caption = resources.GetString("rowDeviceModification.Properties.Caption");
            this.rowDeviceModification.Properties.FieldName = "DeviceModification";
            this.rowDeviceModification.Properties.ReadOnly = ((bool)(resources.GetObject("rowDeviceModification.Properties.ReadOnly")));
            // 
            // rowHardwareVersion
            // 
            resources.ApplyResources(this.rowHardwareVersion, "rowHardwareVersion");
            this.rowHardwareVersion.Properties.Caption = resources.GetString("rowHardwareVersion.Properties.Caption");
            this.rowHardwareVersion.Properties.FieldName = "HardwareVersion";
            this.rowHardwareVersion.Properties.ReadOnly = ((bool)(resources.GetObject("rowHardwareVersion.Properties.ReadOnly")));
            // 
            // rowFirmwareVersion
            // 
            resources.ApplyResources(this.rowFirmwareVersion, "rowFirmwareVersion");
            this.rowFirmwareVersion.Properties.Caption = resources.GetString("rowFirmwareVersion.Properties.Caption");
            this.rowFirmwareVersion.Properties.FieldName = "FirmwareVersion";
            this.rowFirmwareVersion.Properties.ReadOnly = ((bool)(resources.GetObject("rowFirmwareVersion.Properties.ReadOnly")));
            // 
            // rowBootLoaderVersion
            // 
            resources.ApplyResources(this.rowBootLoaderVersion, "rowBootLoaderVersion");
            this.rowBootLoaderVersion.Properties.Caption = resources.GetString("rowBootLoaderVersion.Properties.Caption");
            this.rowBootLoaderVersion.Properties.FieldName = "BootLoaderVersion";
            this.rowBootLoaderVersion.Properties.ReadOnly = ((bool)(resources.GetObject("rowBootLoaderVersion.Properties.ReadOnly")));
            // 
            // rowFirmwareBuildDate
            // 
            resources.ApplyResources(this.rowFirmwareBuildDate, "rowFirmwareBuildDate");
            this.rowFirmwareBuildDate.Properties.Caption = resources.GetString("rowFirmwareBuildDate.Properties.Caption");
            this.rowFirmwareBuildDate.Properties.FieldName = "FirmwareBuildDate";
            this.rowFirmwareBuildDate.Properties.ReadOnly = ((bool)(resources.GetObject("rowFirmwareBuildDate.Properties.ReadOnly")));
            // 
            // rowCountryCode
            // 
            resources.ApplyResources(this.rowCountryCode, "rowCountryCode");
            this.rowCountryCode.Properties.Caption = resources.GetString("rowCountryCode.Properties.Caption");
            this.rowCountryCode.Properties.FieldName = "CountryCode";
            this.rowCountryCode.Properties.ReadOnly = ((bool)(resources.GetObject("rowCountryCode.Properties.ReadOnly")));
            // 
            // rowSerialNumber
            // 
            resources.ApplyResources(this.rowSerialNumber, "rowSerialNumber");
            this.rowSerialNumber.Properties.Caption = resources.GetString("rowSerialNumber.Properties.Caption");
            this.rowSerialNumber.Properties.FieldName = "SerialNumber";
            this.rowSerialNumber.Properties.ReadOnly = ((bool)(resources.GetObject("rowSerialNumber.Properties.ReadOnly")));
            // 
            // simpleButtonOpenFile
            // 
            resources.ApplyResources(this.simpleButtonOpenFile, "simpleButtonOpenFile");
            this.simpleButtonOpenFile.Name = "simpleButtonOpenFile";
            this.simpleButtonOpenFile.Click += new System.EventHandler(this.simpleButtonOpenFile_Click);
            // 
            // UpdateFirmwareBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vGridControl);
            this.Controls.Add(this.simpleButtonOpenFile);
            this.Name = "UpdateFirmwareBuilderForm";
            this.Controls.SetChildIndex(this.panelControlCommon, 0);
            this.Controls.SetChildIndex(this.simpleButtonOpenFile, 0);
            this.Controls.SetChildIndex(this.vGridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.virtualFirmwareInfoListBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraVerticalGrid.VGridControl vGridControl;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowFirmwareSource;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowDeviceType;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowDeviceModification;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowHardwareVersion;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowFirmwareVersion;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowBootLoaderVersion;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowFirmwareBuildDate;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowCountryCode;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow rowSerialNumber;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOpenFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.BindingSource virtualFirmwareInfoListBindingSource;
    }
}
