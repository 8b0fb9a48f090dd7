namespace RalleLor.GuardTracker.Client.Licensing
{
	partial class RegistrationForm
	{
		private DevExpress.XtraEditors.SimpleButton buttonApply;
		private DevExpress.XtraEditors.SimpleButton buttonCancel;
		private DevExpress.XtraEditors.MemoEdit textBoxLicenseInfo;
		private DevExpress.XtraEditors.LabelControl labelLicenseInfo;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private DevExpress.XtraEditors.SimpleButton simpleButtonOpen;
		private DevExpress.XtraEditors.SimpleButton simpleButtonReset;
		private DevExpress.XtraEditors.SimpleButton simpleButtonEula;
		private System.ComponentModel.Container components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
			this.buttonApply = new DevExpress.XtraEditors.SimpleButton();
			this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
			this.textBoxLicenseInfo = new DevExpress.XtraEditors.MemoEdit();
			this.labelLicenseInfo = new DevExpress.XtraEditors.LabelControl();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.simpleButtonOpen = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonReset = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonEula = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.textBoxLicenseInfo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonApply
			// 
			this.buttonApply.AccessibleDescription = null;
			this.buttonApply.AccessibleName = null;
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.BackgroundImage = null;
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = null;
			this.buttonCancel.AccessibleName = null;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.BackgroundImage = null;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// textBoxLicenseInfo
			// 
			resources.ApplyResources(this.textBoxLicenseInfo, "textBoxLicenseInfo");
			this.textBoxLicenseInfo.BackgroundImage = null;
			this.textBoxLicenseInfo.EditValue = null;
			this.textBoxLicenseInfo.Name = "textBoxLicenseInfo";
			this.textBoxLicenseInfo.Properties.AccessibleDescription = null;
			this.textBoxLicenseInfo.Properties.AccessibleName = null;
			this.textBoxLicenseInfo.Properties.NullValuePrompt = resources.GetString("textBoxLicenseInfo.Properties.NullValuePrompt");
			this.textBoxLicenseInfo.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textBoxLicenseInfo.Properties.NullValuePromptShowForEmptyValue")));
			this.textBoxLicenseInfo.Properties.ReadOnly = true;
			this.textBoxLicenseInfo.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxLicenseInfo.Properties.WordWrap = false;
			// 
			// labelLicenseInfo
			// 
			this.labelLicenseInfo.AccessibleDescription = null;
			this.labelLicenseInfo.AccessibleName = null;
			resources.ApplyResources(this.labelLicenseInfo, "labelLicenseInfo");
			this.labelLicenseInfo.Name = "labelLicenseInfo";
			// 
			// openFileDialog
			// 
			resources.ApplyResources(this.openFileDialog, "openFileDialog");
			// 
			// simpleButtonOpen
			// 
			this.simpleButtonOpen.AccessibleDescription = null;
			this.simpleButtonOpen.AccessibleName = null;
			resources.ApplyResources(this.simpleButtonOpen, "simpleButtonOpen");
			this.simpleButtonOpen.BackgroundImage = null;
			this.simpleButtonOpen.Name = "simpleButtonOpen";
			this.simpleButtonOpen.Click += new System.EventHandler(this.simpleButtonOpen_Click);
			// 
			// simpleButtonReset
			// 
			this.simpleButtonReset.AccessibleDescription = null;
			this.simpleButtonReset.AccessibleName = null;
			resources.ApplyResources(this.simpleButtonReset, "simpleButtonReset");
			this.simpleButtonReset.BackgroundImage = null;
			this.simpleButtonReset.Name = "simpleButtonReset";
			this.simpleButtonReset.Click += new System.EventHandler(this.simpleButtonReset_Click);
			// 
			// simpleButtonEula
			// 
			this.simpleButtonEula.AccessibleDescription = null;
			this.simpleButtonEula.AccessibleName = null;
			resources.ApplyResources(this.simpleButtonEula, "simpleButtonEula");
			this.simpleButtonEula.BackgroundImage = null;
			this.simpleButtonEula.Name = "simpleButtonEula";
			this.simpleButtonEula.Click += new System.EventHandler(this.simpleButtonEula_Click);
			// 
			// RegistrationForm
			// 
			this.AcceptButton = this.buttonApply;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.simpleButtonEula);
			this.Controls.Add(this.simpleButtonReset);
			this.Controls.Add(this.simpleButtonOpen);
			this.Controls.Add(this.textBoxLicenseInfo);
			this.Controls.Add(this.labelLicenseInfo);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.textBoxLicenseInfo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
