using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Reports
{
    /// <summary>
    /// Reports tab of the log records: a time range, and the units and responsibles picked in their
    /// filter dialogs; nothing picked means all of them. The control is built in code and needs no
    /// resources of its own.
    /// </summary>
    public class RecordsReportControl : XtraUserControl
    {
        private DateTimeIntervalControl dateTimeIntervalControl;
        private SimpleButton buttonUnits;
        private SimpleButton buttonResponsibles;

        /// <summary>
        /// Created on first use; each keeps its choice between showings.
        /// </summary>
        private UnitFilterForm unitFilterForm;
        private ResponsibleFilterForm responsibleFilterForm;

        public RecordsReportControl()
        {
            InitializeComponent();

            buttonUnits.Text = GTLocalizer.GetString(GTStringId.Caption_Object);
            buttonResponsibles.Text = GTLocalizer.GetString(GTStringId.Caption_Responsible);

            // Starts with the default log filter times: today, both bounds off.
            var filter = new FilterConfigInfo();
            dateTimeIntervalControl.SetValues(filter.TimeMin, filter.TimeMax, filter.TimeMinEnabled, filter.TimeMaxEnabled);
        }

        /// <summary>
        /// Reads the records that pass the filters, oldest first. Returns null, after telling the
        /// user why, when there is not enough memory or no record passes.
        /// </summary>
        public XtraReport GetReport()
        {
            var filter = new FilterConfigInfo
            {
                FilterKind = FilterKind.Time,
                TimeMin = dateTimeIntervalControl.MinTime,
                TimeMax = dateTimeIntervalControl.MaxTime,
                TimeMinEnabled = dateTimeIntervalControl.MinTimeOn,
                TimeMaxEnabled = dateTimeIntervalControl.MaxTimeOn,
            };
            // The server reads a null id list as no filter and an empty one as nothing selected,
            // so an empty choice is sent as null. Null record types mean every type.
            ObjectId[] unitIds = unitFilterForm == null ? null : unitFilterForm.GetSelectedUnitIdList();
            ObjectId[] responsibleIds = responsibleFilterForm == null ? null : responsibleFilterForm.GetSelectedResponsibleIdList();
            if (MiscUtils.IsArrayNullOrEmpty(unitIds)) unitIds = null;
            if (MiscUtils.IsArrayNullOrEmpty(responsibleIds)) responsibleIds = null;

            RecordsResult result = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LogService.GetRecords(filter, unitIds, responsibleIds, null, true));

            if (result.OutOfMemory)
            {
                MsgHelper.Error(this, GTLocalizer.GetString(GTStringId.Msg_LogBck_InsufficientMemory));
                return null;
            }

            if (MiscUtils.IsArrayNullOrEmpty(result.Records))
            {
                MsgHelper.Info(this, GTLocalizer.GetString(GTStringId.Msg_LogBck_NoData));
                return null;
            }

            return new RecordsReport(result.Records);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (unitFilterForm != null)
                    unitFilterForm.Dispose();
                if (responsibleFilterForm != null)
                    responsibleFilterForm.Dispose();
            }
            base.Dispose(disposing);
        }

        private void buttonUnits_Click(object sender, EventArgs e)
        {
            if (unitFilterForm == null)
                unitFilterForm = new UnitFilterForm();
            unitFilterForm.ShowDialog(this);
        }

        private void buttonResponsibles_Click(object sender, EventArgs e)
        {
            if (responsibleFilterForm == null)
                responsibleFilterForm = new ResponsibleFilterForm();
            responsibleFilterForm.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            dateTimeIntervalControl = new DateTimeIntervalControl();
            buttonUnits = new SimpleButton();
            buttonResponsibles = new SimpleButton();
            SuspendLayout();
            // 
            // dateTimeIntervalControl
            // 
            dateTimeIntervalControl.Name = "dateTimeIntervalControl";
            dateTimeIntervalControl.Location = new Point(12, 12);
            // 
            // buttonUnits
            // 
            buttonUnits.Name = "buttonUnits";
            buttonUnits.Location = new Point(12, dateTimeIntervalControl.Bottom + 12);
            buttonUnits.Size = new Size(150, 23);
            buttonUnits.Click += buttonUnits_Click;
            // 
            // buttonResponsibles
            // 
            buttonResponsibles.Name = "buttonResponsibles";
            buttonResponsibles.Location = new Point(168, dateTimeIntervalControl.Bottom + 12);
            buttonResponsibles.Size = new Size(150, 23);
            buttonResponsibles.Click += buttonResponsibles_Click;
            // 
            // RecordsReportControl
            // 
            Controls.Add(dateTimeIntervalControl);
            Controls.Add(buttonUnits);
            Controls.Add(buttonResponsibles);
            Name = "RecordsReportControl";
            Size = new Size(Math.Max(330, dateTimeIntervalControl.Right + 12), buttonUnits.Bottom + 12);
            ResumeLayout(false);
        }
    }
}
