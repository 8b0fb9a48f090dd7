namespace RalleLor.GuardTracker.Client.Settings
{
	partial class ServerSettings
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettings));
            this.checkBoxTcpServerEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.labelIpAddress = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxIpAddress = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelPort = new DevExpress.XtraEditors.LabelControl();
            this.numericUpDownPort = new DevExpress.XtraEditors.SpinEdit();
            this.checkEditHttpServerEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditHttpServerPort = new DevExpress.XtraEditors.SpinEdit();
            this.labelHttpServerPort = new DevExpress.XtraEditors.LabelControl();
            this.groupControlTcpServer = new DevExpress.XtraEditors.GroupControl();
            this.groupControlHttpServer = new DevExpress.XtraEditors.GroupControl();
            this.groupControlUdpNotify = new DevExpress.XtraEditors.GroupControl();
            this.labelNotifyIP = new DevExpress.XtraEditors.LabelControl();
            this.textNotifyIP = new DevExpress.XtraEditors.TextEdit();
            this.labelNotifyPort = new DevExpress.XtraEditors.LabelControl();
            this.spinNotifyPort = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTcpServerEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIpAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditHttpServerEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditHttpServerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTcpServer)).BeginInit();
            this.groupControlTcpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHttpServer)).BeginInit();
            this.groupControlHttpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlUdpNotify)).BeginInit();
            this.groupControlUdpNotify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textNotifyIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinNotifyPort.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxTcpServerEnabled
            // 
            resources.ApplyResources(this.checkBoxTcpServerEnabled, "checkBoxTcpServerEnabled");
            this.checkBoxTcpServerEnabled.Name = "checkBoxTcpServerEnabled";
            this.checkBoxTcpServerEnabled.Properties.AccessibleDescription = resources.GetString("checkBoxTcpServerEnabled.Properties.AccessibleDescription");
            this.checkBoxTcpServerEnabled.Properties.AccessibleName = resources.GetString("checkBoxTcpServerEnabled.Properties.AccessibleName");
            this.checkBoxTcpServerEnabled.Properties.AutoHeight = ((bool)(resources.GetObject("checkBoxTcpServerEnabled.Properties.AutoHeight")));
            this.checkBoxTcpServerEnabled.Properties.AutoWidth = true;
            this.checkBoxTcpServerEnabled.Properties.Caption = resources.GetString("checkBoxTcpServerEnabled.Properties.Caption");
            this.checkBoxTcpServerEnabled.Properties.DisplayValueChecked = resources.GetString("checkBoxTcpServerEnabled.Properties.DisplayValueChecked");
            this.checkBoxTcpServerEnabled.Properties.DisplayValueGrayed = resources.GetString("checkBoxTcpServerEnabled.Properties.DisplayValueGrayed");
            this.checkBoxTcpServerEnabled.Properties.DisplayValueUnchecked = resources.GetString("checkBoxTcpServerEnabled.Properties.DisplayValueUnchecked");
            // 
            // labelIpAddress
            // 
            resources.ApplyResources(this.labelIpAddress, "labelIpAddress");
            this.labelIpAddress.Name = "labelIpAddress";
            // 
            // comboBoxIpAddress
            // 
            resources.ApplyResources(this.comboBoxIpAddress, "comboBoxIpAddress");
            this.comboBoxIpAddress.Name = "comboBoxIpAddress";
            this.comboBoxIpAddress.Properties.AccessibleDescription = resources.GetString("comboBoxIpAddress.Properties.AccessibleDescription");
            this.comboBoxIpAddress.Properties.AccessibleName = resources.GetString("comboBoxIpAddress.Properties.AccessibleName");
            this.comboBoxIpAddress.Properties.AutoHeight = ((bool)(resources.GetObject("comboBoxIpAddress.Properties.AutoHeight")));
            this.comboBoxIpAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxIpAddress.Properties.Buttons"))))});
            this.comboBoxIpAddress.Properties.NullValuePrompt = resources.GetString("comboBoxIpAddress.Properties.NullValuePrompt");
            this.comboBoxIpAddress.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("comboBoxIpAddress.Properties.NullValuePromptShowForEmptyValue")));
            this.comboBoxIpAddress.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // numericUpDownPort
            // 
            resources.ApplyResources(this.numericUpDownPort, "numericUpDownPort");
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Properties.AccessibleDescription = resources.GetString("numericUpDownPort.Properties.AccessibleDescription");
            this.numericUpDownPort.Properties.AccessibleName = resources.GetString("numericUpDownPort.Properties.AccessibleName");
            this.numericUpDownPort.Properties.AutoHeight = ((bool)(resources.GetObject("numericUpDownPort.Properties.AutoHeight")));
            this.numericUpDownPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownPort.Properties.IsFloatValue = false;
            this.numericUpDownPort.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("numericUpDownPort.Properties.Mask.AutoComplete")));
            this.numericUpDownPort.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("numericUpDownPort.Properties.Mask.BeepOnError")));
            this.numericUpDownPort.Properties.Mask.EditMask = resources.GetString("numericUpDownPort.Properties.Mask.EditMask");
            this.numericUpDownPort.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("numericUpDownPort.Properties.Mask.IgnoreMaskBlank")));
            this.numericUpDownPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numericUpDownPort.Properties.Mask.MaskType")));
            this.numericUpDownPort.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("numericUpDownPort.Properties.Mask.PlaceHolder")));
            this.numericUpDownPort.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("numericUpDownPort.Properties.Mask.SaveLiteral")));
            this.numericUpDownPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numericUpDownPort.Properties.Mask.ShowPlaceHolders")));
            this.numericUpDownPort.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("numericUpDownPort.Properties.Mask.UseMaskAsDisplayFormat")));
            this.numericUpDownPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Properties.NullValuePrompt = resources.GetString("numericUpDownPort.Properties.NullValuePrompt");
            this.numericUpDownPort.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("numericUpDownPort.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // checkEditHttpServerEnabled
            // 
            resources.ApplyResources(this.checkEditHttpServerEnabled, "checkEditHttpServerEnabled");
            this.checkEditHttpServerEnabled.Name = "checkEditHttpServerEnabled";
            this.checkEditHttpServerEnabled.Properties.AccessibleDescription = resources.GetString("checkEditHttpServerEnabled.Properties.AccessibleDescription");
            this.checkEditHttpServerEnabled.Properties.AccessibleName = resources.GetString("checkEditHttpServerEnabled.Properties.AccessibleName");
            this.checkEditHttpServerEnabled.Properties.AutoHeight = ((bool)(resources.GetObject("checkEditHttpServerEnabled.Properties.AutoHeight")));
            this.checkEditHttpServerEnabled.Properties.AutoWidth = true;
            this.checkEditHttpServerEnabled.Properties.Caption = resources.GetString("checkEditHttpServerEnabled.Properties.Caption");
            this.checkEditHttpServerEnabled.Properties.DisplayValueChecked = resources.GetString("checkEditHttpServerEnabled.Properties.DisplayValueChecked");
            this.checkEditHttpServerEnabled.Properties.DisplayValueGrayed = resources.GetString("checkEditHttpServerEnabled.Properties.DisplayValueGrayed");
            this.checkEditHttpServerEnabled.Properties.DisplayValueUnchecked = resources.GetString("checkEditHttpServerEnabled.Properties.DisplayValueUnchecked");
            // 
            // spinEditHttpServerPort
            // 
            resources.ApplyResources(this.spinEditHttpServerPort, "spinEditHttpServerPort");
            this.spinEditHttpServerPort.Name = "spinEditHttpServerPort";
            this.spinEditHttpServerPort.Properties.AccessibleDescription = resources.GetString("spinEditHttpServerPort.Properties.AccessibleDescription");
            this.spinEditHttpServerPort.Properties.AccessibleName = resources.GetString("spinEditHttpServerPort.Properties.AccessibleName");
            this.spinEditHttpServerPort.Properties.AutoHeight = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.AutoHeight")));
            this.spinEditHttpServerPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditHttpServerPort.Properties.IsFloatValue = false;
            this.spinEditHttpServerPort.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.AutoComplete")));
            this.spinEditHttpServerPort.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.BeepOnError")));
            this.spinEditHttpServerPort.Properties.Mask.EditMask = resources.GetString("spinEditHttpServerPort.Properties.Mask.EditMask");
            this.spinEditHttpServerPort.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.IgnoreMaskBlank")));
            this.spinEditHttpServerPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.MaskType")));
            this.spinEditHttpServerPort.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.PlaceHolder")));
            this.spinEditHttpServerPort.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.SaveLiteral")));
            this.spinEditHttpServerPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.ShowPlaceHolders")));
            this.spinEditHttpServerPort.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinEditHttpServerPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.spinEditHttpServerPort.Properties.NullValuePrompt = resources.GetString("spinEditHttpServerPort.Properties.NullValuePrompt");
            this.spinEditHttpServerPort.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("spinEditHttpServerPort.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelHttpServerPort
            // 
            resources.ApplyResources(this.labelHttpServerPort, "labelHttpServerPort");
            this.labelHttpServerPort.Name = "labelHttpServerPort";
            // 
            // groupControlTcpServer
            // 
            resources.ApplyResources(this.groupControlTcpServer, "groupControlTcpServer");
            this.groupControlTcpServer.Controls.Add(this.checkBoxTcpServerEnabled);
            this.groupControlTcpServer.Controls.Add(this.comboBoxIpAddress);
            this.groupControlTcpServer.Controls.Add(this.labelIpAddress);
            this.groupControlTcpServer.Controls.Add(this.labelPort);
            this.groupControlTcpServer.Controls.Add(this.numericUpDownPort);
            this.groupControlTcpServer.Name = "groupControlTcpServer";
            // 
            // groupControlHttpServer
            // 
            resources.ApplyResources(this.groupControlHttpServer, "groupControlHttpServer");
            this.groupControlHttpServer.Controls.Add(this.checkEditHttpServerEnabled);
            this.groupControlHttpServer.Controls.Add(this.labelHttpServerPort);
            this.groupControlHttpServer.Controls.Add(this.spinEditHttpServerPort);
            this.groupControlHttpServer.Name = "groupControlHttpServer";
            // 
            // groupControlUdpNotify
            // 
            resources.ApplyResources(this.groupControlUdpNotify, "groupControlUdpNotify");
            this.groupControlUdpNotify.Controls.Add(this.labelNotifyIP);
            this.groupControlUdpNotify.Controls.Add(this.textNotifyIP);
            this.groupControlUdpNotify.Controls.Add(this.labelNotifyPort);
            this.groupControlUdpNotify.Controls.Add(this.spinNotifyPort);
            this.groupControlUdpNotify.Name = "groupControlUdpNotify";
            // 
            // labelNotifyIP
            // 
            resources.ApplyResources(this.labelNotifyIP, "labelNotifyIP");
            this.labelNotifyIP.Name = "labelNotifyIP";
            // 
            // textNotifyIP
            // 
            resources.ApplyResources(this.textNotifyIP, "textNotifyIP");
            this.textNotifyIP.Name = "textNotifyIP";
            this.textNotifyIP.Properties.AccessibleDescription = resources.GetString("textNotifyIP.Properties.AccessibleDescription");
            this.textNotifyIP.Properties.AccessibleName = resources.GetString("textNotifyIP.Properties.AccessibleName");
            this.textNotifyIP.Properties.AutoHeight = ((bool)(resources.GetObject("textNotifyIP.Properties.AutoHeight")));
            this.textNotifyIP.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("textNotifyIP.Properties.Mask.AutoComplete")));
            this.textNotifyIP.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("textNotifyIP.Properties.Mask.BeepOnError")));
            this.textNotifyIP.Properties.Mask.EditMask = resources.GetString("textNotifyIP.Properties.Mask.EditMask");
            this.textNotifyIP.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("textNotifyIP.Properties.Mask.IgnoreMaskBlank")));
            this.textNotifyIP.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textNotifyIP.Properties.Mask.MaskType")));
            this.textNotifyIP.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("textNotifyIP.Properties.Mask.PlaceHolder")));
            this.textNotifyIP.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("textNotifyIP.Properties.Mask.SaveLiteral")));
            this.textNotifyIP.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textNotifyIP.Properties.Mask.ShowPlaceHolders")));
            this.textNotifyIP.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textNotifyIP.Properties.Mask.UseMaskAsDisplayFormat")));
            this.textNotifyIP.Properties.NullValuePrompt = resources.GetString("textNotifyIP.Properties.NullValuePrompt");
            this.textNotifyIP.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textNotifyIP.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelNotifyPort
            // 
            resources.ApplyResources(this.labelNotifyPort, "labelNotifyPort");
            this.labelNotifyPort.Name = "labelNotifyPort";
            // 
            // spinNotifyPort
            // 
            resources.ApplyResources(this.spinNotifyPort, "spinNotifyPort");
            this.spinNotifyPort.Name = "spinNotifyPort";
            this.spinNotifyPort.Properties.AccessibleDescription = resources.GetString("spinNotifyPort.Properties.AccessibleDescription");
            this.spinNotifyPort.Properties.AccessibleName = resources.GetString("spinNotifyPort.Properties.AccessibleName");
            this.spinNotifyPort.Properties.AutoHeight = ((bool)(resources.GetObject("spinNotifyPort.Properties.AutoHeight")));
            this.spinNotifyPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinNotifyPort.Properties.Buttons"))))});
            this.spinNotifyPort.Properties.IsFloatValue = false;
            this.spinNotifyPort.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("spinNotifyPort.Properties.Mask.AutoComplete")));
            this.spinNotifyPort.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("spinNotifyPort.Properties.Mask.BeepOnError")));
            this.spinNotifyPort.Properties.Mask.EditMask = resources.GetString("spinNotifyPort.Properties.Mask.EditMask");
            this.spinNotifyPort.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("spinNotifyPort.Properties.Mask.IgnoreMaskBlank")));
            this.spinNotifyPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinNotifyPort.Properties.Mask.MaskType")));
            this.spinNotifyPort.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("spinNotifyPort.Properties.Mask.PlaceHolder")));
            this.spinNotifyPort.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("spinNotifyPort.Properties.Mask.SaveLiteral")));
            this.spinNotifyPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinNotifyPort.Properties.Mask.ShowPlaceHolders")));
            this.spinNotifyPort.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinNotifyPort.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinNotifyPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.spinNotifyPort.Properties.NullValuePrompt = resources.GetString("spinNotifyPort.Properties.NullValuePrompt");
            this.spinNotifyPort.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("spinNotifyPort.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // ServerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControlUdpNotify);
            this.Controls.Add(this.groupControlHttpServer);
            this.Controls.Add(this.groupControlTcpServer);
            this.Name = "ServerSettings";
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxTcpServerEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIpAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditHttpServerEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditHttpServerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTcpServer)).EndInit();
            this.groupControlTcpServer.ResumeLayout(false);
            this.groupControlTcpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHttpServer)).EndInit();
            this.groupControlHttpServer.ResumeLayout(false);
            this.groupControlHttpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlUdpNotify)).EndInit();
            this.groupControlUdpNotify.ResumeLayout(false);
            this.groupControlUdpNotify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textNotifyIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinNotifyPort.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.CheckEdit checkBoxTcpServerEnabled;
		private DevExpress.XtraEditors.LabelControl labelIpAddress;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxIpAddress;
		private DevExpress.XtraEditors.LabelControl labelPort;
		private DevExpress.XtraEditors.SpinEdit numericUpDownPort;
		private DevExpress.XtraEditors.CheckEdit checkEditHttpServerEnabled;
		private DevExpress.XtraEditors.SpinEdit spinEditHttpServerPort;
		private DevExpress.XtraEditors.LabelControl labelHttpServerPort;
		private DevExpress.XtraEditors.GroupControl groupControlTcpServer;
		private DevExpress.XtraEditors.GroupControl groupControlHttpServer;
		private DevExpress.XtraEditors.GroupControl groupControlUdpNotify;
		private DevExpress.XtraEditors.LabelControl labelNotifyPort;
		private DevExpress.XtraEditors.SpinEdit spinNotifyPort;
		private DevExpress.XtraEditors.TextEdit textNotifyIP;
		private DevExpress.XtraEditors.LabelControl labelNotifyIP;
	}
}
