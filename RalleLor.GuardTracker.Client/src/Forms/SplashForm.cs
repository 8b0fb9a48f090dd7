/*
 * Startup progress window, titled with the application info string, with no control box so the
 * user cannot close it. SetDescription updates its progress text while initialization runs.
 */
using System.Resources;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Forms
{
	/// <summary>
	/// Инициализация приложения
	/// </summary>
	public class SplashForm : XtraForm
	{
		private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
		private System.ComponentModel.IContainer components = null;

		public SplashForm()
		{
			InitializeComponent();
			Text = AppHelper.AppInfo;
		}

		/// <summary>
		/// Replaces the panel's description; long text wraps onto several lines.
		/// </summary>
		public void SetDescription(string text)
		{
			progressPanel.Description = text;
		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.SuspendLayout();
            // 
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceDescription.Options.UseTextOptions = true;
            this.progressPanel.AppearanceDescription.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.progressPanel, "progressPanel");
            this.progressPanel.CaptionToDescriptionDistance = 3;
            this.progressPanel.ContentAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.progressPanel.LookAndFeel.SkinMaskColor = System.Drawing.Color.Empty;
            this.progressPanel.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Empty;
            this.progressPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressPanel.Name = "progressPanel";
            // 
            // SplashForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ResumeLayout(false);
		}
	}
}
