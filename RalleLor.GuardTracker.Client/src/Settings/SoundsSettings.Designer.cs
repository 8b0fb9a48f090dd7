namespace RalleLor.GuardTracker.Client.Settings
{
    partial class SoundsSettings
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.buttonPlay = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxPath = new DevExpress.XtraEditors.ButtonEdit();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.listSounds = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.buttonStop = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSounds)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPlay
            // 
            this.buttonPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPlay.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonPlay.Appearance.Options.UseFont = true;
            this.buttonPlay.Location = new System.Drawing.Point(348, 214);
            this.buttonPlay.Name = "buttonPlay";
            this.buttonPlay.Size = new System.Drawing.Size(34, 20);
            this.buttonPlay.TabIndex = 2;
            this.buttonPlay.Text = ">";
            this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPath.EditValue = "";
            this.textBoxPath.Location = new System.Drawing.Point(3, 214);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.textBoxPath.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.textBoxPath.Size = new System.Drawing.Size(339, 20);
            this.textBoxPath.TabIndex = 1;
            this.textBoxPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.textBoxPath_ButtonClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "wav files (*.wav)|*.wav";
            // 
            // listSounds
            // 
            this.listSounds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listSounds.Location = new System.Drawing.Point(3, 4);
            this.listSounds.Name = "listSounds";
            this.listSounds.Size = new System.Drawing.Size(419, 204);
            this.listSounds.TabIndex = 4;
            this.listSounds.SelectedIndexChanged += new System.EventHandler(this.listSounds_SelectedIndexChanged);
            this.listSounds.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.listSounds_ItemCheck);
            // 
            // buttonStop
            // 
            this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStop.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.buttonStop.Appearance.Options.UseFont = true;
            this.buttonStop.Location = new System.Drawing.Point(388, 214);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(34, 20);
            this.buttonStop.TabIndex = 3;
            this.buttonStop.Text = "|";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // SoundsSettings
            // 
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.listSounds);
            this.Controls.Add(this.buttonPlay);
            this.Controls.Add(this.textBoxPath);
            this.Name = "SoundsSettings";
            this.Size = new System.Drawing.Size(425, 237);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSounds)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton buttonPlay;
        private DevExpress.XtraEditors.ButtonEdit textBoxPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraEditors.CheckedListBoxControl listSounds;
        private DevExpress.XtraEditors.SimpleButton buttonStop;
    }
}
