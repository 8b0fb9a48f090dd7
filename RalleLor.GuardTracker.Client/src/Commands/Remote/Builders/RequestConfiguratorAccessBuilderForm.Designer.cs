namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class RequestConfiguratorAccessBuilderForm
    {
        private System.ComponentModel.IContainer components = null;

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
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            this.SuspendLayout();
            this.panelControlCommon.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(384, 70);
            this.Name = "RequestConfiguratorAccessBuilderForm";
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
