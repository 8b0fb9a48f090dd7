/*
 * Helpers for the import code: finding a data file near the application's startup folder, checking
 * DataRow states before their values are read, following the Unit2Map, Unit2Crew and Unit2Boss
 * link rows from one side to the other, and formatting a DateTime as an Access date expression.
 * The methods keep no state and do not call each other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace RalleLor.GuardTracker.Import.v3 {
    internal static class DataUtils {
        /// <summary>
        /// searches the dataset file in the data or current folder
        /// </summary>
        public static string GetDataPath(string fileName) {
            // First try: the file directly beside the executable.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, fileName);
            if (File.Exists(path))
                return path;

            // Then look for a Data subfolder, climbing one parent level per pass: pass 0 checks
            // StartupPath/Data/file, pass 1 StartupPath/../Data/file, up to pass 10 with ten
            // parent steps, so eleven folders in all.
            path = Path.Combine("Data", fileName);
            for (int i = 0; i <= 10; i++) {
                string fullPath = Path.Combine(System.Windows.Forms.Application.StartupPath, path);
                if (File.Exists(fullPath))
                    return fullPath;
                else
                    path = Path.Combine("..", path);
            }
            // Not found anywhere: callers get an empty string rather than null or an exception.
            return "";
        }

        public static bool IsRowStateValid(DataRow row) {
            // Deleted and detached rows are excluded, since reading column values of a deleted row
            // throws; a null row also counts as invalid.
            return row != null && (row.RowState & DataRowState.Deleted) == 0 && (row.RowState & DataRowState.Detached) == 0;
        }

        public static bool IsAdded(DataRow row) {
            return row != null && (row.RowState & DataRowState.Added) != 0;
        }

        /// <summary>
        /// Gets all maps of a unit Row
        /// </summary>
        public static GuardTrackerDataSet.MapRow[] GetMapRows(GuardTrackerDataSet.UnitRow unitRow) {
            var u2mRows = unitRow.GetUnit2MapRows();
            // No links gives null, not an empty array, so callers must check for null; the three
            // methods below behave the same way.
            if (u2mRows == null || u2mRows.Length == 0)
                return null;
            
            List<GuardTrackerDataSet.MapRow> result = new List<GuardTrackerDataSet.MapRow>();
            foreach (GuardTrackerDataSet.Unit2MapRow u2mRow in u2mRows) {
                // One map per link row, in link order; a map linked twice appears twice.
                result.Add(u2mRow.MapRow);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Gets all crews of a unit Row
        /// </summary>
        public static GuardTrackerDataSet.CrewRow[] GetCrewRows(GuardTrackerDataSet.UnitRow unitRow) {
            var u2mRows = unitRow.GetUnit2CrewRows();
            if (u2mRows == null || u2mRows.Length == 0)
                return null;

            List<GuardTrackerDataSet.CrewRow> result = new List<GuardTrackerDataSet.CrewRow>();
            foreach (GuardTrackerDataSet.Unit2CrewRow u2mRow in u2mRows) {
                result.Add(u2mRow.CrewRow);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Gets all bosses of a unit Row
        /// </summary>
        public static GuardTrackerDataSet.BossRow[] GetBossRows(GuardTrackerDataSet.UnitRow unitRow) {
            var u2bRows = unitRow.GetUnit2BossRows();
            if (u2bRows == null || u2bRows.Length == 0)
                return null;

            List<GuardTrackerDataSet.BossRow> result = new List<GuardTrackerDataSet.BossRow>();
            foreach (GuardTrackerDataSet.Unit2BossRow u2mRow in u2bRows) {
                result.Add(u2mRow.BossRow);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Gets all units of an map row
        /// </summary>
        public static GuardTrackerDataSet.UnitRow[] GetUnitRows(GuardTrackerDataSet.MapRow mapRow) {
            var u2mRows = mapRow.GetUnit2MapRows();
            if (u2mRows == null || u2mRows.Length == 0)
                return null;

            GuardTrackerDataSet.UnitRow[] result = new GuardTrackerDataSet.UnitRow[u2mRows.Length];
            for (int i = 0; i < u2mRows.Length; i++) {
                result[i] = u2mRows[i].UnitRow;
            }
            return result;
        }
            
        /// <summary>
        /// compatible to access date 
        /// </summary>
        public static string DateTime2String(DateTime time) {
            // Invariant culture keeps the date text independent of the machine's regional
            // settings, and the # delimiters inside CDate make Access SQL read it as a date.
            return string.Format("CDate(#{0}#)", time.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo));
        }

    }
}
