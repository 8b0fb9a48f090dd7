/*
 * Moves rows between the main GuardTrackerDataSet and the smaller copies used by the settings and
 * editor forms, and turns constraint failures into readable errors. The GetDataFor methods copy
 * chosen tables into a fresh dataset with constraints suspended, re-enable them through
 * SetEnforceConstraintsWithErrorsCollection and accept changes, so the copy starts with nothing
 * pending. The ImportDataFrom methods later merge only that copy's changes back into the main
 * dataset and delete rows that break its constraints.
 */
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Collections.Generic;
using System.Data;

namespace RalleLor.GuardTracker.Import.v3
{
    internal static class DataHelper
    {
        private static String GetRowsErrorMessage(DataSet ds)
        {
            // Returns empty when no table reports errors; otherwise collects each errored row's
            // RowError table by table and joins them one per line.
            if (!ds.HasErrors)
                return String.Empty;
            List<String> errors = new List<String>();
            foreach (DataTable dt in ds.Tables)
            {
                DataRow[] erroredRows = dt.GetErrors();
                if (erroredRows == null || erroredRows.Length == 0)
                    continue;
                foreach (DataRow row in erroredRows)
                {
                    errors.Add(row.RowError);
                }
            }
            return StringUtils.ConcatStrings(Environment.NewLine, errors);
        }

        private static void Copy(DataTable src, DataTable dst)
        {
            // BeginLoadData suspends notifications, index maintenance and constraints during the
            // import; EndLoadData in finally turns them back on even if an import throws.
            dst.BeginLoadData();
            try
            {
                foreach (DataRow row in src.Rows)
                {
                    // ImportRow keeps the row's values and its RowState, so Added or Modified rows
                    // arrive with the same state.
                    dst.ImportRow(row);
                }
            }
            finally
            {
                dst.EndLoadData();
            }
        }

        /// <summary>
        /// Copy data from src into dst using keys to identify exisitng rows
        /// </summary>
        private static void CopyColumn(DataTable src, DataTable dst, String copyColumnName, String keyColumnName)
        {
            // A null table on either side makes this a no-op.
            if (src == null || dst == null)
                return;
            
            foreach (DataRow row in src.Rows)
            {
                if (!DataUtils.IsRowStateValid(row))
                    continue;
                // Find looks up by dst's primary key, so dst must have one, matched against the
                // value in src's keyColumnName column.
                DataRow target = dst.Rows.Find(row[keyColumnName]);
                // Only differing values are written, so matching rows do not become Modified.
                if (DataUtils.IsRowStateValid(target) && !row[copyColumnName].Equals(target[copyColumnName]))
                {
                    target[copyColumnName] = row[copyColumnName];
                }
            }
        }

        /// <summary>
        /// Gets data required for setting dataset from source dataset
        /// </summary>
        /// <param name="src">Dataset to take data from</param>
        /// <returns>Returns new data set with data loaded</returns>
        public static GuardTrackerDataSet GetDataForSettings(GuardTrackerDataSet src)
        {
            GuardTrackerDataSet ds = new GuardTrackerDataSet();
            ds.EnforceConstraints = false;
            try
            {
                // Tables are copied in this order with constraints off; the finally checks them
                // afterwards and throws a DataException naming the bad rows.
                DataHelper.Copy(src.Unit, ds.Unit);
                DataHelper.Copy(src.Building, ds.Building);
                DataHelper.Copy(src.Car, ds.Car);
                DataHelper.Copy(src.Unit2Line, ds.Unit2Line);
                DataHelper.Copy(src.Line, ds.Line);
                DataHelper.Copy(src.Address, ds.Address);
            }
            finally
            {
                DataHelper.SetEnforceConstraintsWithErrorsCollection(ds);
            }
            // AcceptChanges makes every copied row Unchanged, so GetChanges on the copy later
            // returns only edits made after this point.
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Gets data for editor form
        /// </summary>
        /// <param name="src">Dataset with source data</param>
        /// <returns>Data set with unit/setting data</returns>
        public static GuardTrackerDataSet GetDataForEditor(GuardTrackerDataSet src)
        {
            GuardTrackerDataSet ds = new GuardTrackerDataSet();
            ds.EnforceConstraints = false;
            try
            {
                DataHelper.Copy(src.Address, ds.Address);
                DataHelper.Copy(src.Boss, ds.Boss);
                DataHelper.Copy(src.Building, ds.Building);
                DataHelper.Copy(src.Car, ds.Car);
                DataHelper.Copy(src.Crew, ds.Crew);
                DataHelper.Copy(src.Group, ds.Group);
                DataHelper.Copy(src.Input, ds.Input);
                DataHelper.Copy(src.Sensor, ds.Sensor);
                DataHelper.Copy(src.Output, ds.Output);
                DataHelper.Copy(src.Person, ds.Person);
                DataHelper.Copy(src.Unit, ds.Unit);
                DataHelper.Copy(src.Unit2Boss, ds.Unit2Boss);
                DataHelper.Copy(src.Unit2Crew, ds.Unit2Crew);
                DataHelper.Copy(src.Unit2Group, ds.Unit2Group);
                DataHelper.Copy(src.User, ds.User);
                DataHelper.Copy(src.Perimeter, ds.Perimeter);
            }
            finally
            {
                DataHelper.SetEnforceConstraintsWithErrorsCollection(ds);

            }
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Copies modified data from settings form dataset to the main dataset
        /// </summary>
        public static void ImportDataFromSettings(GuardTrackerDataSet src, GuardTrackerDataSet dst)
        {
            try
            {
                // Only changed rows are merged; preserveChanges false lets incoming values
                // overwrite dst, and MissingSchemaAction.Ignore drops columns or tables dst lacks.
                DataSet ds = src.GetChanges();
                if (ds != null)
                    dst.Merge(ds, false, MissingSchemaAction.Ignore);
            }
            catch (ConstraintException)
            {
                // Rows left with errors are deleted, an Added row being removed outright and an
                // existing row marked Deleted; re-enabling constraints then throws again if
                // violations remain.
                foreach (DataTable table in dst.Tables)
                {
                    DataRow[] rows = table.GetErrors();
                    if (rows == null || rows.Length == 0)
                        continue;
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                    }
                }
                dst.EnforceConstraints = true;
            }
        }

        /// <summary>
        /// Merges changes from form dataset to the main dataset
        /// </summary>
        /// <param name="src">Form dataset</param>
        /// <param name="dst">Main dataset</param>
        public static void ImportDataFromEditor(GuardTrackerDataSet src, GuardTrackerDataSet dst)
        {
            // Arguments run from the main dataset into the editor copy: before merging, editor
            // rows receive the main dataset's current Unit State and CallFailAlarm, Input State
            // and Value, Output State and Perimeter State, so the merge writes those values
            // instead of older ones; rows changed this way also become Modified and are merged.
            DataHelper.CopyColumn(dst.Unit, src.Unit, 
                dst.Unit.StateColumn.ColumnName, dst.Unit.UnitIDColumn.ColumnName);
            DataHelper.CopyColumn(dst.Unit, src.Unit,
                dst.Unit.CallFailAlarmColumn.ColumnName, dst.Unit.UnitIDColumn.ColumnName);
            DataHelper.CopyColumn(dst.Input, src.Input,
                dst.Input.StateColumn.ColumnName, dst.Input.InputIDColumn.ColumnName);
            DataHelper.CopyColumn(dst.Input, src.Input,
                dst.Input.ValueColumn.ColumnName, dst.Input.InputIDColumn.ColumnName);
            DataHelper.CopyColumn(dst.Output, src.Output,
                dst.Output.StateColumn.ColumnName, dst.Output.OutputIDColumn.ColumnName);
            DataHelper.CopyColumn(dst.Perimeter, src.Perimeter, 
                dst.Perimeter.StateColumn.ColumnName, dst.Perimeter.PerimeterIDColumn.ColumnName);
            try
            {
                DataSet ds = src.GetChanges();
                if (ds != null)
                    dst.Merge(ds, false, MissingSchemaAction.Ignore);
            }
            catch (ConstraintException)
            {
                foreach (DataTable table in dst.Tables)
                {
                    // Tables without errors are skipped before GetErrors is called; the rest of
                    // the handling matches ImportDataFromSettings.
                    if (!table.HasErrors)
                        continue;
                    DataRow[] rows = table.GetErrors();
                    if (rows == null || rows.Length == 0)
                        continue;
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                    }
                }
                dst.EnforceConstraints = true;
            }
        }

        /// <summary>
        /// Sets EnforceConstraints flag for the dataset and reports possible error
        /// </summary>
        public static void SetEnforceConstraintsWithErrorsCollection(DataSet ds)
        {
            try
            {
                // Re-enabling validates all rows; a ConstraintException is rethrown as a
                // DataException whose message lists the row errors and whose inner exception is
                // the original.
                ds.EnforceConstraints = true;
            }
            catch (ConstraintException ce)
            {
                throw new DataException(DataHelper.GetRowsErrorMessage(ds), ce);
            }
        }

    }
}
