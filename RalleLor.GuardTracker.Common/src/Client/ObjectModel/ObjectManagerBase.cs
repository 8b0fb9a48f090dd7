/*
 * Fetches units, sensors, groups, modems, Modbus nets and responsibles through the connection
 * manager, links them to each other with ElementTreeBinder, and keeps them as arrays together with
 * per-unit and per-modem data dictionaries built by the injected factories. LoadObjects must run
 * before any lookup, since until then every array and dictionary is null. Units, modems and
 * responsibles are sorted by id during loading so the ById lookups can binary-search them. All
 * results are built in locals and assigned only at the end, so an exception partway through leaves
 * the previously loaded state untouched. Every lookup treats ObjectId.DontCare as "no object" and
 * returns null or default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.Client.Connection;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
	public abstract class ObjectManagerBase<T1, T2>
		where T1 : IUnitData
		where T2 : IModemData
	{
		private readonly IConnectionManager _connectionManager;
		private readonly IUnitDataFactory<T1> _unitDataFactory;
		private readonly IModemDataFactory<T2> _modemDataFactory;

		private Dictionary<ObjectId, T1> _unitDataStorage;
		private Dictionary<ObjectId, T2> _modemDataStorage;

		private IUnit[] _units;
		private ISensor[] _sensors;
		private IGroup[] _groups;
		private IModem[] _modems;
		private IModbusNet[] _modbusNets;
		private IResponsible[] _responsibles;




		// Constructor
		public ObjectManagerBase(IConnectionManager connectionManager, IUnitDataFactory<T1> unitDataFactory, IModemDataFactory<T2> modemDataFactory)
		{
			_connectionManager = connectionManager;
			_unitDataFactory = unitDataFactory;
			_modemDataFactory = modemDataFactory;
		}
		
		
		// Properies

		public IUnit[] Units => _units;

		public ISensor[] Sensors => _sensors;

		public IGroup[] Groups => _groups;

		public IModem[] Modems  => _modems;

		public IModbusNet[] ModbusNets => _modbusNets;
		
		public IResponsible[] Responsibles => _responsibles;
		
		
		// Methods
		public void LoadObjects()
		{
			// Loading
			var units = _connectionManager.InvokeCall(server => server.UnitService.GetUnits());
			var sensors = _connectionManager.InvokeCall(server => server.UnitService.GetSensors());
			var groups = _connectionManager.InvokeCall(server => server.UnitService.GetGroups());
			var modems = _connectionManager.InvokeCall(server => server.ModemPoolService.GetModems());
			var modbusNets = _connectionManager.InvokeCall(server => server.ModbusNetPoolService.GetModbusNets());
			var responsibles = _connectionManager.InvokeCall(server => server.UnitService.GetResponsibles());
			
			// Binding
			ElementTreeBinder.BindUnits(units);
			// Units are sorted by id only after BindUnits has run, and this order is what
			// GetUnitById's binary search relies on.
			units = units.OrderBy(unit => (int)unit.Id).ToArray();

			ElementTreeBinder.BindSensors(sensors, units);

			// The synthetic group is built from the fetched groups before it is appended, so its
			// own unit list is never checked against itself.
			var ungroupedGroup = CreateUngroupedGroup(units, groups);
			groups = groups.Concat(new[] { ungroupedGroup }).ToArray();
			ElementTreeBinder.BindGroups(groups, units);

			ElementTreeBinder.BindModems(modems, units);
			modems = modems.OrderBy(modem => (int)modem.Id).ToArray();

			ElementTreeBinder.BindModbusNets(modbusNets, units);

			ElementTreeBinder.BindResponsibles(responsibles, units);
			responsibles = responsibles.OrderBy(responsible => (int)responsible.Id).ToArray();

			// Storing
			var unitDataStorage = new Dictionary<ObjectId, T1>();

			// Dictionary.Add throws on a duplicate id, which aborts the load before any field is
			// replaced.
			foreach (var unit in units)
			{
				unitDataStorage.Add(unit.Id, _unitDataFactory.CreateUnitData(unit));
			}

			var modemDataStorage = new Dictionary<ObjectId, T2>();

			foreach (var modem in modems)
			{
				modemDataStorage.Add(modem.Id, _modemDataFactory.CreateModemData(modem));
			}

			// Assigning
			_units = units;
			_sensors = sensors;
			_groups = groups;
			_modems = modems;
			_modbusNets = modbusNets;
			_responsibles = responsibles;
			_unitDataStorage = unitDataStorage;
			_modemDataStorage = modemDataStorage;
		}
		
		public T1 GetUnitData(ObjectId unitId)
		{
			// The indexer throws KeyNotFoundException for an id that is not among the loaded
			// units, rather than returning default.
			return unitId != ObjectId.DontCare
				? _unitDataStorage[unitId]
				: default(T1);
		}

		public T1 GetUnitData(IUnit unit)
		{
			return unit != null
				? GetUnitData(unit.Id)
				: default(T1);
		}

		public IUnit GetUnitById(ObjectId unitId)
		{
			if (unitId == ObjectId.DontCare)
				return null;

			// BinarySearch returns a negative value when the id is absent, and that case is mapped
			// to null.
			int index = Array.BinarySearch(_units, DumbElementForBinarySearch.GetInstance(unitId), ElementComparer.Instance);
			return index >= 0 ? _units[index] : null;
		}

		public T2 GetModemData(ObjectId modemId)
		{
			return modemId != ObjectId.DontCare
				? _modemDataStorage[modemId]
				: default(T2);
		}

		public T2 GetModemData(IModem modem)
		{
			return modem != null
				? GetModemData(modem.Id)
				: default(T2);
		}

		public IModem GetModemById(ObjectId modemId)
		{
			if (modemId == ObjectId.DontCare)
				return null;

			int index = Array.BinarySearch(_modems, DumbElementForBinarySearch.GetInstance(modemId), ElementComparer.Instance);
			return index >= 0 ? _modems[index] : null;
		}

		public IResponsible GetResponsibleById(ObjectId responsibleId)
		{
			if (responsibleId == ObjectId.DontCare)
				return null;

			int index = Array.BinarySearch(_responsibles, DumbElementForBinarySearch.GetInstance(responsibleId), ElementComparer.Instance);
			return index >= 0 ? _responsibles[index] : null;
		}

		// Creates group that consists of units which do not belong to any group
		private static IGroup CreateUngroupedGroup(IUnit[] units, IGroup[] groups)
		{
			var group = DtoFactory.Instance.CreateObject<IGroup>();
			group.Name = GTLocalizer.GetString(GTStringId.Caption_Ungrouped);
			// Int32.MaxValue is a fixed id, so sorting by id would place this group after every
			// group taken from the server.
			group.Id = (ObjectId)Int32.MaxValue;

			// A unit is kept only when no fetched group lists its id: with units 1, 2 and 3 and
			// one group holding {1, 3}, the result is {2}. Every unit scans every group.
			group.UnitIds = units.
				Where(unit => groups.FirstOrDefault(group1 => group1.UnitIds.Contains(unit.Id)) == null).
				Select(unit => unit.Id).
				ToArray();

			return group;
		}
	}
}
