/*
 * Holds the client's single in-memory copy of the server's object model, plus the callback objects
 * used for server notifications. Start and HotStart both clear and then reload units, sensors,
 * groups, modems, Modbus nets and responsibles through ConnectionManager. They link these objects
 * with ElementTreeBinder, sort units and responsibles by Id, and build one UnitData per unit. The
 * lookup methods depend on that state: the binary searches need the Id order, and GetUnitData
 * needs the per-unit storage. The logged-on user is fetched lazily and dropped whenever the user
 * id changes or the objects are reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Communications.Gsm;
using RalleLor.GuardTracker.Client.Communications.Http;
using RalleLor.GuardTracker.Client.Communications.Modbus;
using RalleLor.GuardTracker.Client.Communications.Tcp;
using RalleLor.GuardTracker.Client.Communications.Telephony;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Connection;
using RalleLor.GuardTracker.Client.DatabaseService;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Licensing;
using RalleLor.GuardTracker.Client.Logging;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.ServiceModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Authentication;

namespace RalleLor.GuardTracker.Client
{
	/// <summary>
	/// Singleton.
	/// </summary>
	class GuardTrackerClient
	{
		#region Instance

		/// <summary>
		/// Created during type initialization, so the first use of the type runs the constructor,
		/// which reads the config file and builds every callback object.
		/// </summary>
		private static readonly GuardTrackerClient instance = new GuardTrackerClient();

		public static GuardTrackerClient Instance			{ get { return instance; } }

		#endregion

		#region Constructor

		// Explicit static constructor below is needed for enable initializers for instance variables
		static GuardTrackerClient()
		{}

		/// <summary>
		/// The callbacks created here live for the whole process; ResetClientObjects never replaces
		/// them, so a HotStart keeps the same callback instances.
		/// </summary>
		public GuardTrackerClient()
		{
			config = ClientConfig.DeserializeFromFile();
			ServerCallback = new ServerCallback();
			UnitCallback = new UnitCallback();
			RemoteCommandCallback = new RemoteCommandCallback();
			ModemPoolCallback = new ModemPoolCallback();
			ModbusNetPoolCallback = new ModbusNetPoolCallback();
			DatabaseSrvCallback = new DatabaseSrvCallback ();
			LicenseCallback = new LicenseCallback ();
			LogCallback = new LogCallback();
			TcpServerCallback = new TcpServerCallback();
			HttpServerCallback = new HttpServerCallback();
		}

		#endregion

		#region Data

		/// <summary>
		/// Keyed by unit Id and filled in CreateClientObjects with one entry per unit; it must be
		/// empty before each fill, which ResetClientObjects guarantees.
		/// </summary>
		private readonly Dictionary<ObjectId, UnitData> unitDataStorage = new Dictionary<ObjectId, UnitData>();

		public ServerCallback ServerCallback					{ get; private set; }
		public UnitCallback UnitCallback						{ get; private set; }
		public RemoteCommandCallback RemoteCommandCallback		{ get; private set; }
		public ModemPoolCallback ModemPoolCallback				{ get; private set; }
		public ModbusNetPoolCallback ModbusNetPoolCallback		{ get; private set; }
		public DatabaseSrvCallback DatabaseSrvCallback			{ get; private set; }
		public LicenseCallback LicenseCallback					{ get; private set; }
		public LogCallback LogCallback							{ get; private set; }
		public TcpServerCallback TcpServerCallback				{ get; private set; }
		public HttpServerCallback HttpServerCallback			{ get; private set; }

		readonly LoginManager loginManager = new LoginManager();
		public LoginManager LoginManager								{ get { return loginManager; } }

		readonly ClientConfig config;
		public ClientConfig Config										{ get { return config; } }


		MainForm mainForm;
		public MainForm MainForm										{ get { return mainForm; } }

		IUnit[] units;
		public IUnit[] Units											{ get { return units; } }

		ISensor[] sensors;

		IModem[] modems;
		public IModem[] Modems											{ get { return modems; } }

		IModbusNet[] modbusNets;
		public IModbusNet[] ModbusNets 									{ get { return modbusNets; } }	

		IResponsible[] responsibles;
		public IResponsible[] Responsibles								{ get { return responsibles; } }

		IGroup[] groups;
		public IGroup[] Groups											{ get { return groups; } }

		ObjectId loggedOnUserId;
		IUser loggedOnUser;
		/// <summary>
		/// Fetches the user from the server on the first read after SetLoggedOnUserId or a reset;
		/// later reads reuse the cached object.
		/// </summary>
		public IUser LoggedOnUser										{ get { if (loggedOnUser == null) CreateLoggedOnUser(); return loggedOnUser; } }

		#endregion

		#region Start, HotStart, Shutdown

		IClientDataSessionProvider dataSessionProvider;

		public IClientDataSessionProvider DataSessionProvider
		{
			get { return dataSessionProvider; }
		}

		/// <summary>
		/// Must run before HotStart, which relies on the MainForm created here. The server's
		/// language becomes the default culture before any objects or the form are built.
		/// </summary>
		public void Start(IClientDataSessionProvider dataSessionProvider)
		{
			this.dataSessionProvider = dataSessionProvider;

			var serverConfig = ConnectionManager.Instance.InvokeCall (s => s.GetServerConfig ());

			Common.Localization.LocalizationHelper.SetDefaultCulture (serverConfig.LanguageId);

			ResetClientObjects();
			CreateClientObjects();
			mainForm = new MainForm();
		}

		public void HotStart()
		{
			mainForm.FlushAndSaveLayout();

			ResetClientObjects();
			CreateClientObjects();

			mainForm.Init();
			mainForm.UpdateFormCaption();
			mainForm.UpdateLicenseRestrictions();
			mainForm.Refresh();
		}

		public void Shutdown()
		{
			// Persists the config that the constructor loaded with DeserializeFromFile; this
			// happens whether or not a form was ever created.
			Instance.Config.SerializeToFile ();

			if (mainForm != null)
			{
				mainForm.Dispose();
				mainForm = null;
			}
		}

		#endregion


		#region Commands

		public void ExecuteCommand(UnitCommand command)
		{
            
			ConnectionManager.Instance.InvokeCall(s => s.ExecuteCommand(command));
		}

		public void ExecuteCommands(UnitCommand[] commands)
		{
			ConnectionManager.Instance.InvokeCall (s => s.ExecuteCommands (commands));
		}

		#endregion


		#region Data management

        private void ResetClientObjects()
		{
			loggedOnUser = null;
			units = null;
			modems = null;
			modbusNets = null;
			responsibles = null;
			groups = null;

			// Emptying the storage is required, because CreateClientObjects throws
			// InternalException if any entry remains.
			unitDataStorage.Clear();
		}

		private void CreateClientObjects()
		{
			units = ConnectionManager.Instance.InvokeCall (s => s.GetUnits ());
			sensors = ConnectionManager.Instance.InvokeCall (s => s.GetSensors ());

			groups = ConnectionManager.Instance.InvokeCall (s => s.GetGroups ());

			modems = ConnectionManager.Instance.InvokeCall (s => s.GetModems ());
			modbusNets = ConnectionManager.Instance.InvokeCall (s => s.GetModbusNets ());
			responsibles = ConnectionManager.Instance.InvokeCall (s => s.GetResponsibles ());


			// Build tree
			ElementTreeBinder.BindUnits (units);
			// Sorted after BindUnits and before the other binds; GetUnitById's binary search
			// depends on this Id order.
			units = units
				.OrderBy (unit => (int)unit.Id)
				.ToArray();

			ElementTreeBinder.BindSensors (sensors, units);

			// The client-side group is appended before BindGroups, so it is bound to its units
			// like any group from the server.
			var ungroupedGroup = CreateUngroupedGroup (units, groups);
			groups = groups.Concat (new[] { ungroupedGroup }).ToArray ();

			ElementTreeBinder.BindGroups (groups, units);
			ElementTreeBinder.BindModems (modems, units);
			ElementTreeBinder.BindModbusNets (modbusNets, units);
			ElementTreeBinder.BindResponsibles (responsibles, units);

			// Ordering by Id is what lets GetResponsibleById use Array.BinarySearch.
			responsibles = responsibles
				.OrderBy (responsible => (int) responsible.Id)
				.ToArray ();


			// Create unit data storage
			if (unitDataStorage.Count > 0)
				throw new InternalException ("unitDataStorage.Count > 0");

			// Dictionary.Add throws on a repeated unit Id, so every unit must have a distinct Id.
			foreach (var unit in units)
				unitDataStorage.Add (unit.Id, new UnitData (unit));

		}

		/// <summary>
		/// Builds a client-only group holding each unit that no server group lists. For example,
		/// groups A {1, 2} and B {2} with units 1, 2 and 3 give UnitIds {3}. With no server groups
		/// at all, every unit id is included.
		/// </summary>
		private static IGroup CreateUngroupedGroup (IUnit[] units, IGroup[] groups)
		{
			var ungroupedGroup = DtoFactory.Instance.CreateObject<IGroup> ();

			ungroupedGroup.Name = Common.Localization.GTLocalizer.GetString (Common.Localization.GTStringId.DefaultGroupUngrouped);
			ungroupedGroup.Id = (ObjectId) int.MaxValue;

			ungroupedGroup.UnitIds = units
				.Where (unit => groups.FirstOrDefault (group => group.UnitIds.Contains (unit.Id)) == null)
				.Select (unit => unit.Id)
				.ToArray ();

			return ungroupedGroup;
		}

		public UnitData GetUnitData(ObjectId unitId)
		{
			// DontCare yields null; any other id missing from the storage makes the dictionary
			// indexer throw KeyNotFoundException.
			if (unitId == ObjectId.DontCare)
				return null;

			return unitDataStorage[unitId];
		}

		public UnitData GetUnitData(IUnit unit)
		{
			return unit == null ? null : GetUnitData(unit.Id);
		}

		/// <summary>
		/// Clearing the cache makes the next LoggedOnUser read fetch the new user. The form is
		/// notified only if it already exists, since Start may not have run yet.
		/// </summary>
		public void SetLoggedOnUserId(ObjectId userId)
		{
			loggedOnUserId = userId;
			loggedOnUser = null;

			if (mainForm != null)
				mainForm.UpdateLoggedOnUserDependencies();
		}

		private void CreateLoggedOnUser()
		{
			loggedOnUser = ConnectionManager.Instance.InvokeCall (s => s.GetUser (loggedOnUserId));
			// Sets the back-link from the user's Person to the user object just received.
			loggedOnUser.Person.Owner = loggedOnUser;
		}

		public IUnit GetUnitById(ObjectId unitId)
		{
			if (unitId == ObjectId.DontCare)
				return null;

			// Matching depends on units having been sorted by Id in CreateClientObjects. A
			// negative index means no unit has that id, which returns null. Before Start, units is
			// null and Array.BinarySearch throws ArgumentNullException.
			int idx = Array.BinarySearch(units, DumbElementForBinarySearch.GetInstance(unitId), ElementComparer.Instance);
			return idx < 0 ? null : units[idx];
		}

		public IResponsible GetResponsibleById(ObjectId responsibleId)
		{
			if (responsibleId == ObjectId.DontCare)
				return null;

			int idx = Array.BinarySearch(responsibles, DumbElementForBinarySearch.GetInstance(responsibleId), ElementComparer.Instance);
			return idx < 0 ? null : responsibles[idx];
		}

		#endregion
	}
}
