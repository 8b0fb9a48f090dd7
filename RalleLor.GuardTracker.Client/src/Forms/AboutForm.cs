using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Client.Forms
{
    internal class AboutForm : XtraForm
    {
        private DevExpress.XtraEditors.LabelControl labelCopyright;
        private DevExpress.XtraEditors.HyperLinkEdit linkLabelObretorSite;
        private DevExpress.XtraEditors.LabelControl labelProgramName;
        private DevExpress.XtraEditors.LabelControl labelControlPoweredBy;
        /// <summary>
        /// Its DialogResult of OK closes the modal dialog when clicked, so it needs no Click
        /// handler.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.PictureEdit pictureEditObretorLogo;
        private DevExpress.XtraEditors.PictureEdit pictureEditGSLogo;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkGS;
        /// <summary>
        /// Stays null, because InitializeComponent creates no container, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructors (1)

        /// <summary>
        /// Images and texts are set after InitializeComponent so they override the values applied
        /// from resources.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            Icon = Icons.Modem;

            pictureEditObretorLogo.Image = CommonImages.RadsLogo;
            pictureEditGSLogo.Image = CommonImages.GsLogo;
            // The localized format receives the year range and the holder name as its two
            // arguments.
            labelCopyright.Text = string.Format(GTLocalizer.GetString(GTStringId.Caption_Copyright), "2008-2026", "Northwind Devices");
            // Same program caption as the splash screen title.
            labelProgramName.Text = AppHelper.AppInfo;
            labelControlPoweredBy.Text = GTLocalizer.GetString(GTStringId.Caption_PoweredBy);
        }

        #endregion Constructors

        #region Methods (3)

        /// <summary>
        /// Modal; the form is disposed once it is closed.
        /// </summary>
        public static void ShowForm()
        {
            using (var form = new AboutForm())
            {
                // The returned result is not used.
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit and SuspendLayout hold back property and layout processing until every
        /// control is configured, then PerformLayout lays everything out once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.labelCopyright = new DevExpress.XtraEditors.LabelControl();
            this.linkLabelObretorSite = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelProgramName = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPoweredBy = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEditObretorLogo = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditGSLogo = new DevExpress.XtraEditors.PictureEdit();
            this.hyperLinkGS = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.linkLabelObretorSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditObretorLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGSLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkGS.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.Name = "labelCopyright";
            // 
            // linkLabelObretorSite
            // 
            resources.ApplyResources(this.linkLabelObretorSite, "linkLabelObretorSite");
            this.linkLabelObretorSite.Name = "linkLabelObretorSite";
            this.linkLabelObretorSite.Properties.AllowFocused = false;
            this.linkLabelObretorSite.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelObretorSite.Properties.Appearance.Options.UseBackColor = true;
            this.linkLabelObretorSite.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linkLabelObretorSite.Properties.ShowNullValuePrompt = DevExpress.XtraEditors.ShowNullValuePromptOptions.EditValue | DevExpress.XtraEditors.ShowNullValuePromptOptions.EditorFocused;
            // 
            // labelProgramName
            // 
            this.labelProgramName.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelProgramName.Appearance.Font")));
            this.labelProgramName.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelProgramName, "labelProgramName");
            this.labelProgramName.Name = "labelProgramName";
            // 
            // labelControlPoweredBy
            // 
            resources.ApplyResources(this.labelControlPoweredBy, "labelControlPoweredBy");
            this.labelControlPoweredBy.Name = "labelControlPoweredBy";
            // 
            // simpleButtonOk
            // 
            resources.ApplyResources(this.simpleButtonOk, "simpleButtonOk");
            this.simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonOk.Name = "simpleButtonOk";
            // 
            // pictureEditObretorLogo
            // 
            resources.ApplyResources(this.pictureEditObretorLogo, "pictureEditObretorLogo");
            this.pictureEditObretorLogo.Name = "pictureEditObretorLogo";
            this.pictureEditObretorLogo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditObretorLogo.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditObretorLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditObretorLogo.Properties.PictureAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.pictureEditObretorLogo.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditObretorLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // pictureEditGSLogo
            // 
            resources.ApplyResources(this.pictureEditGSLogo, "pictureEditGSLogo");
            this.pictureEditGSLogo.Name = "pictureEditGSLogo";
            this.pictureEditGSLogo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditGSLogo.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditGSLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditGSLogo.Properties.PictureAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.pictureEditGSLogo.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditGSLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // hyperLinkGS
            // 
            resources.ApplyResources(this.hyperLinkGS, "hyperLinkGS");
            this.hyperLinkGS.Name = "hyperLinkGS";
            this.hyperLinkGS.Properties.AllowFocused = false;
            this.hyperLinkGS.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkGS.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkGS.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkGS.Properties.ShowNullValuePrompt = DevExpress.XtraEditors.ShowNullValuePromptOptions.EditValue | DevExpress.XtraEditors.ShowNullValuePromptOptions.EditorFocused;
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hyperLinkGS);
            this.Controls.Add(this.pictureEditGSLogo);
            this.Controls.Add(this.pictureEditObretorLogo);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.labelControlPoweredBy);
            this.Controls.Add(this.labelProgramName);
            this.Controls.Add(this.linkLabelObretorSite);
            this.Controls.Add(this.labelCopyright);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.linkLabelObretorSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditObretorLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditGSLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkGS.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods
    }
}
