using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Reports
{
    /// <summary>
    /// Reports tab of the units: the units picked in the unit filter dialog; nothing picked means
    /// all units. The control is built in code and needs no resources of its own.
    /// </summary>
    public class UnitsReportControl : XtraUserControl
    {
        private SimpleButton buttonUnits;

        /// <summary>
        /// Created on first use; it keeps its choice between showings.
        /// </summary>
        private UnitFilterForm unitFilterForm;

        public UnitsReportControl()
        {
            InitializeComponent();

            buttonUnits.Text = GTLocalizer.GetString(GTStringId.Caption_Object);
        }

        /// <summary>
        /// Lists the chosen units by number. Returns null, after telling the user, when there is no
        /// unit to list.
        /// </summary>
        public XtraReport GetReport()
        {
            var unitIds = unitFilterForm == null ? null : unitFilterForm.GetSelectedUnitIdList();

            IUnit[] units = GTClient.Instance.ObjectManager.Units
                .Where(unit => MiscUtils.IsArrayNullOrEmpty(unitIds) || unitIds.Contains(unit.Id))
                .OrderBy(unit => unit.Number)
                .ToArray();

            if (units.Length == 0)
            {
                MsgHelper.Info(this, GTLocalizer.GetString(GTStringId.Caption_NoData));
                return null;
            }

            return new UnitsReport(units);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && unitFilterForm != null)
                unitFilterForm.Dispose();
            base.Dispose(disposing);
        }

        private void buttonUnits_Click(object sender, EventArgs e)
        {
            if (unitFilterForm == null)
                unitFilterForm = new UnitFilterForm();
            unitFilterForm.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            buttonUnits = new SimpleButton();
            SuspendLayout();
            // 
            // buttonUnits
            // 
            buttonUnits.Name = "buttonUnits";
            buttonUnits.Location = new Point(12, 12);
            buttonUnits.Size = new Size(150, 23);
            buttonUnits.Click += buttonUnits_Click;
            // 
            // UnitsReportControl
            // 
            Controls.Add(buttonUnits);
            Name = "UnitsReportControl";
            Size = new Size(330, 47);
            ResumeLayout(false);
        }
    }
}
