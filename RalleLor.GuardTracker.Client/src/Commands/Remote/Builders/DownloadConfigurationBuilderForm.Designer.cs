namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class DownloadConfigurationBuilderForm
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.LabelControl labelPassword;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadConfigurationBuilderForm));
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelPassword = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            this.SuspendLayout();
            this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelControlCommon.Appearance.BackColor")));
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.panelControlCommon, "panelControlCommon");
            resources.ApplyResources(this.textEditPassword, "textEditPassword");
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.MaxLength = 8;
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textEditPassword);
            this.Name = "DownloadConfigurationBuilderForm";
            this.Controls.SetChildIndex(this.panelControlCommon, 0);
            this.Controls.SetChildIndex(this.textEditPassword, 0);
            this.Controls.SetChildIndex(this.labelPassword, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
