/*
 * Upgrades the schema of an older Jet database file in place, then fills in default data.
 * ConvertDataBase raises the Jet 4.0 MaxLocksPerFile registry value and opens a DataAccessLayer on
 * the file. It runs one conversion step per table in a fixed order and restores the registry value
 * in a finally block. Most steps read the table's current schema first. They add only the columns
 * that are missing, create a table only when it is absent, or return when the table does not
 * exist, so a partly converted file can be run through again. The shared ds field supplies the
 * table and column names.
 */
using System;
using System.Data;
using Microsoft.Win32;
using RalleLor.GuardTracker.Import.v122;

namespace RalleLor.GuardTracker.Import.v3
{
	internal class DatabaseConverter_v2_To_v3 
	{
		#region Вспомогательные методы

		#region Управление MaxLocksPerFile в реестре

		private const string maxLocksPerFileValueName = "MaxLocksPerFile";
		/// <summary>
		/// Large fixed limit used while the conversion runs. The machine's previous value is kept
		/// in savedMaxLocksPerFiles.
		/// </summary>
		private const int maxLocksPerFileValue = 100000000;
		private int savedMaxLocksPerFiles;
		/// <summary>
		/// Becomes true only after the old value was read and the new one written. This means
		/// RestoreMaxLocksPerFiles never writes back a value that was never read.
		/// </summary>
		private bool isMaxLocksPerFileSaved;

		private RegistryKey OpenJet40RegistryKey()
		{
			// Opened for writing under HKEY_LOCAL_MACHINE. OpenSubKey returns null when the key is
			// missing, and the callers' try/catch absorbs the resulting exception.
			return Registry.LocalMachine.OpenSubKey("software\\microsoft\\jet\\4.0\\engines\\jet 4.0", true);
		}

		private void SetMaxLocksPerFile(RegistryKey key, int value)
		{
			key.SetValue(maxLocksPerFileValueName, value);			
		}

		private int GetMaxLocksPerFile(RegistryKey key)
		{
			// The unboxing cast throws when the value is absent or is not a DWORD.
			// ChangeMaxLocksPerFiles catches this, and the limit stays unchanged.
			return (int)key.GetValue(maxLocksPerFileValueName);			
		}

		private void ChangeMaxLocksPerFiles()
		{
			isMaxLocksPerFileSaved = false;
			// Any failure is swallowed. The conversion then runs with the machine's current lock
			// limit, and the flag stays false.
			try
			{
				RegistryKey key = OpenJet40RegistryKey();
				savedMaxLocksPerFiles = GetMaxLocksPerFile(key);
				SetMaxLocksPerFile(key, maxLocksPerFileValue);
				key.Close();
				isMaxLocksPerFileSaved = true;
			}
			catch
			{
			}
		}
		
		private void RestoreMaxLocksPerFiles()
		{
            // Nothing was changed, so there is nothing to put back.
            if (!isMaxLocksPerFileSaved)
                return;

			try
			{
				RegistryKey key = OpenJet40RegistryKey();
				SetMaxLocksPerFile(key, savedMaxLocksPerFiles);
				key.Close();
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// Used by the steps below only as a source of table and column names.
		/// </summary>
		GuardTrackerDataSet ds = new GuardTrackerDataSet();
		#region Таблица PacketGeo

		private void ConvertPacketGeo(DataAccessLayer dal)
		{
			string packetGeoOld = "PacketGeo";
			DataTable schemaOld = dal.GetSchema(packetGeoOld);

			if(schemaOld == null) return;

			// EventID has to exist in PacketGeo before the copy, because it is one of the columns
			// copied into GeoPoint.
			if(!dal.IsColumnExists(schemaOld, ds.GeoPoint.EventIDColumn.ColumnName))
				dal.AddColumn(packetGeoOld, ds.GeoPoint.EventIDColumn.ColumnName, "INTEGER");

			DataTable schemaNew = dal.GetSchema(ds.GeoPoint.TableName);
			// If GeoPoint already exists, the copy is skipped and PacketGeo is left in place.
			if(schemaNew != null) return;

			string[] columns = new string[] {	ds.GeoPoint.UnitIDColumn.ColumnName,
												ds.GeoPoint.LatColumn.ColumnName,
												ds.GeoPoint.LonColumn.ColumnName,
												ds.GeoPoint.SpeedColumn.ColumnName,
												ds.GeoPoint.CourseColumn.ColumnName,
												ds.GeoPoint.TimeStampColumn.ColumnName,
												ds.GeoPoint.EventIDColumn.ColumnName};
			dal.CreateTableFromTable(packetGeoOld, ds.GeoPoint.TableName, columns);

			dal.CreateIndex(ds.GeoPoint.TableName, ds.GeoPoint.TimeStampColumn.ColumnName);
			dal.CreateIndex(ds.GeoPoint.TableName, ds.GeoPoint.UnitIDColumn.ColumnName);
			dal.CreateIndex(ds.GeoPoint.TableName, ds.GeoPoint.EventIDColumn.ColumnName);

			// The old table is dropped only after the new table has been built and indexed.
			dal.RemoveTable(packetGeoOld);
		}		

		#endregion

		#region Таблица PacketInfo
		private void ConvertPacketInfo(DataAccessLayer dal)
		{
			string packetInfoOld = "PacketInfo";
			DataTable schemaOld = dal.GetSchema(packetInfoOld);

			// PacketInfo is dropped outright, and none of its data is carried over.
			if(schemaOld != null)
				dal.RemoveTable(packetInfoOld);
		}		

		#endregion

		#region Таблица Map

		private void ConvertMap(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema( ds.Map.TableName );
			if(curSchema == null) return;
			if(!dal.IsColumnExists(curSchema, ds.Map.CountColumn.ColumnName))
				dal.AddColumn(ds.Map.TableName, ds.Map.CountColumn.ColumnName, "INTEGER");			
			if(!dal.IsColumnExists(curSchema, ds.Map.FilterKindColumn.ColumnName))
				dal.AddColumn(ds.Map.TableName, ds.Map.FilterKindColumn.ColumnName, "INTEGER");
			if(!dal.IsColumnExists(curSchema, ds.Map.ToolTipsOnColumn.ColumnName))
				dal.AddColumn(ds.Map.TableName, ds.Map.ToolTipsOnColumn.ColumnName, "BIT");
			if(!dal.IsColumnExists(curSchema, ds.Map.PointListOnColumn.ColumnName))
				dal.AddColumn(ds.Map.TableName, ds.Map.PointListOnColumn.ColumnName, "BIT");
			if(!dal.IsColumnExists(curSchema, ds.Map.SplitterPositionColumn.ColumnName))
				dal.AddColumn(ds.Map.TableName, ds.Map.SplitterPositionColumn.ColumnName, "INTEGER");
			// Runs every time Map exists, unlike the guarded column additions above it.
			dal.SetColumnType(ds.Map.TableName, ds.Map.MapPathColumn.ColumnName, "memo");
		}		

		#endregion

		#region Таблица Event

		private void ConvertEvent(DataAccessLayer dal)
		{			
			// Every check in this method uses this schema snapshot, which is taken before any
			// change is made here.
			DataTable curSchema = dal.GetSchema(ds.Event.TableName);
			if(curSchema == null) return;
			if(!dal.IsColumnExists(curSchema, ds.Event.KindColumn.ColumnName))
				dal.AddColumn(ds.Event.TableName, ds.Event.KindColumn.ColumnName, "INTEGER");
			if(!dal.IsColumnExists(curSchema, ds.Event.GeoCountColumn.ColumnName))
				dal.AddColumn(ds.Event.TableName, ds.Event.GeoCountColumn.ColumnName, "INTEGER");
			if(dal.IsColumnExists(curSchema, "Data"))
				dal.RemoveColumn(ds.Event.TableName, "Data");

			if(dal.IsColumnExists(curSchema, "UnitTimeStamp"))
				dal.RemoveColumn(ds.Event.TableName, "UnitTimeStamp");
			// A null type means the column is absent, and a plain INTEGER column is added. A
			// column of any other type is dropped and re-added as INTEGER, and these calls copy
			// none of its old values. For example, a text Transport column becomes a new INTEGER
			// column.
			Type columnType = dal.GetColumnType(curSchema ,ds.Event.TransportColumn.ColumnName);
			if(columnType == null)
				dal.AddColumn(ds.Event.TableName, ds.Event.TransportColumn.ColumnName, "INTEGER");
			else if(!columnType.Equals(typeof(System.Int32)))
			{
				dal.RemoveColumn(ds.Event.TableName, ds.Event.TransportColumn.ColumnName);				
				dal.AddColumn(ds.Event.TableName, ds.Event.TransportColumn.ColumnName, "INTEGER");
			}

			columnType = dal.GetColumnType(curSchema , ds.Event.LinkTypeColumn.ColumnName);
			if(columnType == null)
				dal.AddColumn(ds.Event.TableName, ds.Event.LinkTypeColumn.ColumnName, "INTEGER");
			else if(!columnType.Equals(typeof(System.Int32)))
			{
				dal.RemoveColumn(ds.Event.TableName, ds.Event.LinkTypeColumn.ColumnName);				
				dal.AddColumn(ds.Event.TableName, ds.Event.LinkTypeColumn.ColumnName, "INTEGER");
			}

            // A failure to create an index is ignored, so the remaining Event changes still run.
            // The BossID index below is handled the same way.
            try
		    {
            
				dal.CreateIndex(ds.Event.TableName, ds.Event.TimeStampColumn.ColumnName);
            
            }
            catch
            {
            }
			try
            {
				dal.CreateIndex(ds.Event.TableName, ds.Event.UnitIDColumn.ColumnName);

            }
            catch
            {
            }
			if(!dal.IsColumnExists(curSchema, ds.Event.BossIDColumn.ColumnName))
				dal.AddColumn(ds.Event.TableName, ds.Event.BossIDColumn.ColumnName, "INTEGER");
			if(!dal.IsColumnExists(curSchema, ds.Event.BossInfoColumn.ColumnName))
				dal.AddColumn(ds.Event.TableName, ds.Event.BossInfoColumn.ColumnName, "text(255)");

            try
            {
				dal.CreateIndex(ds.Event.TableName, ds.Event.BossIDColumn.ColumnName);
            }
            catch
            {
            }
			
			if(!dal.IsColumnExists(curSchema, ds.Event.RawDataIDColumn.ColumnName))
				dal.AddColumn(ds.Event.TableName, ds.Event.RawDataIDColumn.ColumnName, "INTEGER");

		}		

		#endregion

		#region Таблица Unit2Line

		private void ConvertUnit2Line(DataAccessLayer dal)
		{			
			// Uses a local dataset for names here instead of the shared field.
			GuardTrackerDataSet ds = new GuardTrackerDataSet();
			DataTable curSchema = dal.GetSchema(ds.Unit2Line.TableName);

			if(curSchema == null)
			{
				// Both key columns are passed true as the third argument. Sensor, Perimeter and
				// RawData set that flag only on their counter ID column.
				FieldDescription[] fields = new FieldDescription[2];
				fields[0] = new FieldDescription(ds.Unit2Line.UnitIDColumn.ColumnName, "INTEGER", true);
				fields[1] = new FieldDescription(ds.Unit2Line.LineIDColumn.ColumnName, "INTEGER", true);
				dal.CreateTable(ds.Unit2Line.TableName, fields);
			}
			else
			{
				try
				{                            
					// For an existing table a composite key on UnitID and LineID is attempted. Any
					// failure is ignored.
					dal.AddPrimaryKey(ds.Unit2Line.TableName, new string[] {ds.Unit2Line.UnitIDColumn.ColumnName, ds.Unit2Line.LineIDColumn.ColumnName} );
				}
				catch
				{
				}
			}
		}		

		#endregion

		#region Таблица Address

		private void ConvertAddress(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Address.TableName);
			if(curSchema == null) return;
			// Latitude and Longitude are replaced by the DOUBLE columns Lat and Lon. Each old
			// column is dropped before its new one is added, and these calls copy no values
			// across.
			if(dal.IsColumnExists(curSchema, "Latitude"))
			{
				dal.RemoveColumn(ds.Address.TableName, "Latitude");
				dal.AddColumn(ds.Address.TableName, "Lat", "DOUBLE");
			}
			if(dal.IsColumnExists(curSchema, "Longitude"))
			{
				dal.RemoveColumn(ds.Address.TableName, "Longitude");
				dal.AddColumn(ds.Address.TableName, "Lon", "DOUBLE");
			}
		}		

		#endregion

		#region Таблица Line

		private void ConvertLine(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Line.TableName);
			if(curSchema == null) return;
			if(!dal.IsColumnExists(curSchema, ds.Line.LineVoiceModeColumn.ColumnName))
				dal.AddColumn(ds.Line.TableName, ds.Line.LineVoiceModeColumn.ColumnName, "INTEGER");
		}		

		#endregion
		
		#region Таблица Input

		private void ConvertInput(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Input.TableName);
			if(curSchema == null) return;

			if(!dal.IsColumnExists(curSchema, ds.Input.UseColumn.ColumnName))
			{
				// Use is added and then set to true through SetValue, so inputs from the old file
				// are marked as in use.
				dal.AddColumn(ds.Input.TableName, ds.Input.UseColumn.ColumnName, "BIT");
				dal.SetValue(ds.Input.TableName, ds.Input.UseColumn.ColumnName, true);
			}
			if(!dal.IsColumnExists(curSchema, ds.Input.SensorIDColumn.ColumnName))
				dal.AddColumn(ds.Input.TableName, ds.Input.SensorIDColumn.ColumnName, "INTEGER");
			// Value keeps its data only when it is already double. Any other type is dropped and
			// recreated as DOUBLE. A missing Value column stays missing.
			Type columnType = dal.GetColumnType(curSchema , ds.Input.ValueColumn.ColumnName);
			if(columnType != null)
			{
				if(!columnType.Equals(typeof(double)))
				{
					dal.RemoveColumn(ds.Input.TableName, ds.Input.ValueColumn.ColumnName);
					dal.AddColumn(ds.Input.TableName, ds.Input.ValueColumn.ColumnName, "DOUBLE");
				}
			}
			if(!dal.IsColumnExists(curSchema, ds.Input.EventModeColumn.ColumnName))
			{
				dal.AddColumn(ds.Input.TableName, ds.Input.EventModeColumn.ColumnName, "INTEGER");
				// Existing inputs get EventMode 0 rather than being left without a value.
				dal.SetValue(ds.Input.TableName, ds.Input.EventModeColumn.ColumnName, 0);
			}
			if(!dal.IsColumnExists(curSchema, ds.Input.ActiveStateEventSoundColumn.ColumnName))
				dal.AddColumn(ds.Input.TableName, ds.Input.ActiveStateEventSoundColumn.ColumnName, "text(255)");
			if(!dal.IsColumnExists(curSchema, ds.Input.PassiveStateEventSoundColumn.ColumnName))
				dal.AddColumn(ds.Input.TableName, ds.Input.PassiveStateEventSoundColumn.ColumnName, "text(255)");
			
		}		

		#endregion

		#region Таблица Output

		private void ConvertOutput(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Output.TableName);
			if(curSchema == null) return;
			if(!dal.IsColumnExists(curSchema, ds.Output.UseColumn.ColumnName))
			{
				// Same handling as Input: existing outputs are marked as in use.
				dal.AddColumn(ds.Output.TableName, ds.Output.UseColumn.ColumnName, "BIT");
				dal.SetValue(ds.Output.TableName, ds.Output.UseColumn.ColumnName, true);
			}
		}		

		#endregion

		#region Таблица Unit

		private void ConvertUnit(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Unit.TableName);
			if(curSchema == null) return;
			// Every Unit column here is only added when missing. None of them gets a value.
			if(!dal.IsColumnExists(curSchema, ds.Unit.CallFailAlarmColumn.ColumnName))
				dal.AddColumn(ds.Unit.TableName, ds.Unit.CallFailAlarmColumn.ColumnName, "BIT");
			if(!dal.IsColumnExists(curSchema, ds.Unit.BalansColumn.ColumnName))
				dal.AddColumn(ds.Unit.TableName, ds.Unit.BalansColumn.ColumnName, "DOUBLE");
			if(!dal.IsColumnExists(curSchema, ds.Unit.BalansTimeColumn.ColumnName))
				dal.AddColumn(ds.Unit.TableName, ds.Unit.BalansTimeColumn.ColumnName, "datetime");
			if(!dal.IsColumnExists(curSchema, ds.Unit.BalansNotAvailableColumn.ColumnName))
				dal.AddColumn(ds.Unit.TableName, ds.Unit.BalansNotAvailableColumn.ColumnName, "BIT");
			if(!dal.IsColumnExists(curSchema, ds.Unit.ImeiColumn.ColumnName))
				dal.AddColumn(ds.Unit.TableName, ds.Unit.ImeiColumn.ColumnName, "text(255)");
		}		

		#endregion

		#region Таблица GeoPoint

		private void ConvertGeoPoint(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.GeoPoint.TableName);
			if(curSchema == null) return;
			// GeoPoint rows get an auto-numbered counter ID, which then becomes the primary key.
			// Both happen only when the column is new.
			if(!dal.IsColumnExists(curSchema, ds.GeoPoint.GeoPointIDColumn.ColumnName))
			{
				dal.AddColumn(ds.GeoPoint.TableName, ds.GeoPoint.GeoPointIDColumn.ColumnName, "counter");
				dal.AddPrimaryKey(ds.GeoPoint.TableName, new string[]{ds.GeoPoint.GeoPointIDColumn.ColumnName});
			}
			if(!dal.IsColumnExists(curSchema, ds.GeoPoint.DataStatusColumn.ColumnName))
			{
				dal.AddColumn(ds.GeoPoint.TableName, ds.GeoPoint.DataStatusColumn.ColumnName, "TINYINT");
				// Existing points get DataStatus 1. The byte cast matches the TINYINT column.
				dal.SetValue(ds.GeoPoint.TableName, ds.GeoPoint.DataStatusColumn.ColumnName, (byte)1);
			}
			if(!dal.IsColumnExists(curSchema, ds.GeoPoint.AltitudeColumn.ColumnName))
				dal.AddColumn(ds.GeoPoint.TableName, ds.GeoPoint.AltitudeColumn.ColumnName, "DOUBLE");
			
		}		

		#endregion

		#region Таблица Sensor

		private void ConvertSensor(DataAccessLayer dal)
		{
			DataTable curSchema = dal.GetSchema(ds.Sensor.TableName);
			// Sensor, Perimeter and RawData are created only when missing. An existing table of
			// these three is not inspected further.
			if(curSchema == null)
			{
				FieldDescription[] fields = new FieldDescription[4];
				fields[0] = new FieldDescription(ds.Sensor.SensorIDColumn.ColumnName, "counter", true);
				fields[1] = new FieldDescription(ds.Sensor.NameColumn.ColumnName, "text(255)", false);
				fields[2] = new FieldDescription(ds.Sensor.ExpressionColumn.ColumnName, "text(255)", false);
				fields[3] = new FieldDescription(ds.Sensor.UnitMeasureColumn.ColumnName, "text(255)", false);
				dal.CreateTable(ds.Sensor.TableName, fields);
			}
		}		

		#endregion
			
		#region Таблица Boss

		private void ConvertBoss(DataAccessLayer dal)
		{			
			DataTable curSchema = dal.GetSchema(ds.Boss.TableName);
			if(curSchema == null) return;

			if(!dal.IsColumnExists(curSchema, ds.Boss.TouchKeyIdentifierColumn.ColumnName))
				dal.AddColumn(ds.Boss.TableName, ds.Boss.TouchKeyIdentifierColumn.ColumnName, "text(255)");
		}		
		#endregion		

		#region Таблица Perimeter

		private void ConvertPerimeterTable(DataAccessLayer dal)
		{
			DataTable curSchema = dal.GetSchema(ds.Perimeter.TableName);
			if(curSchema == null)
			{
				FieldDescription[] fields = new FieldDescription[9];
				fields[0] = new FieldDescription(ds.Perimeter.PerimeterIDColumn.ColumnName, "counter", true);
				fields[1] = new FieldDescription(ds.Perimeter.UnitIDColumn.ColumnName, "INTEGER", false);
				fields[2] = new FieldDescription(ds.Perimeter.IdentifierColumn.ColumnName, "text(255)", false);
				fields[3] = new FieldDescription(ds.Perimeter.NameColumn.ColumnName, "text(255)", false);
				fields[4] = new FieldDescription(ds.Perimeter.ActiveStateDescColumn.ColumnName, "text(255)", false);
				fields[5] = new FieldDescription(ds.Perimeter.PassiveStateDescColumn.ColumnName, "text(255)", false);
				fields[6] = new FieldDescription(ds.Perimeter.NumberColumn.ColumnName, "INTEGER", false);
				fields[7] = new FieldDescription(ds.Perimeter.StateColumn.ColumnName, "INTEGER", false);
				fields[8] = new FieldDescription(ds.Perimeter.EnableColumn.ColumnName, "BIT", false);
				dal.CreateTable(ds.Perimeter.TableName, fields);
			}
		}

		#endregion
		
		#region Таблица RawData

		private void ConvertRawDataTable(DataAccessLayer dal)
		{
			DataTable curSchema = dal.GetSchema(ds.RawData.TableName);
			if(curSchema == null)
			{
				FieldDescription[] fields = new FieldDescription[2];
				fields[0] = new FieldDescription(ds.RawData.IDColumn.ColumnName, "counter", true);
				fields[1] = new FieldDescription(ds.RawData.DataColumn.ColumnName, "IMAGE", false);
				dal.CreateTable(ds.RawData.TableName, fields);
			}

		}
		#endregion

		#region Создание данных по умолчанию

		private void CreateDefaultData(DataAccessLayer dal)
		{
			// A fresh dataset is filled from the converted file, so DefaultDataCreator_v34 sees
			// the upgraded tables. This is why this step runs after every schema step.
			GuardTrackerDataSet ds = new GuardTrackerDataSet();
			dal.FillMainPart(ds);
			DefaultDataCreator_v34 dataCreator = new DefaultDataCreator_v34(dal);
			dataCreator.CreateDefaultData(ds);
		}

		#endregion
		#endregion

		#region ConvertFrom_v2_To_v3

		public void ConvertDataBase(string fileName)
		{
			// Raised before the DataAccessLayer opens the file. The finally block puts the value
			// back even when a step throws, and the exception still reaches the caller, which
			// reports it.
			ChangeMaxLocksPerFiles();
			
			try
			{
				using(DataAccessLayer dal = new DataAccessLayer(fileName))
				{
					// Order matters where steps share tables. ConvertPacketGeo may create GeoPoint
					// from PacketGeo, and ConvertGeoPoint then adds its ID, status and altitude
					// columns.
					ConvertMap(dal);
					ConvertEvent(dal);
					ConvertPacketGeo(dal);
					ConvertPacketInfo(dal);
					ConvertUnit2Line(dal);
					ConvertAddress(dal);
					ConvertLine(dal);
					ConvertInput(dal);
					ConvertOutput(dal);
					ConvertUnit(dal);
					ConvertGeoPoint(dal);
					ConvertSensor(dal);
					ConvertBoss(dal);					
					ConvertPerimeterTable(dal);
					ConvertRawDataTable(dal);
					CreateDefaultData(dal);
				}
			}
			finally
			{
				// Runs after the using block has disposed the DataAccessLayer, so the file is
				// closed before the lock limit is restored.
				RestoreMaxLocksPerFiles();
			}
		}

		#endregion
	}
}
