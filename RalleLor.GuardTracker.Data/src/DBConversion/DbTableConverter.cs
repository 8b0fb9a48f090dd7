/*
 * Declares, per table, which indexes must exist, which extra index names may stay and which
 * columns need renaming, and applies those rules to an SQLite database. DbTableData bundles one
 * table's rules and DbIndexData derives each required index's name from its table and columns.
 * DbTableConverter walks a fixed set of four table descriptions: IsIndexConversionNeeded answers
 * whether DoIndexConversion would change anything, while DoColumnConversion renames columns
 * separately. A table's arrays are read only when its matching flag is true, so a table whose flag
 * is false may leave them null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Data.Utils;
using JetBrains.Annotations;

namespace RalleLor.GuardTracker.Data.DBConversion
{
	//--------------------------------------------------------------------------------

	internal class DbTableData
	{
		//--------------------------------------------------------------------------
		#region public

		public static DbTableData CreateForRecord()
		{
			// The constructor is private, so these factory methods are the only way to build a
			// description and each sets every member it needs.
			DbTableData obj = new DbTableData();

			obj.TableName = "XPRecord";

			// With both flags true, IndexDataToCreateArray and IndexNameDefaultArray must be
			// non-null for index conversion and ColumnDataToRenameArray must be non-null for
			// column conversion.
			obj.IndexConversion = true;
			obj.ColumnConversion = true;

			obj.IndexDataToCreateArray = new DbIndexData[]
			{
				DbIndexData.CreateForRecord("TimeStamp"),
				DbIndexData.CreateForRecord("Hidden", "RecordType"),
				DbIndexData.CreateForRecord("Hidden", "TimeStamp", "RecordType"),
				DbIndexData.CreateForRecord("Hidden", "Unit", "TimeStamp", "RecordType"),
				DbIndexData.CreateForRecord("Hidden", "Responsible", "TimeStamp", "RecordType"),
				DbIndexData.CreateForRecord("Hidden", "ExtUnread", "Unit", "RecordType")
			};

			// Existing indexes with these names are kept even though they are not in
			// IndexDataToCreateArray; matching ignores case.
			obj.IndexNameDefaultArray = new string[]
			{
				"iUnit_XPRecord",
				"iResponsible_XPRecord"
			};

			// Each entry pairs an old column name with its new one; the rename happens only while
			// the old column exists and the new one does not.
			obj.ColumnDataToRenameArray = new DbColumnData[]
			{
				new DbColumnData("Key", "TouchKeyCode"),
				new DbColumnData("KeyName", "TouchKeyName")
			};

			return obj;
		}

		public static DbTableData CreateForGeoPoint()
		{
			DbTableData obj = new DbTableData();

			obj.TableName = "XPGeoPoint";

			obj.IndexConversion = true;
			obj.ColumnConversion = false;

			obj.IndexDataToCreateArray = new DbIndexData[]
			{
				DbIndexData.CreateForGeoPoint("TimeStamp"),
				DbIndexData.CreateForGeoPoint("Record", "TimeStamp"),
				DbIndexData.CreateForGeoPoint("Unit", "TimeStamp")
			};

			obj.IndexNameDefaultArray = new string[]
			{
				"iUnit_XPGeoPoint",
				"iRecord_XPGeoPoint"
			};

			return obj;
		}

		public static DbTableData CreateForAlarm()
		{
			DbTableData obj = new DbTableData();

			obj.TableName = "XPAlarm";

			obj.IndexConversion = true;
			obj.ColumnConversion = false;

			obj.IndexDataToCreateArray = new DbIndexData[]
			{
				DbIndexData.CreateForAlarm("Unit", "AlarmType", "ReceiveTime"),
				DbIndexData.CreateForAlarm("Unit", "ReceiveTime"),
				DbIndexData.CreateForAlarm("ReceiveTime")
			};

			obj.IndexNameDefaultArray = new string[]
			{
				"iUnit_XPAlarm"
			};

			return obj;
		}

		public static DbTableData CreateForResponsible()
		{
			DbTableData obj = new DbTableData();

			obj.TableName = "XPResponsible";

			// IndexConversion is false, so the index arrays stay null and are never read for this
			// table.
			obj.IndexConversion = false;
			obj.ColumnConversion = true;

			obj.ColumnDataToRenameArray = new DbColumnData[]
			{
				new DbColumnData("TouchKey", "TouchKeyCode"),
				new DbColumnData("TouchKeyIdentifier", "TouchKeyName")
			};

			return obj;
		}

		public string TableName { get; private set; }

		public bool IndexConversion { get; private set; }

		public bool ColumnConversion { get; private set; }

		public DbIndexData[] IndexDataToCreateArray { get; private set; }

		public string[] IndexNameDefaultArray { get; private set; }

		public DbColumnData[] ColumnDataToRenameArray { get; private set; }

		#endregion
		//--------------------------------------------------------------------------
		#region private

		private DbTableData()
		{
		}

		#endregion
	}

	//--------------------------------------------------------------------------------
	#region DbIndexData

	internal class DbIndexData
	{
		public static DbIndexData CreateForRecord(params string[] columns) { return new DbIndexData("XPRecord", columns); }

		public static DbIndexData CreateForGeoPoint(params string[] columns) { return new DbIndexData("XPGeoPoint", columns); }

		public static DbIndexData CreateForAlarm(params string[] columns) { return new DbIndexData("XPAlarm", columns); }

		private DbIndexData(
			string tableName,
			string[] columns)
		{
			// The caller's array is kept as is and is returned by Columns.
			this.columns = columns;

			// For CreateForRecord("Hidden", "RecordType") the components are idx, XPRecord, Hidden
			// and RecordType, which are joined with "_" into the index name.
			IEnumerable<string> indexNameComponents = new[] { "idx", tableName }.Concat(columns);

			this.indexName = StringUtils.ConcatStrings("_", indexNameComponents);
		}

		public string[] Columns
		{
			get { return columns; }
		}

		public string IndexName
		{
			get { return indexName; }
		}

		//--------------------------------------------------------------------------
		#region private

		private readonly string[] columns;

		private readonly string indexName;

		#endregion
	}

	#endregion
	//--------------------------------------------------------------------------------
	#region DbTableConverter

	public static class DbTableConverter
	{
		public static bool IsIndexConversionNeeded([NotNull] SQLiteConnectionWrapper connWrapper)
		{
			// Mirrors DoIndexConversion: it is true when any flagged table lacks a required index
			// or has an index that IsIndexAllowed rejects. The && short-circuit keeps tables with
			// IndexConversion false, whose arrays may be null, from being read.
			return tableDataArray.Any(
				tableData => tableData.IndexConversion && (tableData.IndexDataToCreateArray.Any(indexData => !DBQueryHelper.IsIndexExists(connWrapper, indexData.IndexName))
					|| DBQueryHelper.GetTableIndexNameArray(connWrapper, tableData.TableName).
						Any(indexName => !IsIndexAllowed(tableData, indexName))));
		}

		public static void DoIndexConversion([NotNull] SQLiteConnectionWrapper connWrapper)
		{
			foreach (DbTableData tableData in tableDataArray)
			{
				if (!tableData.IndexConversion)
					continue;

				// Missing indexes are created before stale ones are dropped, and every created
				// name passes IsIndexAllowed, so the drop pass never removes an index this pass
				// made.
				foreach (DbIndexData indexData in tableData.IndexDataToCreateArray)
				{
					if (!DBQueryHelper.IsIndexExists(connWrapper, indexData.IndexName))
						DBQueryHelper.CreateIndex(connWrapper, indexData.IndexName, tableData.TableName, indexData.Columns);
				}

				// Every index on the table that is neither required nor a default name is dropped.
				foreach (string indexName in DBQueryHelper.GetTableIndexNameArray(connWrapper, tableData.TableName))
				{
					if (!IsIndexAllowed(tableData, indexName))
						DBQueryHelper.DropIndex(connWrapper, indexName);
				}
			}
		}

		public static void DoColumnConversion([NotNull] SQLiteConnectionWrapper connWrapper)
		{
			foreach (DbTableData tableData in tableDataArray)
			{
				if (!tableData.ColumnConversion)
					continue;

				foreach (DbColumnData columnData in tableData.ColumnDataToRenameArray)
				{
					// Because of IsRenameColumnNeeded, rerunning after a rename does nothing, and
					// a table that already has both columns is left untouched.
					if (IsRenameColumnNeeded(connWrapper, tableData, columnData))
						DBQueryHelper.RenameColumn(connWrapper, tableData.TableName, columnData.OldName, columnData.NewName);
				}
			}
		}

		//--------------------------------------------------------------------------
		#region private

		private static readonly DbTableData[] tableDataArray = new[]
		{
			DbTableData.CreateForRecord(),
			DbTableData.CreateForGeoPoint(),
			DbTableData.CreateForAlarm(),
			DbTableData.CreateForResponsible()
		};

		/// <summary>
		/// Compares names case-insensitively against both the required index names and the default
		/// names.
		/// </summary>
		private static bool IsIndexAllowed(DbTableData tableData, string indexName)
		{
			return
				tableData.IndexDataToCreateArray.Any(indexDataToCreate => string.Equals(indexDataToCreate.IndexName, indexName, StringComparison.OrdinalIgnoreCase)) ||
				tableData.IndexNameDefaultArray.Any(indexNameDefault => string.Equals(indexNameDefault, indexName, StringComparison.OrdinalIgnoreCase));
		}

		private static bool IsRenameColumnNeeded(SQLiteConnectionWrapper connWrapper, DbTableData tableData, DbColumnData columnData)
		{
			return DBQueryHelper.IsColumnExists(connWrapper, tableData.TableName, columnData.OldName) &&
				!DBQueryHelper.IsColumnExists(connWrapper, tableData.TableName, columnData.NewName);
		}

		#endregion
	}

	#endregion
	//--------------------------------------------------------------------------------
} //end of namespace
