namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class TestVoiceCallBuilderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestVoiceCallBuilderForm));
            ((System.ComponentModel.ISupportInitialize)(panelControlCommon)).BeginInit();
            SuspendLayout();
            // 
            // panelControlCommon
            // 
            panelControlCommon.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("panelControlCommon.Appearance.BackColor");
            panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(panelControlCommon, "panelControlCommon");
            // 
            // TestVoiceCallBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "TestVoiceCallBuilderForm";
            ((System.ComponentModel.ISupportInitialize)(panelControlCommon)).EndInit();
            ResumeLayout(false);
        }
    }
}
