/*
 * A fixed-size dialog with two tabs, each holding a control that builds a report. The button asks
 * the control on the selected tab for a report and opens it in a maximized, non-modal preview
 * window owned by this form. Each preview stays in a list until it closes; then its handler is
 * detached and the window is disposed. Closing this dialog closes every preview still open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Client.Resources;

namespace RalleLor.GuardTracker.Client.Reports
{
    public class ReportsForm : XtraForm
    {
        #region Поля

        private SimpleButton buttonReport;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageRecords;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageUnits;
        private RecordsReportControl recordsReportControl;
        private UnitsReportControl unitsReportControl;

        /// <summary>
        /// Open preview windows: MakeReport adds them and formReport_Closed removes them.
        /// </summary>
        private readonly List<System.Windows.Forms.Form> reportForms = new List<System.Windows.Forms.Form>();

        private Container components = null;

        #endregion

        #region Конструктор

        public ReportsForm()
        {
            InitializeComponent();
            Icon = Icons.Reports;
        }

        #endregion

        #region Протектед interface

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // The loop runs backwards because each Close raises FormClosed, whose handler removes
            // that entry from reportForms during the loop.
            for (int i = reportForms.Count - 1; i >= 0; i--)
                reportForms[i].Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Приватные методы и функции

        private void formReport_Closed(object sender, EventArgs e)
        {
            // Only forms still in the list are handled, so a repeated event for a form already
            // removed does nothing.
            var form = reportForms.FirstOrDefault(item => item == sender);
            if (form != null)
            {
                reportForms.Remove(form);
                form.FormClosed -= formReport_Closed;
                form.Dispose();
            }
        }

        private void buttonReport_Click(object sender, EventArgs e)
        {
            MakeReport();
        }

        private void MakeReport()
        {
            var report = xtraTabControl.SelectedTabPage == xtraTabPageRecords ?
                recordsReportControl.GetReport() :
                unitsReportControl.GetReport();

            // A null report means the selected control produced nothing, and no preview opens.
            if (report == null)
                return;

            // The pages are built before the preview is shown.
            report.CreateDocument();
            ReportPrintTool printTool = new ReportPrintTool(report, false);
            printTool.PreviewForm.Owner = this;
            printTool.PreviewForm.FormClosed += formReport_Closed;

            reportForms.Add(printTool.PreviewForm);
            // The preview's rulers and measurements use metric units.
            printTool.PreviewForm.PrintControl.IsMetric = true;

            printTool.PreviewForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            printTool.PreviewForm.Show();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportsForm));
            buttonReport = new SimpleButton();
            xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageRecords = new DevExpress.XtraTab.XtraTabPage();
            recordsReportControl = new RecordsReportControl();
            xtraTabPageUnits = new DevExpress.XtraTab.XtraTabPage();
            unitsReportControl = new UnitsReportControl();
            ((ISupportInitialize)xtraTabControl).BeginInit();
            xtraTabControl.SuspendLayout();
            xtraTabPageRecords.SuspendLayout();
            xtraTabPageUnits.SuspendLayout();
            SuspendLayout();
            // 
            // buttonReport
            // 
            resources.ApplyResources(buttonReport, "buttonReport");
            buttonReport.Name = "buttonReport";
            buttonReport.Click += buttonReport_Click;
            // 
            // xtraTabControl
            // 
            resources.ApplyResources(xtraTabControl, "xtraTabControl");
            xtraTabControl.Name = "xtraTabControl";
            xtraTabControl.SelectedTabPage = xtraTabPageRecords;
            xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPageRecords, xtraTabPageUnits });
            // 
            // xtraTabPageRecords
            // 
            xtraTabPageRecords.Controls.Add(recordsReportControl);
            xtraTabPageRecords.Name = "xtraTabPageRecords";
            resources.ApplyResources(xtraTabPageRecords, "xtraTabPageRecords");
            // 
            // recordsReportControl
            // 
            resources.ApplyResources(recordsReportControl, "recordsReportControl");
            recordsReportControl.Name = "recordsReportControl";
            // 
            // xtraTabPageUnits
            // 
            xtraTabPageUnits.Controls.Add(unitsReportControl);
            xtraTabPageUnits.Name = "xtraTabPageUnits";
            resources.ApplyResources(xtraTabPageUnits, "xtraTabPageUnits");
            // 
            // unitsReportControl
            // 
            resources.ApplyResources(unitsReportControl, "unitsReportControl");
            unitsReportControl.Name = "unitsReportControl";
            // 
            // ReportsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(xtraTabControl);
            Controls.Add(buttonReport);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "ReportsForm";
            ((ISupportInitialize)xtraTabControl).EndInit();
            xtraTabControl.ResumeLayout(false);
            xtraTabPageRecords.ResumeLayout(false);
            xtraTabPageUnits.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
