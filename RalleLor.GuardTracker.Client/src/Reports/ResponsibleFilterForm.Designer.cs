using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Client.Reports
{
	partial class ResponsibleFilterForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Control Declarations

		private SimpleButton buttonSelectAll;
		private SimpleButton buttonResetAll;
		private CheckedListBoxControl checkedListBoxBoss;
		private LabelControl labelOperation;
		private SimpleButton simpleButtonOk;
		private SimpleButton simpleButtonCancel;
		#endregion

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResponsibleFilterForm));
			this.buttonSelectAll = new DevExpress.XtraEditors.SimpleButton();
			this.buttonResetAll = new DevExpress.XtraEditors.SimpleButton();
			this.checkedListBoxBoss = new DevExpress.XtraEditors.CheckedListBoxControl();
			this.labelOperation = new DevExpress.XtraEditors.LabelControl();
			this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)this.checkedListBoxBoss).BeginInit();
			this.SuspendLayout();
			// 
			// buttonSelectAll
			// 
			resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonResetAll
			// 
			resources.ApplyResources(this.buttonResetAll, "buttonResetAll");
			this.buttonResetAll.Name = "buttonResetAll";
			this.buttonResetAll.Click += new System.EventHandler(this.buttonResetAll_Click);
			// 
			// checkedListBoxBoss
			// 
			resources.ApplyResources(this.checkedListBoxBoss, "checkedListBoxBoss");
			this.checkedListBoxBoss.Name = "checkedListBoxBoss";
			this.checkedListBoxBoss.CustomItemDisplayText += new DevExpress.XtraEditors.CustomItemDisplayTextEventHandler(this.checkedListBoxBoss_CustomItemDisplayText);
			// 
			// labelOperation
			// 
			resources.ApplyResources(this.labelOperation, "labelOperation");
			this.labelOperation.Appearance.Options.UseTextOptions = true;
			this.labelOperation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.labelOperation.LineVisible = true;
			this.labelOperation.Name = "labelOperation";
			// 
			// simpleButtonOk
			// 
			resources.ApplyResources(this.simpleButtonOk, "simpleButtonOk");
			this.simpleButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButtonOk.Name = "simpleButtonOk";
			this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
			// 
			// simpleButtonCancel
			// 
			resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
			this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.simpleButtonCancel.Name = "simpleButtonCancel";
			// 
			// ResponsibleFilterForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.simpleButtonCancel);
			this.Controls.Add(this.simpleButtonOk);
			this.Controls.Add(this.labelOperation);
			this.Controls.Add(this.checkedListBoxBoss);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.buttonResetAll);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResponsibleFilterForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)this.checkedListBoxBoss).EndInit();
			this.ResumeLayout(false);

		}
	}
}
