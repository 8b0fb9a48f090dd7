/*
 * Dialog shown for an unhandled exception. It displays the exception type and message, the full
 * detail text in an editable memo, and instructions that end with the fault file path. Send saves
 * the memo text through the handler and uploads the saved file; Don't Send closes the dialog with
 * Cancel. If the upload fails, the dialog stays open and shows an error that names the file.
 */
namespace RalleLor.GuardTracker.Client.Diagnostics
{
	using System;
	using System.Windows.Forms;
	
	using RalleLor.GuardTracker.Common.Localization;
    using RalleLor.GuardTracker.Common.Utils;

	
	internal class UnhandledExceptionForm : DevExpress.XtraEditors.XtraForm
	{
		private readonly UnhandledExceptionHandler handler;
		private readonly string fileName;
	
		private DevExpress.XtraEditors.SimpleButton btnSend;
		private DevExpress.XtraEditors.SimpleButton btnDontSend;
		private DevExpress.XtraEditors.MemoEdit tbDetails;
		private DevExpress.XtraEditors.LabelControl lblUnhandledExceptionCaption;
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.LabelControl lblUnhandledException;
		private DevExpress.XtraEditors.LabelControl lblInstructionsCaption;
		private DevExpress.XtraEditors.LabelControl tbInstructions;

		private System.ComponentModel.Container components = null;


        /// <summary>
        /// Builds only the controls; handler and fileName stay unset.
        /// </summary>
        public UnhandledExceptionForm()
		{
			InitializeComponent();
		}

		public UnhandledExceptionForm(UnhandledExceptionHandler handler, string detail, string fileName, Exception exception)
		{
			InitializeComponent();

			this.handler = handler;
			this.fileName = fileName;
			this.tbDetails.Text = detail;
			this.lblUnhandledException.Text = string.Format("{0}: {1}", exception.GetType().Name, exception.Message);
			// The file path is appended to the instruction text loaded from resources.
			this.tbInstructions.Text += fileName;
		}

		void btnSend_Click(object sender, EventArgs e)
		{
			bool sended;

			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
			    // The memo text, which the user may have edited, is written again, and the upload
			    // runs only if that write returned a non-empty name.
			    string newFileName = handler.ReportUnhandledExceptionToFile(tbDetails.Text, fileName);
			    sended = !string.IsNullOrEmpty(newFileName) && handler.ReportUnhandledExceptionToServer(newFileName);
            }
            finally
			{
				// The wait cursor is restored even if saving or uploading throws.
				Cursor.Current = oldCursor;
			}

			if (sended)
				base.DialogResult = DialogResult.OK;
			else
			{
				// The error text is formatted with a support address and the original file name.
				string msg = string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_CrashReportSendFailed), "support@vendor.example", fileName);
				MsgHelper.Error(this, msg);	
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnhandledExceptionForm));
			this.btnSend = new DevExpress.XtraEditors.SimpleButton();
			this.btnDontSend = new DevExpress.XtraEditors.SimpleButton();
            this.tbDetails = new DevExpress.XtraEditors.MemoEdit();
			this.lblUnhandledExceptionCaption = new DevExpress.XtraEditors.LabelControl();
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.lblUnhandledException = new DevExpress.XtraEditors.LabelControl();
			this.lblInstructionsCaption = new DevExpress.XtraEditors.LabelControl();
			this.tbInstructions = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.tbDetails.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSend
			// 
			this.btnSend.AccessibleDescription = null;
			this.btnSend.AccessibleName = null;
			resources.ApplyResources(this.btnSend, "btnSend");
			this.btnSend.BackgroundImage = null;
			this.btnSend.Name = "btnSend";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnDontSend
			// 
			this.btnDontSend.AccessibleDescription = null;
			this.btnDontSend.AccessibleName = null;
			resources.ApplyResources(this.btnDontSend, "btnDontSend");
			this.btnDontSend.BackgroundImage = null;
			this.btnDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnDontSend.Name = "btnDontSend";
			// 
			// tbDetails
			// 
			resources.ApplyResources(this.tbDetails, "tbDetails");
			this.tbDetails.BackgroundImage = null;
			this.tbDetails.EditValue = null;
			this.tbDetails.Name = "tbDetails";
			this.tbDetails.Properties.AccessibleDescription = null;
			this.tbDetails.Properties.AccessibleName = null;
			this.tbDetails.Properties.NullValuePrompt = null;
			this.tbDetails.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbDetails.Properties.WordWrap = false;
			// 
			// lblUnhandledExceptionCaption
			// 
			this.lblUnhandledExceptionCaption.AccessibleDescription = null;
			this.lblUnhandledExceptionCaption.AccessibleName = null;
			resources.ApplyResources(this.lblUnhandledExceptionCaption, "lblUnhandledExceptionCaption");
			this.lblUnhandledExceptionCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblUnhandledExceptionCaption.Appearance.Options.UseFont = true;
			this.lblUnhandledExceptionCaption.Name = "lblUnhandledExceptionCaption";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.label1.Appearance.Options.UseFont = true;
			this.label1.Name = "label1";
			// 
			// lblUnhandledException
			// 
			this.lblUnhandledException.AccessibleDescription = null;
			this.lblUnhandledException.AccessibleName = null;
			resources.ApplyResources(this.lblUnhandledException, "lblUnhandledException");
			this.lblUnhandledException.Appearance.Options.UseTextOptions = true;
			this.lblUnhandledException.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUnhandledException.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblUnhandledException.Name = "lblUnhandledException";
			// 
			// lblInstructionsCaption
			// 
			this.lblInstructionsCaption.AccessibleDescription = null;
			this.lblInstructionsCaption.AccessibleName = null;
			resources.ApplyResources(this.lblInstructionsCaption, "lblInstructionsCaption");
			this.lblInstructionsCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblInstructionsCaption.Appearance.Options.UseFont = true;
			this.lblInstructionsCaption.Name = "lblInstructionsCaption";
			// 
			// tbInstructions
			// 
			this.tbInstructions.AccessibleDescription = null;
			this.tbInstructions.AccessibleName = null;
			resources.ApplyResources(this.tbInstructions, "tbInstructions");
			this.tbInstructions.Appearance.Options.UseTextOptions = true;
			this.tbInstructions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.tbInstructions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.tbInstructions.Name = "tbInstructions";
			// 
			// UnhandledExceptionForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.lblUnhandledException);
			this.Controls.Add(this.lblUnhandledExceptionCaption);
			this.Controls.Add(this.tbDetails);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblInstructionsCaption);
			this.Controls.Add(this.tbInstructions);
			this.Controls.Add(this.btnDontSend);
			this.Controls.Add(this.btnSend);
			this.Icon = null;
			this.Name = "UnhandledExceptionForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)(this.tbDetails.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
