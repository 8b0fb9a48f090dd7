/*
 * Fills a GuardTrackerDataSet with default rows and writes each changed table back through the
 * data access layer's table adapters. CreateDefaultData runs three steps in order: one sensor if
 * none exist, inputs 1 to 16 per unit, and perimeters 1 to 4 per unit.
 */
using System;

namespace RalleLor.GuardTracker.Import.v3 {
    internal class DefaultDataCreator_v34 {

        private DataAccessLayer dal;

        public DefaultDataCreator_v34(DataAccessLayer dal) {
            this.dal = dal;
        }

        private void CreateDefaultSensors(GuardTrackerDataSet.SensorDataTable table) {
            // Only an empty sensor table gets the default, so repeated runs add nothing.
            if (table.Count > 0)
                return;
            table.AddSensorRow("RTD-02", "(U / 3 - 0.5) / 0.01", "°C");
            dal.SensorTableAdapter.Update(table);
        }

        /// <summary>
        /// Creates for any unit 16 default inputs.
        /// All inputs, which are no the default, are deleted
        /// </summary>
        private void CreateDefaultInputs(GuardTrackerDataSet ds) {

            foreach (GuardTrackerDataSet.UnitRow unit in ds.Unit) {
                GuardTrackerDataSet.InputRow[] inputs = unit.GetInputRows();
                for (int i = 1; i <= 16; i++) {
                    // Missing numbers are added; new inputs 1 to 8 are switched off, while 9 to 16
                    // keep what AddDefaultInputRow set.
                    if (!Array.Exists(inputs, (GuardTrackerDataSet.InputRow item) => { return !item.IsNumberNull() && item.Number == i; })) {
                        GuardTrackerDataSet.InputRow newInputRow = ds.AddDefaultInputRow(unit, i);
                        if (i <= 8)
                            newInputRow.Use = false;
                    }
                }
                // inputs was read before the additions, so only existing rows are checked; rows
                // with no number or one outside 1..16 are deleted, while duplicates inside the
                // range stay.
                foreach (GuardTrackerDataSet.InputRow input in inputs) {
                    if (input.IsNumberNull() || input.Number > 16 || input.Number < 1)
                        input.Delete();
                }
            }
            // One Update writes both the added and the deleted input rows.
            dal.InputTableAdapter.Update(ds.Input);
        }

        /// ab Version 3.3.0 gibt es bis zu 4 Perimeter
        private void CreateDefaultPerimeters(GuardTrackerDataSet ds) {

            foreach (GuardTrackerDataSet.UnitRow unit in ds.Unit) {
                GuardTrackerDataSet.PerimeterRow[] perimeters = unit.GetPerimeterRows();
                for (int i = 1; i <= 4; i++) {
                    // Existing perimeters are never removed; only missing numbers 1 to 4 are
                    // added.
                    if (!Array.Exists(perimeters, (GuardTrackerDataSet.PerimeterRow item) => { return item.Number == i; })) {
                        ds.AddDefaultPerimeterRow(unit, i);
                    }
                }
            }
            dal.PerimeterTableAdapter.Update(ds.Perimeter);
        }

        public void CreateDefaultData(GuardTrackerDataSet ds) {
            CreateDefaultSensors(ds.Sensor);
            CreateDefaultInputs(ds);
            CreateDefaultPerimeters(ds);
        }

    }
}
