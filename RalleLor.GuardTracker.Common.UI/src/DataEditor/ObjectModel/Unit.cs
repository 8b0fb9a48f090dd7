/*
 * Editable base for units, such as vehicles, shown in the data editor's property grid. A unit has
 * a number, a name, a linked device, and squad and group memberships. Its editor lists keep the
 * opposite side of each membership in step. A new unit gets the next free number and a default
 * device for its UnitType. Validation reports a duplicate number or a critical device error.
 * Uniqueness is checked against a per-session table that maps each number to its units. This table
 * is shared through a static cache of weak references, and it is cleared whenever units are
 * created, renumbered or deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Extensions;
using RefreshProperties = System.ComponentModel.RefreshProperties;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	public abstract partial class Unit : ValidatedElement, IUnit
	{
		/// <summary>
		/// Keyed by the session's hash code. A table can be garbage-collected once no unit holds it
		/// through numberDictAnchor.
		/// </summary>
		private static Dictionary<int, WeakReference> numberDictCache = new Dictionary<int, WeakReference>();
		
		private int number;
		private string name;
		private Device device;
		private string comments;
		private ElementList<Squad, ISquad> editorSquadsWrapper;
		private ElementList<Group, IGroup> editorGroupsWrapper;
		private bool blocked;
		/// <summary>
		/// Strong reference that keeps the session's shared table alive for as long as this unit
		/// exists.
		/// </summary>
		private Dictionary<int, HashSet<Unit>> numberDictAnchor;
		 
		public static int GetUniqueObjectNumber(ElementSession session)
		{
			IEnumerable<Unit> units = session.GetElementStorageCollection<Unit>();
			// Enumerable.Max throws on an empty sequence, so at least one unit must already be in
			// storage. Units 2, 5 and 9 yield 10.
			return units.Max(unit => unit.Number) + 1;
		}

		public Unit(ElementSession session) : base(session)
		{
			// A new unit changes the set of numbers, so the shared table is emptied and rebuilt on
			// the next check.
			ClearNumberDict();
		}
        
		private IUnit AsIUnit { get { return this; } }

		#region IUnit

		#region Properties

		[LocalizedDisplayName("Unit.Number")]
		[SortOrder(-100)]
		public int Number
		{
			get { return number; }
			set { SetPropertyValue("Number", ref number, value); }
		}

		[LocalizedDisplayName("Unit.Name")]
		[SortOrder(-99)]
		public string Name
		{
			get { return name; }
			set { SetPropertyValue("Name", ref name, value); }
		}

		[LocalizedDisplayName("Unit.Device")]
		[SortOrder(-98)]
		public Device Device
		{
			get { return device; }
			set
			{
				if (device == value) return;

				Device oldValue = device;
				device = value;

				// While the unit is loading, only the field is set. The device's back-reference is
				// left alone and no change is raised.
				if (IsLoading) return;
				// The old device is detached only if it still points to this unit, so a device
				// that was already moved elsewhere is not disturbed.
				if (oldValue != null && oldValue.Unit == this) oldValue.Unit = null;
				if (device != null) device.Unit = this;

				OnChanged("Device");
			}
		}

		IDevice IUnit.Device 
		{
			get { return Device; }
			set { Device = (Device)value; }
		}

		[LocalizedDisplayName("Unit.Blocked")]
		[RefreshProperties(RefreshProperties.All)]
		[SortOrder(99)]
		public bool Blocked
		{
			get { return blocked; }
			set { SetPropertyValue("Blocked", ref blocked, value); }
		}

		[LocalizedDisplayName("Unit.Comments")]
		[SortOrder(100)]
		public string Comments
		{
			get { return comments; }
			set { SetPropertyValue("Comments", ref comments, value); }
		}

		[Browsable(false)]
		public UnitType UnitType { get; set; }

		[TypeConverter(typeof(CollectionConverter))]
		[LocalizedDisplayName("Unit.Squads")]
		[Editor(typeof(SquadsEditor), typeof(UITypeEditor))]
		[SortOrder(-97)]
		public IElementList<ISquad> EditorSquads
		{
			get
			{
				// The wrapper is built once from IUnit.Squads. Later assignments to IUnit.Squads
				// are not reflected in it.
				if (editorSquadsWrapper == null)
				{
					IEnumerable<Squad> collection = AsIUnit.Squads?.Cast<Squad>();
					editorSquadsWrapper = new ElementList<Squad, ISquad>(collection, Session);
					// Adding or removing a squad here also adds or removes this unit in that
					// squad's EditorUnits, keeping both sides consistent.
					editorSquadsWrapper.ElementAdded += (sender, args) => args.Element.EditorUnits.Add(this);
					editorSquadsWrapper.ElementRemoved += (sender, args) => args.Element.EditorUnits.Remove(this);
				}
				return editorSquadsWrapper;
			}
		}

		ISquad[] IUnit.Squads { get; set; }

		[TypeConverter(typeof(CollectionConverter))]
		[LocalizedDisplayName("Unit.Groups")]
		[Editor(typeof(GroupsEditor), typeof(UITypeEditor))]
		[SortOrder(-96)]
		public IElementList<IGroup> EditorGroups
		{
			get
			{
				if (editorGroupsWrapper == null)
				{
					IEnumerable<Group> collection = AsIUnit.Groups?.Cast<Group>();
					editorGroupsWrapper = new ElementList<Group, IGroup>(collection, Session);
					// Group membership is mirrored into each group's EditorUnits in the same way
					// as for squads.
					editorGroupsWrapper.ElementAdded += (sender, args) => args.Element.EditorUnits.Add(this);
					editorGroupsWrapper.ElementRemoved += (sender, args) => args.Element.EditorUnits.Remove(this);
				}
				return editorGroupsWrapper;
			}
		}

		IGroup[] IUnit.Groups { get; set; }
        
		#endregion

		#endregion

		private Dictionary<int, HashSet<Unit>> NumberDict
		{
			get
			{
				Dictionary<int, HashSet<Unit>> numberDict = null;
				WeakReference weakReference;
				// The table is looked up by session. A missing entry, or one whose target was
				// collected, leads to a new table.
				if (numberDictCache.TryGetValue(Session.GetHashCode(), out weakReference))
					numberDict = weakReference.Target as Dictionary<int, HashSet<Unit>>;
				if (numberDict == null)
				{
					// Entries whose tables have been collected are purged before the new table is
					// registered.
					int[] collectedKeys = numberDictCache.Where(keyValuePair => !keyValuePair.Value.IsAlive).Select(keyValuePair => keyValuePair.Key).ToArray();
					foreach (int key in collectedKeys) numberDictCache.Remove(key);
					numberDict = new Dictionary<int, HashSet<Unit>>();
					numberDictCache.Add(Session.GetHashCode(), new WeakReference(numberDict));
				}
				numberDictAnchor = numberDict;
				return numberDict;
			}
		}

		#region Overrides of Element

		protected override void OnChanged(string propertyName, object oldValue, object newValue)
		{
			// A renumbered unit makes the cached number groups stale.
			if(propertyName == "Number")ClearNumberDict();

			base.OnChanged(propertyName, oldValue, newValue);
		}

		protected override void OnDeleted()
		{
			// The table is cleared so that the deleted unit no longer counts toward duplicates.
			ClearNumberDict();
			// The unit's device, if any, is deleted with it.
			Device?.Delete();
			base.OnDeleted();    
		}

		public override string ToString()
		{
			return ((IUnit)this).GetCaption();
		}
        
		#endregion

		#region Overrides of ValidatedElement

		protected override void AfterConstruction()
		{
			base.AfterConstruction();

			// The number is assigned before the device is created, and the device type is chosen
			// from this unit's UnitType.
			Number = GetUniqueObjectNumber(Session);
			Device = new Device(Session);
			Device.DeviceType = DeviceTypeProvider.GetDefaultDeviceType(UnitType);
		}

		#region Validation
        
		private void BuildNumberDict()
		{
			// A non-empty table is treated as current. It is rebuilt only after a clear.
			if (NumberDict.Count > 0) return;

			IEnumerable<Unit> units = Session.GetElementStorageCollection<Unit>();
			foreach (Unit unit in units)
			{
				HashSet<Unit> hashSet;
				if (!NumberDict.TryGetValue(unit.Number, out hashSet))
				{
					hashSet = new HashSet<Unit>();
					NumberDict.Add(unit.Number, hashSet);
				}
				// Units are grouped by number. Units numbered 5, 5 and 6 produce {5: two units, 6:
				// one unit}.
				hashSet.Add(unit);
			}
		}

		private void ClearNumberDict()
		{
			NumberDict.Clear();
		}

		private bool IsNumberUnique()
		{
			BuildNumberDict();
			// Unique means no other unit in the session shares this number.
			return NumberDict[Number].Count == 1;
		}

		
		private bool ValidateNumber(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
		{
			if (!IsNumberUnique())
			{
				info.ErrorText = RalleLor.GuardTracker.Common.Localization.GTLocalizer.GetString(RalleLor.GuardTracker.Common.Localization.GTStringId.Msg_DuplicateUnitNumber);
				info.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
				return false;
			}
			return true;
		}
		
		private bool ValidateDevice(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
		{
			((DevExpress.XtraEditors.DXErrorProvider.IDXDataErrorInfo)Device).GetError(info);
			// Only a critical device error fails validation. Warnings leave the unit valid.
			return info.ErrorType != DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
		}

		protected override void GetErrorCore(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
		{
			// The number is checked first, and the device is checked only if the number passes, so
			// info carries at most the first critical error.
			if (!ValidateNumber(info)) return;
			if (!ValidateDevice(info)) return;
		}

		protected override void GetPropertyErrorCore(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
		{
			// Only Number and Device are validated. Any other property leaves info unchanged.
			switch (propertyName)
			{
				case "Number":
					ValidateNumber(info);
					break;
				case "Device":
					ValidateDevice(info);
					break;
			}
		}

		#endregion

		#endregion
	}
}
