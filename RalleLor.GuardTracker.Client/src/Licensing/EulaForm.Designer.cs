namespace RalleLor.GuardTracker.Client.Licensing
{
	partial class EulaForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EulaForm));
			this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
			this.SuspendLayout();
			// 
			// richEditControl
			// 
			this.richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			resources.ApplyResources(this.richEditControl, "richEditControl");
			this.richEditControl.Name = "richEditControl";
			this.richEditControl.Options.MailMerge.KeepLastParagraph = false;
			this.richEditControl.ReadOnly = true;
			// 
			// EulaForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.richEditControl);
			this.Name = "EulaForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraRichEdit.RichEditControl richEditControl;
	}
}
