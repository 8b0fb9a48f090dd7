/*
 * Modal dialog that hosts a FilterControl with OK and Cancel buttons. Callers pass a
 * FilterConfigInfo through SetInfo before showing it, and the Load handler hands that object to
 * the control. OK calls the control's Flush and then closes with DialogResult.OK, while Cancel
 * closes with DialogResult.Cancel without calling Flush.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;
using DevExpress.XtraEditors;


namespace RalleLor.GuardTracker.Client.Utils.FilterEditor
{
    public partial class FilterForm : DevExpress.XtraEditors.XtraForm
    {
        public FilterForm()
        {
            InitializeComponent();
        }

        #region Events

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Flush runs before DialogResult is set, because setting DialogResult on a modal form
            // closes it.
            filter.Flush();
            this.DialogResult = DialogResult.OK;
        }

        #endregion
        #region Form's loadings
        private void FormFilter_Load(object sender, System.EventArgs e)
        {
            // Reads the info field at load time, so SetInfo must have been called before the form
            // is shown; otherwise the control receives null.
            filter.SetInfo(info);
        }

        internal void SetInfo(FilterConfigInfo info)
        {
            this.info = info;
        }
        private FilterConfigInfo info = null;
        #endregion


        private SimpleButton buttonCancel;
        private SimpleButton buttonOk;
        private FilterControl filter;

        #region Designer's state
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterForm));
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.filter = new FilterControl();
            this.SuspendLayout();
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.filter.AccessibleDescription = null;
            this.filter.AccessibleName = null;
            resources.ApplyResources(this.filter, "filter");
            this.filter.BackgroundImage = null;
            this.filter.Name = "filter";
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.filter);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFilter";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormFilter_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
