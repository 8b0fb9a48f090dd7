/*
 * Loads the tables of two ODBC databases into the typed MyDataSet and writes changes back: a main
 * database for Boss, Crew, Object, Sensor, User and the two link tables, and a log database for
 * Event and State. Each table has its own adapter with a fixed select, and Fill methods add rows
 * to the dataset. Update methods first point the one shared command builder at their adapter.
 * After each insert, a RowUpdated handler reads the new identity on the same connection and writes
 * it into the row and into every child row found through the dataset relations. Parent tables must
 * therefore be updated before their child tables, so the children already carry the real keys.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Import.v122
{
	public class DataBase : System.ComponentModel.Component
	{
		/// <summary>
		/// The main database connection, used by every adapter except Event and State.
		/// </summary>
		private System.Data.Odbc.OdbcConnection odbcConnection_Guard;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Boss;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Boss2Object;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Crew;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Crew2Object;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Object;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Sensor;
        /// <summary>
        /// The log database connection, used by the Event and State adapters and by the ad hoc
        /// event queries.
        /// </summary>
        private System.Data.Odbc.OdbcConnection odbcConnection_Log;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_Event;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_State;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand8;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand10;

		/// <summary>
		/// There is one builder for all adapters, so it can generate commands for only one adapter
		/// at a time.
		/// </summary>
		private System.Data.Odbc.OdbcCommandBuilder cb = new System.Data.Odbc.OdbcCommandBuilder();
		private System.Data.Odbc.OdbcCommand odbcSelectCommand1;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand2;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand3;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand4;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand5;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand6;
		private System.Data.Odbc.OdbcCommand odbcSelectCommand7;
		private System.Data.Odbc.OdbcDataAdapter odbcDataAdapter_User;
		public DataBase(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			// Registering with the container ties this component's disposal to the container's.
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets the database file and the quoting. The designer constructor
		/// leaves both as built in InitializeComponent.
		/// </summary>
		public DataBase(string fileName)
		{
			// InitializeComponent must run first, because InitConnectionString takes the
			// connection string built there as its template.
			InitializeComponent();
			InitConnectionString(fileName);
			// Bracket quoting is needed because tables and columns such as User, Number, TimeStamp
			// and Text clash with reserved words in the generated commands.
			cb.QuotePrefix = "[";
			cb.QuoteSuffix = "]";
		}

		/// <summary>
		/// Each adapter maps the source name Table to a dataset table of the same name, so Fill
		/// lands in the matching typed table. The link tables and State get no RowUpdated handler,
		/// so their inserted rows keep the keys they already hold.
		/// </summary>
		private void InitializeComponent()
		{
			this.odbcConnection_Guard = new System.Data.Odbc.OdbcConnection();
			this.odbcDataAdapter_Boss = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand1 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_Boss2Object = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand2 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_Crew = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand3 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_Crew2Object = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand4 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_Object = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand5 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_Sensor = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand6 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_User = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand7 = new System.Data.Odbc.OdbcCommand();
			this.odbcConnection_Log = new System.Data.Odbc.OdbcConnection();
			this.odbcDataAdapter_Event = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand8 = new System.Data.Odbc.OdbcCommand();
			this.odbcDataAdapter_State = new System.Data.Odbc.OdbcDataAdapter();
			this.odbcSelectCommand10 = new System.Data.Odbc.OdbcCommand();
			// 
			// odbcConnection_Guard
			// 
			this.odbcConnection_Guard.ConnectionString = "SafeTransactions=0;MaxScanRows=8;Threads=3;DriverId=25;DBQ=C:\\RADS\\Projects\\Guar" +
				"d\\1.0\\1.0.0\\bin\\Debug\\guard.mdb;UserCommitSync=Yes;FIL=MS Access;PageTimeout=5" +
				";Driver={Microsoft Access Driver (*.mdb)};MaxBufferSize=2048;UID=admin;FILEDSN=C" +
				":\\RADS\\Projects\\Guard\\1.0\\1.0.0\\bin\\Debug\\guard.mdb.dsn";
			// 
			// odbcDataAdapter_Boss
			// 
			this.odbcDataAdapter_Boss.SelectCommand = this.odbcSelectCommand1;
			this.odbcDataAdapter_Boss.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "Boss", new System.Data.Common.DataColumnMapping[] {
																																																					new System.Data.Common.DataColumnMapping("BossID", "BossID"),
																																																					new System.Data.Common.DataColumnMapping("FirstName", "FirstName"),
																																																					new System.Data.Common.DataColumnMapping("MiddleName", "MiddleName"),
																																																					new System.Data.Common.DataColumnMapping("LastName", "LastName"),
																																																					new System.Data.Common.DataColumnMapping("Mobile", "Mobile"),
																																																					new System.Data.Common.DataColumnMapping("Phone", "Phone"),
																																																					new System.Data.Common.DataColumnMapping("Address", "Address"),
																																																					new System.Data.Common.DataColumnMapping("TouchKey", "TouchKey")})});
			this.odbcDataAdapter_Boss.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_Boss_RowUpdated);
			// 
			// odbcSelectCommand1
			// 
			this.odbcSelectCommand1.CommandText = "SELECT BossID, FirstName, MiddleName, LastName, Mobile, Phone, Address, TouchKey " +
				"FROM Boss";
			this.odbcSelectCommand1.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_Boss2Object
			// 
			this.odbcDataAdapter_Boss2Object.SelectCommand = this.odbcSelectCommand2;
			this.odbcDataAdapter_Boss2Object.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																												   new System.Data.Common.DataTableMapping("Table", "Boss2Object", new System.Data.Common.DataColumnMapping[] {
																																																								  new System.Data.Common.DataColumnMapping("BossID", "BossID"),
																																																								  new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID")})});
			// 
			// odbcSelectCommand2
			// 
			this.odbcSelectCommand2.CommandText = "SELECT BossID, ObjectID FROM Boss2Object";
			this.odbcSelectCommand2.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_Crew
			// 
			this.odbcDataAdapter_Crew.SelectCommand = this.odbcSelectCommand3;
			this.odbcDataAdapter_Crew.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "Crew", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("CrewID", "CrewID"),
																																																					 new System.Data.Common.DataColumnMapping("LeaderFirstName", "LeaderFirstName"),
																																																					 new System.Data.Common.DataColumnMapping("LeaderMiddleName", "LeaderMiddleName"),
																																																					 new System.Data.Common.DataColumnMapping("LeaderLastName", "LeaderLastName"),
																																																					 new System.Data.Common.DataColumnMapping("LeaderMobile", "LeaderMobile"),
																																																					 new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																					 new System.Data.Common.DataColumnMapping("Phone", "Phone"),
																																																					 new System.Data.Common.DataColumnMapping("RadioCall", "RadioCall"),
																																																					 new System.Data.Common.DataColumnMapping("Comments", "Comments")})});
			this.odbcDataAdapter_Crew.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_Crew_RowUpdated);
			// 
			// odbcSelectCommand3
			// 
			this.odbcSelectCommand3.CommandText = @"SELECT CrewID, LeaderFirstName, LeaderMiddleName, LeaderLastName, LeaderMobile, Name, Phone, RadioCall, Comments FROM Crew";
			this.odbcSelectCommand3.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_Crew2Object
			// 
			this.odbcDataAdapter_Crew2Object.SelectCommand = this.odbcSelectCommand4;
			this.odbcDataAdapter_Crew2Object.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																												  new System.Data.Common.DataTableMapping("Table", "Crew2Object", new System.Data.Common.DataColumnMapping[] {
																																																								  new System.Data.Common.DataColumnMapping("CrewID", "CrewID"),
																																																								  new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID")})});
			// 
			// odbcSelectCommand4
			// 
			this.odbcSelectCommand4.CommandText = "SELECT CrewID, ObjectID FROM Crew2Object";
			this.odbcSelectCommand4.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_Object
			// 
			this.odbcDataAdapter_Object.SelectCommand = this.odbcSelectCommand5;
			this.odbcDataAdapter_Object.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											  new System.Data.Common.DataTableMapping("Table", "Object", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID"),
																																																					 new System.Data.Common.DataColumnMapping("ObjectNumber", "ObjectNumber"),
																																																					 new System.Data.Common.DataColumnMapping("Password", "Password"),
																																																					 new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																					 new System.Data.Common.DataColumnMapping("Address", "Address"),
																																																					 new System.Data.Common.DataColumnMapping("Mobile", "Mobile"),
																																																					 new System.Data.Common.DataColumnMapping("Type", "Type"),
																																																					 new System.Data.Common.DataColumnMapping("Block", "Block"),
																																																					 new System.Data.Common.DataColumnMapping("Comments", "Comments")})});
			this.odbcDataAdapter_Object.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_Object_RowUpdated);
			// 
			// odbcSelectCommand5
			// 
			this.odbcSelectCommand5.CommandText = "SELECT ObjectID, ObjectNumber, Password, Name, Address, Mobile, Type, Block, Comm" +
				"ents FROM Object";
			this.odbcSelectCommand5.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_Sensor
			// 
			this.odbcDataAdapter_Sensor.SelectCommand = this.odbcSelectCommand6;
			this.odbcDataAdapter_Sensor.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "Sensor", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("SensorID", "SensorID"),
																																																					 new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID"),
																																																					 new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																					 new System.Data.Common.DataColumnMapping("State1", "State1"),
																																																					 new System.Data.Common.DataColumnMapping("State2", "State2"),
																																																					 new System.Data.Common.DataColumnMapping("Descript1", "Descript1"),
																																																					 new System.Data.Common.DataColumnMapping("Descript2", "Descript2")})});
			this.odbcDataAdapter_Sensor.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_Sensor_RowUpdated);
			// 
			// odbcSelectCommand6
			// 
			this.odbcSelectCommand6.CommandText = "SELECT SensorID, ObjectID, [Number], State1, State2, Descript1, Descript2 FROM Se" +
				"nsor";
			this.odbcSelectCommand6.Connection = this.odbcConnection_Guard;
			// 
			// odbcDataAdapter_User
			// 
			this.odbcDataAdapter_User.SelectCommand = this.odbcSelectCommand7;
			this.odbcDataAdapter_User.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "User", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					 new System.Data.Common.DataColumnMapping("FirstName", "FirstName"),
																																																					 new System.Data.Common.DataColumnMapping("MiddleName", "MiddleName"),
																																																					 new System.Data.Common.DataColumnMapping("LastName", "LastName"),
																																																					 new System.Data.Common.DataColumnMapping("Mobile", "Mobile"),
																																																					 new System.Data.Common.DataColumnMapping("Phone", "Phone"),
																																																					 new System.Data.Common.DataColumnMapping("Address", "Address"),
																																																					 new System.Data.Common.DataColumnMapping("Nickname", "Nickname"),
																																																					 new System.Data.Common.DataColumnMapping("Password", "Password"),
																																																					 new System.Data.Common.DataColumnMapping("AdminAccess", "AdminAccess")})});
			this.odbcDataAdapter_User.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_User_RowUpdated);
			// 
			// odbcSelectCommand7
			// 
			this.odbcSelectCommand7.CommandText = @"SELECT UserID, FirstName, MiddleName, LastName, Mobile, Phone, Address, Nickname, Password, AdminAccess FROM [User]";
			this.odbcSelectCommand7.Connection = this.odbcConnection_Guard;
			// 
			// odbcConnection_Log
			// 
			this.odbcConnection_Log.ConnectionString = "SafeTransactions=0;MaxScanRows=8;Threads=3;DriverId=25;DBQ=C:\\RADS\\Projects\\Guar" +
				"d\\1.0\\1.0.0\\bin\\Debug\\log.mdb;UserCommitSync=Yes;FIL=MS Access;PageTimeout=5;" +
				"Driver={Microsoft Access Driver (*.mdb)};MaxBufferSize=2048;UID=admin;FILEDSN=C:" +
				"\\RADS\\Projects\\Guard\\1.0\\1.0.0\\bin\\Debug\\log.mdb.dsn";
			// 
			// odbcDataAdapter_Event
			// 
			this.odbcDataAdapter_Event.SelectCommand = this.odbcSelectCommand8;
			this.odbcDataAdapter_Event.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "Event", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("EventID", "EventID"),
																																																					 new System.Data.Common.DataColumnMapping("TimeStamp", "TimeStamp"),
																																																					 new System.Data.Common.DataColumnMapping("Text", "Text"),
																																																					 new System.Data.Common.DataColumnMapping("MasterUser", "MasterUser"),
																																																					 new System.Data.Common.DataColumnMapping("Transport", "Transport"),
																																																					 new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					 new System.Data.Common.DataColumnMapping("UserInfo", "UserInfo"),
																																																					 new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID"),
																																																					 new System.Data.Common.DataColumnMapping("ObjectInfo", "ObjectInfo"),
																																																					 new System.Data.Common.DataColumnMapping("BossID", "BossID"),
																																																					 new System.Data.Common.DataColumnMapping("BossInfo", "BossInfo"),
																																																					 new System.Data.Common.DataColumnMapping("PDU", "PDU"),
																																																					 new System.Data.Common.DataColumnMapping("Type", "Type")})});
			this.odbcDataAdapter_Event.RowUpdated += new System.Data.Odbc.OdbcRowUpdatedEventHandler(this.odbcDataAdapter_Event_RowUpdated);
			// 
			// odbcSelectCommand8
			// 
			this.odbcSelectCommand8.CommandText = "SELECT EventID, [TimeStamp], [Text], MasterUser, Transport, UserID, UserInfo, Ob" +
				"jectID, ObjectInfo, BossID, BossInfo, PDU, Type FROM Event";
			this.odbcSelectCommand8.Connection = this.odbcConnection_Log;
			// 
			// odbcDataAdapter_State
			// 
			this.odbcDataAdapter_State.SelectCommand = this.odbcSelectCommand10;
			this.odbcDataAdapter_State.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "State", new System.Data.Common.DataColumnMapping[] {
																																																					 new System.Data.Common.DataColumnMapping("ObjectID", "ObjectID"),
																																																					 new System.Data.Common.DataColumnMapping("State", "State")})});
			// 
			// odbcSelectCommand10
			// 
			this.odbcSelectCommand10.CommandText = "SELECT ObjectID, State FROM State";
			this.odbcSelectCommand10.Connection = this.odbcConnection_Log;
		}

		/// <summary>
		/// The link table is filled only on request. Fill adds the rows to the dataset rather than
		/// replacing it.
		/// </summary>
		public void FillBoss( MyDataSet myDS, bool Boss2Object )
		{
			// If the connection is closed, Fill opens it and closes it again afterwards. If GetID
			// has already opened it, it stays open.
			odbcDataAdapter_Boss.Fill( myDS );
			if( Boss2Object )
			{
				odbcDataAdapter_Boss2Object.Fill( myDS );
			}
		}

		/// <summary>
		/// The supervisor rows are saved before the link rows so that new supervisors already carry
		/// their database keys when the links are inserted.
		/// </summary>
		public void UpdateBoss( MyDataSet myDS, bool relations )
		{
			// The shared command builder generates insert, update and delete commands only for the
			// adapter it is currently attached to. It must be re-pointed before every Update call.
			cb.DataAdapter = odbcDataAdapter_Boss;
			// Update sends the changed rows one by one, and the handler below fires after each
			// insert, before the next row is sent.
			odbcDataAdapter_Boss.Update( myDS );
			if( relations )
			{
				cb.DataAdapter = odbcDataAdapter_Boss2Object;
				odbcDataAdapter_Boss2Object.Update( myDS );
			}			
		}

		/// <summary>
		/// After each inserted supervisor, the temporary key in the dataset is replaced by the one
		/// the database gave. Linked rows are moved to the new key so that later updates of the
		/// relation and event tables write the right values.
		/// </summary>
		private void odbcDataAdapter_Boss_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				// @@IDENTITY returns the last identity made on this connection, so it has to be
				// read right after this insert, before another row is sent.
				int ID = GetID( odbcConnection_Guard );
				// Child rows are collected before the parent key changes because the lookup goes
				// by the key's current value. Once the key changes, the children would no longer
				// be found.
				MyDataSet.Boss2ObjectRow[] boss2Objects = ((MyDataSet.BossRow)e.Row).GetBoss2ObjectRows();
				MyDataSet.EventRow[] events = ((MyDataSet.BossRow)e.Row).GetEventRows();
				((MyDataSet.BossRow)e.Row).BossID = ID;
				foreach( MyDataSet.Boss2ObjectRow boss2Object in boss2Objects )
				{
					boss2Object.BossID = ID;
				}
				foreach( MyDataSet.EventRow myEventRow in events )
				{
					myEventRow.BossID = ID;
				}
			}
		}

		/// <summary>
		/// Users are loaded without any link tables.
		/// </summary>
		public void FillUser( MyDataSet myDS )
		{
			odbcDataAdapter_User.Fill( myDS );
		}

		public void UpdateUser( MyDataSet myDS )
		{
			// Without re-pointing, the builder would still generate commands for whichever adapter
			// used it last.
			cb.DataAdapter = odbcDataAdapter_User;
			odbcDataAdapter_User.Update( myDS );
		}

		private void odbcDataAdapter_User_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				int ID = GetID( odbcConnection_Guard );
				// Only event rows reference users here, so they are the only children moved to the
				// new key.
				MyDataSet.EventRow[] events = ((MyDataSet.UserRow)e.Row).GetEventRows();
				((MyDataSet.UserRow)e.Row).UserID = ID;
				foreach( MyDataSet.EventRow myEventRow in events )
				{
					myEventRow.UserID = ID;
				}
			}
		}

		/// <summary>
		/// Like FillBoss, the crew link table loads only when the flag is set.
		/// </summary>
		public void FillCrew( MyDataSet myDS, bool Crew2Object )
		{
			odbcDataAdapter_Crew.Fill( myDS );
			if( Crew2Object )
			{
				odbcDataAdapter_Crew2Object.Fill( myDS );
			}
		}

		public void UpdateCrew( MyDataSet myDS, bool relations )
		{
			// Crew rows go first, so new crews have real keys before the links are written.
			cb.DataAdapter = odbcDataAdapter_Crew;
			odbcDataAdapter_Crew.Update( myDS );
			if( relations )
			{
				cb.DataAdapter = odbcDataAdapter_Crew2Object;
				odbcDataAdapter_Crew2Object.Update( myDS );
			}
		}

		private void odbcDataAdapter_Crew_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				int ID = GetID( odbcConnection_Guard );
				// Only link rows are re-pointed for crews. Event rows are not touched here.
				MyDataSet.Crew2ObjectRow[] crew2Objects = ((MyDataSet.CrewRow)e.Row).GetCrew2ObjectRows();
				((MyDataSet.CrewRow)e.Row).CrewID = ID;
				foreach( MyDataSet.Crew2ObjectRow crew2Object in crew2Objects )
				{
					crew2Object.CrewID = ID;
				}
			}
		}

		/// <summary>
		/// When both flags are set, each link table loads here. If FillBoss or FillCrew loads the
		/// same table as well, the rows are merged by primary key when the dataset defines one.
		/// </summary>
		public void FillObject( MyDataSet myDS, bool Boss2Object, bool Crew2Object )
		{
			// Sites load first and then the requested link tables, which are added to whatever
			// rows are already in the dataset.
			odbcDataAdapter_Object.Fill( myDS );
			if( Boss2Object )
			{
				odbcDataAdapter_Boss2Object.Fill( myDS );
			}
			if( Crew2Object )
			{
				odbcDataAdapter_Crew2Object.Fill( myDS );
			}
		}

		/// <summary>
		/// Both link tables are written only after the sites, for the same key reason as with
		/// supervisors.
		/// </summary>
		public void UpdateObject( MyDataSet myDS, bool relations )
		{
			cb.DataAdapter = odbcDataAdapter_Object;
			odbcDataAdapter_Object.Update( myDS );
			if( relations )
			{
				// A link to a supervisor or crew that has not been saved yet still carries its
				// temporary key, so UpdateBoss and UpdateCrew have to run before this for new
				// parents.
				cb.DataAdapter = odbcDataAdapter_Boss2Object;
				odbcDataAdapter_Boss2Object.Update( myDS );
				cb.DataAdapter = odbcDataAdapter_Crew2Object;
				odbcDataAdapter_Crew2Object.Update( myDS );
			}
		}

		/// <summary>
		/// Sites are the parent of five tables, so all of them are collected first and then
		/// repointed to the new key.
		/// </summary>
		private void odbcDataAdapter_Object_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				int ID = GetID( odbcConnection_Guard );
				// Each lookup follows a dataset relation by the current ObjectID, so all five
				// child arrays are read before that value changes.
				MyDataSet.SensorRow[] sensors = ((MyDataSet.ObjectRow)e.Row).GetSensorRows();
				MyDataSet.Boss2ObjectRow[] boss2Objects = ((MyDataSet.ObjectRow)e.Row).GetBoss2ObjectRows();
				MyDataSet.Crew2ObjectRow[] crew2Objects = ((MyDataSet.ObjectRow)e.Row).GetCrew2ObjectRows();
				MyDataSet.StateRow[] states = ((MyDataSet.ObjectRow)e.Row).GetStateRows();
				MyDataSet.EventRow[] events = ((MyDataSet.ObjectRow)e.Row).GetEventRows();
				((MyDataSet.ObjectRow)e.Row).ObjectID = ID;
				foreach( MyDataSet.SensorRow sensor in sensors )
				{
					sensor.ObjectID = ID;
				}
				foreach( MyDataSet.Boss2ObjectRow boss2Object in boss2Objects )
				{
					boss2Object.ObjectID = ID;
				}
				foreach( MyDataSet.Crew2ObjectRow crew2Object in crew2Objects )
				{
					crew2Object.ObjectID = ID;
				}
				foreach( MyDataSet.StateRow state in states )
				{
					state.ObjectID = ID;
				}
				foreach( MyDataSet.EventRow myEventRow in events )
				{
					myEventRow.ObjectID = ID;
				}
			}
		}

		public void FillState( MyDataSet myDS )
		{
			// State lives in the log database, although its ObjectID refers to sites in the main
			// one.
			odbcDataAdapter_State.Fill( myDS );
		}

		public void UpdateState( MyDataSet myDS )
		{
			// State has no key handler, so its ObjectID is written as it stands. UpdateObject must
			// run first for new sites.
			cb.DataAdapter = odbcDataAdapter_State;
			odbcDataAdapter_State.Update( myDS );
		}

		public void FillSensor( MyDataSet myDS )
		{
			odbcDataAdapter_Sensor.Fill( myDS );
		}

		public void UpdateSensor( MyDataSet myDS )
		{
			// A sensor's ObjectID is set by the site handler, so new sites must be saved before
			// their sensors.
			cb.DataAdapter = odbcDataAdapter_Sensor;
			odbcDataAdapter_Sensor.Update( myDS );
		}

		/// <summary>
		/// Sensors have no child rows here, so only their own key is replaced.
		/// </summary>
		private void odbcDataAdapter_Sensor_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				int ID = GetID( odbcConnection_Guard );
				((MyDataSet.SensorRow)e.Row).SensorID = ID;
			}
		}

		public void FillEvent( MyDataSet myDS )
		{
			odbcDataAdapter_Event.Fill( myDS );
		}

		public void UpdateEvent( MyDataSet myDS )
		{
			// Event rows get UserID, BossID and ObjectID from the other handlers, so events should
			// be saved after those tables.
			cb.DataAdapter = odbcDataAdapter_Event;
			odbcDataAdapter_Event.Update( myDS );
		}

		/// <summary>
		/// Loads the oldest count events. For example, count 50 gives "SELECT TOP 50 * FROM Event
		/// ORDER BY EventID ASC". Because count is an int, only digits and a minus sign can reach
		/// the SQL.
		/// </summary>
		public void FillEventTop( MyDataSet myDS, int count )
		{
			// This is a throwaway adapter with no table mappings, and it reads every column with
			// SELECT *. The result columns are matched to the Event table by name.
			OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter( "SELECT TOP " + count.ToString() + " * FROM " + myDS.Event.TableName + " ORDER BY " + myDS.Event.EventIDColumn.ColumnName + " ASC", odbcConnection_Log );
			// Naming the source table as the dataset table directs the rows into Event. For
			// example, count 50 adds the 50 events with the lowest EventID.
			odbcDataAdapter.Fill( myDS, myDS.Event.TableName );
		}

		/// <summary>
		/// The same as FillEventTop, but descending, so it loads the newest count events.
		/// </summary>
		public void FillEventBottom( MyDataSet myDS, int count )
		{
			// This differs from FillEventTop only in DESC, so it picks the highest EventID values.
			OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter( "SELECT TOP " + count.ToString() + " * FROM " + myDS.Event.TableName + " ORDER BY " + myDS.Event.EventIDColumn.ColumnName + " DESC", odbcConnection_Log );
			odbcDataAdapter.Fill( myDS, myDS.Event.TableName );
		}

		/// <summary>
		/// Events live in the log database, so the key is read through the log connection.
		/// </summary>
		private void odbcDataAdapter_Event_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if( e.StatementType == StatementType.Insert )
			{
				// This reads @@IDENTITY on the log connection, because the insert that made the
				// identity ran there.
				int ID = GetID( odbcConnection_Log );
				((MyDataSet.EventRow)e.Row).EventID = ID;
			}
		}

		private void InitConnectionString( string fileName )
		{
			// Starting from the designer string keeps its driver and other settings. Only the
			// file-related keys change.
			OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder( odbcConnection_Guard.ConnectionString );
			// With FILEDSN removed, the DBQ set next is the only setting that names the file.
			builder.Remove( "FILEDSN" );
			builder["DBQ"] = fileName;
			builder["PWD"] = "<database-password>";
			odbcConnection_Guard.ConnectionString = builder.ConnectionString;
			// The log database lies beside the main one.
			builder["DBQ"] = System.IO.Path.Combine( System.IO.Path.GetDirectoryName( fileName ), "log.mdb" );
			// The builder still holds PWD and the other settings, so the log connection differs
			// from the main one only in DBQ. For example, a main file in some folder x gives
			// x\log.mdb.
			odbcConnection_Log.ConnectionString = builder.ConnectionString;
		}

		private int GetID( OdbcConnection connection )
		{
			// The identity is tied to the connection, so the caller passes the connection that ran
			// the insert.
			OdbcCommand odbcCommand = new OdbcCommand( "SELECT @@IDENTITY", connection );
			if( connection.State == ConnectionState.Closed )
			{
				// During Update the adapter holds the connection open, so inside the handlers this
				// branch is normally skipped.
				connection.Open();
			}
			// The cast expects a boxed Int32. A null or another numeric type from the driver
			// throws InvalidCastException.
			return (int)odbcCommand.ExecuteScalar();
		}
	}
}
