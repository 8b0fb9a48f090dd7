using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders 
{
    partial class BuilderForm
    {
        private System.ComponentModel.Container components = null;

        private DevExpress.XtraEditors.LabelControl labelDeliveryTransport;
        private ComboBoxTransportSelector comboBoxDeliveryTransportSelector;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonExecute;
        private DevExpress.XtraEditors.CheckEdit checkEditFast;

        protected PanelControl panelControlCommon;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuilderForm));
            labelDeliveryTransport = new DevExpress.XtraEditors.LabelControl();
            buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            buttonExecute = new DevExpress.XtraEditors.SimpleButton();
            checkEditFast = new DevExpress.XtraEditors.CheckEdit();
            panelControlCommon = new DevExpress.XtraEditors.PanelControl();
            comboBoxDeliveryTransportSelector = new ComboBoxTransportSelector();
            ((System.ComponentModel.ISupportInitialize)(checkEditFast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panelControlCommon)).BeginInit();
            panelControlCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(comboBoxDeliveryTransportSelector.Properties)).BeginInit();
            SuspendLayout();
            // 
            // labelDeliveryTransport
            // 
            resources.ApplyResources(labelDeliveryTransport, "labelDeliveryTransport");
            labelDeliveryTransport.Name = "labelDeliveryTransport";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            // 
            // buttonExecute
            // 
            resources.ApplyResources(buttonExecute, "buttonExecute");
            buttonExecute.Name = "buttonExecute";
            buttonExecute.Click += new System.EventHandler(buttonOk_Click);
            // 
            // checkEditFast
            // 
            resources.ApplyResources(checkEditFast, "checkEditFast");
            checkEditFast.Name = "checkEditFast";
            checkEditFast.Properties.AutoWidth = true;
            checkEditFast.Properties.Caption = resources.GetString("checkEditFast.Properties.Caption");
            // 
            // panelControlCommon
            // 
            resources.ApplyResources(panelControlCommon, "panelControlCommon");
            panelControlCommon.Appearance.BackColor = (System.Drawing.Color)resources.GetObject("panelControlCommon.Appearance.BackColor");
            panelControlCommon.Appearance.Options.UseBackColor = true;
            panelControlCommon.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlCommon.Controls.Add(checkEditFast);
            panelControlCommon.Controls.Add(comboBoxDeliveryTransportSelector);
            panelControlCommon.Controls.Add(buttonExecute);
            panelControlCommon.Controls.Add(labelDeliveryTransport);
            panelControlCommon.Controls.Add(buttonCancel);
            panelControlCommon.Name = "panelControlCommon";
            // 
            // comboBoxDeliveryTransportSelector
            // 
            resources.ApplyResources(comboBoxDeliveryTransportSelector, "comboBoxDeliveryTransportSelector");
            comboBoxDeliveryTransportSelector.Name = "comboBoxDeliveryTransportSelector";
            comboBoxDeliveryTransportSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxDeliveryTransportSelector.Properties.Buttons")))) });
            comboBoxDeliveryTransportSelector.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // BuilderForm
            // 
            AcceptButton = buttonExecute;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(panelControlCommon);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BuilderForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(checkEditFast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panelControlCommon)).EndInit();
            panelControlCommon.ResumeLayout(false);
            panelControlCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(comboBoxDeliveryTransportSelector.Properties)).EndInit();
            ResumeLayout(false);

        }
    }
}
