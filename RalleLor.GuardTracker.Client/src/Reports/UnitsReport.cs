using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Reports
{
    /// <summary>
    /// Report of units: number, name, kind, address and responsibles of each unit, as text.
    /// </summary>
    internal class UnitsReport : XtraReport
    {
        public UnitsReport(IUnit[] units)
        {
            DisplayName = GTLocalizer.GetString(GTStringId.Caption_Object);

            // The column names are the captions the report shows; they are the data editor's
            // localized property names where one exists.
            var table = new DataTable();
            table.Columns.Add(GetPropertyName("Unit.Number"));
            table.Columns.Add(GetPropertyName("Unit.Name"));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Object));
            table.Columns.Add(GetPropertyName("Building.Address"));
            table.Columns.Add(GetPropertyName("Unit.Responsibles"));

            foreach (IUnit unit in units)
            {
                // Only buildings carry an address.
                IAddress address = unit.UnitType == UnitType.Building ? ((IBuilding)unit).Address : null;

                table.Rows.Add(
                    unit.Number.ToString(),
                    unit.Name,
                    GTLocalizer.GetString(unit.UnitType == UnitType.Building ? GTStringId.Caption_StationaryObject : GTStringId.Caption_MovableObject),
                    address == null ? string.Empty : address.GetCaption(),
                    string.Join(", ", unit.Responsibles.Select(responsible => responsible.GetCaption())));
            }

            DataSource = table;
        }

        private static string GetPropertyName(string key)
        {
            return LocalizationHelper.GetResourceString(typeof(DummyResFinder), LocalizationHelper.PropertyNamesFileName, key);
        }
    }
}
