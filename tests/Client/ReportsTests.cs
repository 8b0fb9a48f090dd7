/*
 * Tests the reports window against fixed data. One-time setup writes three vehicles and four
 * records, all timed relative to one captured moment. It starts the client singleton on that data
 * and shuts it down at the end. Each test gets a freshly shown ReportsForm. PickVehiclesAndReport
 * clicks a tab's units button, ticks rows in the unit filter dialog that opens, presses the report
 * button and flattens the preview grid into string rows, which each test compares with the
 * fixture.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Reports;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// Tools › Reports on the running client over three vehicles with records, the first and the third with a responsible:
    /// each tab's units picked in the unit filter dialog (and the records tab's interval) select the
    /// rows of the report preview.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class ReportsTests
    {
        private ClientTestHelper client;
        private ReportsForm reports;
        /// <summary>
        /// Captured once so the record timestamps and the records tab's interval share one
        /// reference point.
        /// </summary>
        private DateTime now;

        [OneTimeSetUp]
        public void OneTimeSetUp()
        {
            client = new ClientTestHelper();
            now = DateTime.Now;
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                // Both local helpers write into the one session opened here, and nothing is stored
                // until CommitChanges below.
                IVehicle AddVehicle(int number, string name)
                {
                    var vehicle = session.CreateElement<IVehicle>();
                    vehicle.Number = number;
                    vehicle.Name = name;
                    return vehicle;
                }
                void AddRecord(IUnit unit, double hours, string message)
                {
                    var record = session.CreateElement<IRecord>();
                    record.Unit = unit;
                    record.TimeStamp = now.AddHours(hours);
                    record.Message = message;
                }
                var a = AddVehicle(1, "A");
                var b = AddVehicle(2, "B");
                var c = AddVehicle(3, "C");
                // One responsible is shared by vehicles 1 and 3, so the units report shows it on
                // two rows and vehicle 2 has none.
                var responsible = session.CreateElement<IResponsible>();
                responsible.Person.Surname = "Novak";
                a.EditorResponsibles.Add(responsible);
                c.EditorResponsibles.Add(responsible);
                // Offsets are in hours from now. The -72 record falls outside the one-day interval
                // the records test sets, while -2 and -1 fall inside it, so only A's old record
                // should be filtered out.
                AddRecord(a, -72, "A old");
                AddRecord(a, -2, "A recent");
                AddRecord(b, -1, "B recent");
                AddRecord(c, -1, "C recent");
                session.CommitChanges();
            }
            // Started only after the commit, once the fixture is in the database.
            GTClient.Instance.Start(client.DataSessionProvider);
        }

        [OneTimeTearDown]
        public void OneTimeTearDown()
        {
            // The client is shut down before the helper that owns the data session provider it was
            // started with is disposed.
            GTClient.Instance.Shutdown();
            client.Dispose();
        }

        [SetUp]
        public void SetUp()
        {
            // A new form per test, so a tab selection or filter pick from one test does not carry
            // into the next.
            reports = new ReportsForm();
            reports.Show();
        }

        [TearDown]
        public void TearDown()
        {
            reports.Close();
            reports.Dispose();
        }

        /// <summary>
        /// Picks the vehicles at the given list indices (ordered by caption) in the tab's unit filter
        /// dialog, then builds the report and returns the preview's rows.
        /// </summary>
        private string[][] PickVehiclesAndReport(Control tab, params int[] indices)
        {
            // The first delegate opens the unit filter dialog. The second is handed the open forms
            // and acts only once a UnitFilterForm is among them.
            ClientTestHelper.WhileAnswering(() =>
            {
                ClientTestHelper.FindControl<SimpleButton>(tab, "buttonUnits").PerformClick();
                return true;
            }, forms =>
            {
                var filter = forms.OfType<UnitFilterForm>().FirstOrDefault();
                if (filter == null)
                    return false;
                var cars = ClientTestHelper.FindControl<CheckedListBoxControl>(filter, "checkedListBoxCar");
                // Indices are list positions, not vehicle numbers. With captions sorted, 0, 1 and
                // 2 map to A, B and C in this fixture.
                foreach (int index in indices)
                    cars.SetItemChecked(index, true);
                ClientTestHelper.FindControl<SimpleButton>(filter, "simpleButtonOk").PerformClick();
                return true;
            });

            ClientTestHelper.FindControl<SimpleButton>(reports, "buttonReport").PerformClick();
            // Single requires exactly one preview window to be open, so a leftover preview would
            // fail the test here.
            var preview = Application.OpenForms.OfType<PrintPreviewForm>().Single();
            var grid = preview.Controls.OfType<DataGridView>().Single();
            // Each grid row becomes an array of its cell texts. The cast to string requires every
            // cell value to be a string or null.
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => (string)cell.Value).ToArray())
                .ToArray();
        }

        [Test]
        public void RecordsReport_ForTwoPickedUnitsAndAnInterval_ListsTheirRecordsInIt()
        {
            var tab = ClientTestHelper.FindControl<RecordsReportControl>(reports, "recordsReportControl");
            // Sets the interval from one day back to now, which keeps the -2 and -1 hour records
            // and drops the -72 hour one.
            ClientTestHelper.FindControl<DateTimeIntervalControl>(tab, "dateTimeIntervalControl").SetValues(now.AddDays(-1), now, true, false);

            var rows = PickVehiclesAndReport(tab, 0, 1);

            // Columns 1 and 2 are joined as caption and message. For example, vehicle A's recent
            // record must give "1. A: A recent", and vehicle C is excluded because only rows 0 and
            // 1 were picked.
            Assert.That(rows.Select(row => row[1] + ": " + row[2]).ToArray(), Is.EqualTo(new[] { "1. A: A recent", "2. B: B recent" }));
        }

        [Test]
        public void UnitsReport_ForTwoPickedUnits_ListsThemWithTheirResponsibles()
        {
            // Switches to the units page, as a user would, before its control is driven.
            ClientTestHelper.FindControl<DevExpress.XtraTab.XtraTabControl>(reports, "xtraTabControl").SelectedTabPage =
                ClientTestHelper.FindControl<DevExpress.XtraTab.XtraTabPage>(reports, "xtraTabPageUnits");
            var tab = ClientTestHelper.FindControl<UnitsReportControl>(reports, "unitsReportControl");

            var rows = PickVehiclesAndReport(tab, 0, 2);

            // Columns 0, 1 and 4 carry number, name and responsible surname. Picking rows 0 and 2
            // selects A and C, which are exactly the two vehicles given the responsible.
            Assert.That(rows.Select(row => string.Join("|", row[0], row[1], row[4])).ToArray(), Is.EqualTo(new[] { "1|A|Novak", "3|C|Novak" }));
        }
    }
}
