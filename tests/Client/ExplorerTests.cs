/*
 * Seeds a vehicle, a building, a group and a responsible with CreateUnits, then drives the
 * explorer panel from inside the main window's message loop. The check lists the unit grid,
 * selects the building through ShowResponsibles and reads its responsibles detail, then selects
 * the vehicle and expands its inputs. Finally it switches the root to groups. Any assertion
 * failure is caught on the window's thread and rethrown after the window closes.
 */
using System.Linq;
using System.Threading;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NUnit.Framework;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The explorer panel of the main window over a database holding two units, a group and a
    /// responsible: the unit and group grids, a unit's details and the selection it hands on.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class ExplorerTests
    {
        /// <summary>
        /// A new helper per test gives each test its own server and data folder, which is deleted
        /// on TearDown.
        /// </summary>
        private ClientTestHelper client;

        [SetUp]
        public void SetUp()
        {
            client = new ClientTestHelper();
        }

        [TearDown]
        public void TearDown()
        {
            client.Dispose();
        }

        /// <summary>
        /// Returns the detail view expanded under the focused row; the callers expand a relation
        /// first, otherwise there is no visible detail to read.
        /// </summary>
        private static ColumnView GetFocusedDetailView(GridView view)
        {
            return (ColumnView)view.GetVisibleDetailView(view.FocusedRowHandle);
        }

        [Test]
        public void Explorer_ListsUnitsAndGroups_OpensAUnitsDetails_HandsOnTheSelectedUnit()
        {
            var ids = client.CreateUnits();
            client.RunMainForm(form =>
            {
                var explorer = form.Explorer;
                var grid = ClientTestHelper.FindControl<GridControl>(explorer, "gridControl");
                var unitsView = (GridView)grid.MainView;
                // Truck and Depot appear in the order of their numbers, 1 and 2, as CreateUnits
                // saved them.
                Assert.That(((VirtualUnitList)grid.DataSource).Select(unit => unit.Name), Is.EqualTo(new[] { "Truck", "Depot" }));

                var changes = 0;
                explorer.SelectedUnitChanged += (sender, e) => changes++;
                // ShowResponsibles both selects the building and opens its responsibles detail, as
                // the next three assertions check.
                explorer.ShowResponsibles(ids[1]);
                Assert.That(explorer.SelectedUnit.Id, Is.EqualTo(ids[1]));
                Assert.That(changes, Is.GreaterThan(0), "SelectedUnitChanged");
                var responsibles = (VirtualResponsibleList)GetFocusedDetailView(unitsView).DataSource;
                Assert.That(responsibles.Select(responsible => responsible.Person.Surname), Is.EqualTo(new[] { "Nowak" }));

                explorer.SelectedUnitId = ids[0];
                // The Inputs relation is expanded by name for the newly focused row; selecting the
                // unit alone does not open it.
                unitsView.ExpandMasterRow(unitsView.FocusedRowHandle, "Inputs");
                var inputs = (VirtualInputList)GetFocusedDetailView(unitsView).DataSource;
                // The count must equal the device's inputs and be above zero, so the comparison
                // cannot pass on two empty lists.
                Assert.That(inputs.Count, Is.EqualTo(explorer.SelectedUnit.Device.Inputs.Length).And.GreaterThan(0));

                ((GridViewExplorer)explorer.Controls[0]).CurrentRootType = RootType.Groups;
                // Changing the root type swaps the grid's main view, which is how the switch is
                // detected.
                Assert.That(grid.MainView.Name, Is.EqualTo("gridViewGroups"));
                Assert.That(((VirtualGroupList)grid.DataSource).Select(group => group.Name), Does.Contain("Patrol"));
                Assert.That(explorer.SelectedUnit.Id, Is.EqualTo(ids[0]), "the selected unit, shown under its group");
                // the root type is kept in the run's one config.xml: later tests start in the units grid
                ((GridViewExplorer)explorer.Controls[0]).CurrentRootType = RootType.Units;
            });
        }
    }
}
