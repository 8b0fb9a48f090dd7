/*
 * Implements the persistent base for units: each unit owns a device and links to squads, groups,
 * responsibles, notifications and modems. Creating a unit assigns it the next free number and a
 * device filled with defaults for the unit type. Number uniqueness is checked against a map from
 * number to units, and all units in one session share that map through a static table of weak
 * references keyed by the session's hash code. Any unit's number change, load or delete clears the
 * shared map, and the next uniqueness check rebuilds it from every unit in the session. Interface
 * views of the associations are read-only array snapshots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Text;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;

using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// The abstract UnitType of each subclass decides which device defaults AfterConstruction
	/// picks.
	/// </summary>
	internal abstract class XPUnit : XPValidatedElement, IUnit
	{
		#region Fileds

		private	int							number;
		private string						name;
		private XPDevice					device;
		private bool						blocked;
		private string						comments;
		
		/// <summary>
		/// These wrappers are created on first access and then reused for the life of the object.
		/// </summary>
		private XPElementList<XPSquad,		ISquad>			editorSquadsWrapper;
		private XPElementList<XPGroup,		IGroup>			editorGroupsWrapper;
		private XPElementList<XPResponsible, IResponsible>	editorResponsiblesWrapper;
		private XPElementList<XPNotification,INotification>	notificationsWrapper;
		private XPElementList<XPModem, IModem>				modemsWrapper;

		/// <summary>
		/// The key is the session's hash code, so all units in a session reach the same map; the
		/// weak reference lets the map be collected once no unit holds it.
		/// </summary>
		private static Dictionary<int, WeakReference>	numberCache = new Dictionary<int, WeakReference>();
		/// <summary>
		/// Holds a strong reference to the shared map after the first lookup, so the map stays
		/// alive at least as long as this unit.
		/// </summary>
		private Dictionary<int, HashSet<XPUnit>>		numberDictionary;

		#endregion

		#region Construction
		public XPUnit(Session session) : base(session) {}
		#endregion

		#region Properties
		[Aggregated]
		[LocalizedDisplayName("Unit.Device")]
		[SortOrder(-98)]
		public XPDevice	Device
		{
			get	{ return device; }
			set
			{
				// Returning early on the same value avoids relinking the device and raising a
				// change for nothing.
				if( device == value )
					return;

				var oldValue = device;
				device = value;

				// While loading only the field is set, so the stored back-references are left as
				// loaded and no change is raised.
				if( IsLoading )
					return;

				// The old device is unlinked only if it still points at this unit, so a device
				// already moved to another unit keeps its new owner.
				if( oldValue != null && oldValue.Unit == this )
					oldValue.Unit = null;

				if( device != null )
					device.Unit = this;

				OnChanged("Device");
			}
		}
		#endregion

		#region Properties (association)
		[Association]
		[Browsable(false)]
		public XPCollection<XPSquad> InnerSquads
		{
			get	{ return GetCollection<XPSquad>("InnerSquads"); }
		}

		[Association]
		[Browsable(false)]
		public XPCollection<XPGroup> InnerGroups
		{
			get { return GetCollection<XPGroup>("InnerGroups"); }
		}

		[Association]
		[Browsable(false)]
		public XPCollection<XPResponsible> InnerResponsibles
		{
			get { return GetCollection<XPResponsible>("InnerResponsibles"); }
		}

		[Association, Aggregated]
		[Browsable(false)]
		public XPCollection<XPNotification> InnerNotifications
		{
			get { return GetCollection<XPNotification>("InnerNotifications"); }
		}

		[Association]
		[Browsable(false)]
		public XPCollection<XPModem> Modems
		{
			get { return GetCollection<XPModem>("Modems"); }
		}
		#endregion

		#region Properties (service)
		private Dictionary<int, HashSet<XPUnit>> NumberDictionary
		{
			get
			{
				Dictionary<int, HashSet<XPUnit>> result = null;

				// The lock guards the static table, which every unit of every session shares.
				lock( numberCache )
				{
					WeakReference tRef;

					if( numberCache.TryGetValue(Session.GetHashCode(), out tRef) )
						result = tRef.Target as Dictionary<int, HashSet<XPUnit>>;

					// A missing entry and an entry whose map has been collected both lead here;
					// the dead entry is pruned below before a fresh map is added under the same
					// key.
					if( result == null )
					{
						// Очистка словаря перед созданием нового
						int[] deadCache = numberCache.Where(keyValuePair => !keyValuePair.Value.IsAlive).Select(keyValuePair => keyValuePair.Key).ToArray();

						foreach( int i in deadCache )
							numberCache.Remove(i);

						result = new Dictionary<int, HashSet<XPUnit>>();
						numberCache.Add(Session.GetHashCode(), new WeakReference(result));
					}
				}

				// Stores the map in the instance field to keep it reachable.
				numberDictionary = result;

				return result;
			}
		}
		#endregion

		#region Properties (other)
		[Browsable(false)]
		public abstract UnitType UnitType { get;}
		#endregion

		#region XPObject
		public override void AfterConstruction()
		{
			base.AfterConstruction();

			// The number is set before the device is created, and each provider call below takes
			// the values set just before it, so their order matters.
			Number			= GetUniqueObjectNumber(Session);
			// Going through the Device setter also sets the new device's Unit back to this unit.
			Device			= new XPDevice(Session);

			Device.DeviceType		= DeviceTypeProvider.GetDefaultDeviceType(UnitType);
			Device.DeviceModification	= DeviceModificationProvider.GetDefaultDeviceModification(UnitType, Device.DeviceType);
			Device.HardwareVersion	= HardwareVersionProvider.GetDefaultHardwareVersion(Device.DeviceType, Device.DeviceModification);
			Device.FirmwareVersion	= FirmwareVersionProvider.GetDefaultFirmwareVersion(Device.DeviceType, Device.DeviceModification, Device.HardwareVersion);
			Device.ExtBoard			= ExtBoardProvider.GetDefaultExtBoard();
		}
		#endregion

		#region Methods (overriden)
		public override string ToString()
		{
			return (this as IUnit).GetCaption();
		}
		#endregion

		#region Methods (overriden, PersistentBase)
		protected override void OnChanged(string propertyName, object oldValue, object newValue)
		{
			// Clearing on any number change keeps the shared map from holding a unit under its old
			// number; the map is rebuilt on the next check.
			if( propertyName == "Number" )
				ClearNumberDictionary();

			base.OnChanged(propertyName, oldValue, newValue);
		}

		protected override void OnDeleted()
		{
			// A deleted unit must drop out of the shared map, or its number would still count as
			// taken.
			ClearNumberDictionary();
			base.OnDeleted();
		}

		protected override void OnLoaded()
		{
			// Loaded units may differ from what the map holds, so the map is cleared and rebuilt
			// lazily.
			ClearNumberDictionary();
			base.OnLoaded();
		}
		#endregion

		#region Methods (overriden, ICopyable)
		public override void Assign(XPElement obj)
		{
			XPUnit unit = obj as XPUnit;
			if( unit == null )
				return;

			// The number is not copied, so the copy keeps the unique number it got at
			// construction.
			Name		= unit.Name;
			// The device's contents are copied into this unit's own device; the device object
			// itself is not shared.
			Device.Assign(unit.Device);
			Blocked		= unit.Blocked;
			Comments	= unit.Comments;

			// Squads, groups and responsibles are linked by reference, so source and copy point at
			// the same objects.
			InnerSquads.AddRange(unit.InnerSquads);
			InnerGroups.AddRange(unit.InnerGroups);
			InnerResponsibles.AddRange(unit.InnerResponsibles);

			// Notifications are deep-copied: each source notification gets a new notification in
			// this session, added to this unit and then filled from the source.
			foreach( XPNotification n2 in unit.InnerNotifications )
			{
				XPNotification n1 = new XPNotification(Session);
				InnerNotifications.Add(n1);
				n1.Assign(n2);
			}
		}
		#endregion

		#region Methods (static)
		private static int GetUniqueObjectNumber(Session session)
		{
			var xpc = new XPCollection<XPUnit>(PersistentCriteriaEvaluationBehavior.InTransaction, session);
			// The InTransaction collection includes objects not yet committed in the session, and
			// DefaultIfEmpty makes an empty session give 0, so the first unit gets 1. Example:
			// numbers 3 and 7 give 7, and the new unit gets 8.
			int maxNumber = xpc.Select(unit => unit.Number).DefaultIfEmpty().Max();
			++maxNumber;

			return maxNumber;
		}
		#endregion

		#region Methods
		private bool ValidateNumber(ErrorInfo info)
		{
			if( IsNumberUnique() == false )
			{
				// A duplicate number is a critical error.
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_DuplicateUnitNumber);
				info.ErrorType = ErrorType.Critical;
				return false;
			}

			return true;
		}

		private void BuildNumberDictionary()
		{
			// A non-empty map is taken as up to date, because every change that could make it
			// stale clears it.
			if( NumberDictionary.Count > 0 )
				return;

			var units = new XPCollection<XPUnit>(PersistentCriteriaEvaluationBehavior.InTransaction, Session);

			foreach( XPUnit unit in units )
			{
				HashSet<XPUnit> numberSet;

				// Units are grouped by number. Example: A with 1, B and C with 2 give {1: {A}, 2:
				// {B, C}}.
				if( NumberDictionary.TryGetValue(unit.Number, out numberSet) == false )
				{
					numberSet = new HashSet<XPUnit>();
					NumberDictionary.Add(unit.Number, numberSet);
				}

				numberSet.Add(unit);
			}
		}

		private void ClearNumberDictionary()
		{
			NumberDictionary.Clear();
		}

		private bool IsNumberUnique()
		{
			BuildNumberDictionary();
			// A count of 1 means the set holds only this unit; in the example above B and C each
			// see a count of 2 and fail.
			return NumberDictionary[Number].Count == 1;
		}

		private bool ValidateDevice(ErrorInfo info)
		{
			(Device as IDXDataErrorInfo).GetError(info);

			if( info.ErrorType == ErrorType.Critical )
				return false;

			return true;
		}
		#endregion

		#region Methods (overrride XPValidatedElement)
		protected override void GetErrorCore(ErrorInfo info)
		{
			// The first failing check wins: a number error is reported and the device is not
			// checked.
			if( ValidateNumber(info) == false )
				return;

			if( ValidateDevice(info) == false )
				return;
		}

		protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
		{
			// Property names not listed here produce no error.
			switch( propertyName )
			{
				case "Number":		ValidateNumber(info); break;
				case "Device":		ValidateDevice(info); break;
			}
		}
		#endregion

		#region IUnit properties
		[LocalizedDisplayName("Unit.Number")]
		[Indexed]
		[SortOrder(-100)]
		public int Number
		{
			get { return number; }
			// SetPropertyValue raises OnChanged with the name Number, which clears the shared
			// number map.
			set { SetPropertyValue<int>("Number", ref number, value); }
		}

		[LocalizedDisplayName("Unit.Name")]
		[Size(255)]
		[SortOrder(-99)]
		public string Name
		{
			get { return name; }
			set	{ SetPropertyValue<string>("Name", ref name, value); }
		}

		IDevice IUnit.Device
		{
			get { return Device; }
			// The value must be an XPDevice or null; any other IDevice makes the cast throw.
			set { Device = (XPDevice)value; }
		}

		[LocalizedDisplayName("Unit.Blocked")]
		[RefreshProperties(RefreshProperties.All)]
		[SortOrder(99)]
		public bool Blocked
		{
			get { return blocked; }
			set { SetPropertyValue<bool>("Blocked", ref blocked, value); }
		}

		[Size(SizeAttribute.Unlimited)]
		[LocalizedDisplayName("Unit.Comments")]
		[SortOrder(100)]
		public string Comments
		{
			get { return comments; }
			set { SetPropertyValue<string>("Comments", ref comments, value); }
		}

		UnitType IUnit.UnitType
		{
			get { return UnitType; }
			// The unit type comes from the subclass and cannot be set through the interface.
			set { throw new NotSupportedException(); }
		}

		[LocalizedDisplayName("Unit.Squads")]
		[TypeConverter(typeof(CollectionConverter))]
		[Editor(typeof(SquadsEditor), typeof(UITypeEditor))]
		[SortOrder(-97)]
		public IElementList<ISquad> EditorSquads
		{
			get
			{
				if( editorSquadsWrapper == null )
					editorSquadsWrapper = new XPElementList<XPSquad, ISquad>(InnerSquads);

				return editorSquadsWrapper;
			}
		}

		ISquad[] IUnit.Squads
		{
			// Returns a new array each call, so changes to it do not reach the association.
			get	{ return EditorSquads.ToArray<ISquad>(); }
			set	{ throw new NotSupportedException(); }
		}

		[LocalizedDisplayName("Unit.Groups")]
		[TypeConverter(typeof(CollectionConverter))]
		[Editor(typeof(GroupsEditor), typeof(UITypeEditor))]
		[SortOrder(-96)]
		public IElementList<IGroup> EditorGroups
		{
			get
			{
				if( editorGroupsWrapper == null )
					editorGroupsWrapper = new XPElementList<XPGroup, IGroup>(InnerGroups);

				return editorGroupsWrapper;
			}
		}

		IGroup[] IUnit.Groups
		{
			get { return EditorGroups.ToArray<IGroup>(); }
			set { throw new NotSupportedException(); }
		}

		[LocalizedDisplayName("Unit.Notifications")]
		[TypeConverter(typeof(CollectionConverter))]
		[Editor(typeof(NotificationsCollectionEditor), typeof(UITypeEditor))]
		[SortOrder(-95)]
		public IElementList<INotification> Notifications
		{
			get
			{
				if( notificationsWrapper == null )
					notificationsWrapper = new XPElementList<XPNotification, INotification>(InnerNotifications);

				return notificationsWrapper;
			}
		}

		[LocalizedDisplayName("Unit.Responsibles")]
		[TypeConverter(typeof(CollectionConverter))]
		[Editor(typeof(ResponsiblesEditor), typeof(UITypeEditor))]
		[SortOrder(-94)]
		public IElementList<IResponsible> EditorResponsibles
		{
			get
			{
				if( editorResponsiblesWrapper == null )
					editorResponsiblesWrapper = new XPElementList<XPResponsible, IResponsible>(InnerResponsibles);

				return editorResponsiblesWrapper;
			}
		}

		IResponsible[] IUnit.Responsibles
		{
			get { return EditorResponsibles.ToArray<IResponsible>(); }
			set { throw new NotSupportedException(); }
		}

		IModem[] IUnit.Modems
		{
			get
			{
				if( modemsWrapper == null )
					modemsWrapper = new XPElementList<XPModem, IModem>(Modems);

				// The modems wrapper is used only for this snapshot; the array is fresh on every
				// call.
				return modemsWrapper.ToArray<IModem>();
			}

			set { throw new NotSupportedException(); }
		}
		#endregion

		#region IElement
		void IElement.Reload()
		{
			Reload();
		}

		void IElement.Delete()
		{
			Delete();
		}
		#endregion
	}
}
