/*
 * Defines the editable base for units in the data editor: number, name, comments, blocked flag, a
 * paired Device, and squad and group memberships, all bound to an ElementSession. Number
 * uniqueness is checked against a per-session dictionary from number to units. A static
 * weak-reference cache lets all units of a session share this dictionary, and it is rebuilt lazily
 * after any unit is created, deleted or renumbered. Setting Device updates the device's Unit, and
 * adding or removing a squad or group updates that object's EditorUnits. Validation reports a
 * duplicate number first, and only then the device's own errors.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ObjectModel
{
	public abstract class Unit : ValidatedElement, IUnit
    {
        #region Private variables

        private int number;
        private string name;
        private Device device;
        private string comments;
        private ElementList<Squad, ISquad> editorSquadsWrapper;
        private ElementList<Group, IGroup> editorGroupsWrapper;
        private bool blocked;

        #endregion Private variables

        #region Public static methods

        /// <summary>
        /// Returns one above the highest Number among the session's units: existing numbers 3, 7
        /// and 5 yield 8, and gaps left by deleted units are not filled.
        /// </summary>
        public static int GetUniqueObjectNumber(ElementSession session)
        {
            var units = session.GetElementStorageCollection<Unit>();
            int numbers = units.Max((unit) => unit.Number);
            
            return ++numbers;
        }

        #endregion Public static methods

        #region Constructors and destructors

        public Unit(ElementSession session) : base(session)
        {
            // A new unit changes the set of numbers in the session, so the shared dictionary is
            // emptied and rebuilt on the next uniqueness check.
            this.ClearNumberDict();
        }

        #endregion Constructors and destructors

        #region Properties

        /// <summary>
        /// Gives access to the explicitly implemented IUnit members, which are not reachable
        /// through this directly.
        /// </summary>
        private IUnit AsIUnit
        {
            get
            {
                return this;
            }
        }

        [LocalizedDisplayName("Unit.Device")]
        [SortOrder(-98)]
        public Device Device
        {
            get
            {
                return device;
            }
            set
            {
                // Assigning the device already held is a no-op and raises no change notification.
                if (device == value) return;

                var oldDevice = device;
                device = value;

                // While loading, only the field is stored; the reverse link and the change
                // notification are skipped.
                if (IsLoading) return;

                // The old device's back reference is cleared only if it still points at this unit,
                // so a device already moved to another unit keeps its new owner.
                if (oldDevice != null && oldDevice.Unit == this) oldDevice.Unit = null;
                if (device != null) device.Unit = this;

                OnChanged("Device");
            }
        }

        #region Number dictionary

        /// <summary>
        /// Keyed by the session's hash code, so all units of one session share one number
        /// dictionary; weak references let it be collected once no unit anchors it.
        /// </summary>
        private static Dictionary<int, System.WeakReference> numberDictCache = new Dictionary<int, System.WeakReference>();

        /// <summary>
        /// Strong reference set on every NumberDict access, keeping the shared dictionary alive
        /// while this unit lives.
        /// </summary>
        private Dictionary<int, HashSet<Unit>> numberDictAnchor = null; // only for anchor

        private Dictionary<int, HashSet<Unit>> NumberDict
        {
            get
            {
                Dictionary<int, HashSet<Unit>> result = null;
                System.WeakReference weakRef;
                // A missing entry and an entry whose dictionary was already collected both leave
                // result null and lead to a fresh dictionary.
                if (numberDictCache.TryGetValue(this.Session.GetHashCode(), out weakRef))
                    result = weakRef.Target as Dictionary<int, HashSet<Unit>>;

                if (result == null)
                {
                    // Dead entries are purged before Add, including this session's own collected
                    // one, so Add never meets an existing key.
                    var deadKeyList = numberDictCache.Where((keyValuePair) => !keyValuePair.Value.IsAlive)
                                                     .Select((keyValuePair) => keyValuePair.Key).ToArray();

                    foreach (int key in deadKeyList) numberDictCache.Remove(key);

                    result = new Dictionary<int, HashSet<Unit>>();
                    numberDictCache.Add(this.Session.GetHashCode(), new System.WeakReference(result, false));
                }

                numberDictAnchor = result;

                return result;
            }
        }

        #endregion Number dictionary

        #endregion Properties

        #region Public methods

        #region Event handlers

        /// <summary>
        /// Renumbering any unit makes the shared dictionary stale, so it is emptied here and
        /// rebuilt on the next check.
        /// </summary>
        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            if (propertyName == "Number") ClearNumberDict();

            base.OnChanged(propertyName, oldValue, newValue);
        }

        protected override void OnDeleted()
        {
            // Clearing first stops the deleted unit from counting against other units' numbers;
            // the paired device is then deleted with it.
            this.ClearNumberDict();
            this.Device.Delete();

            base.OnDeleted();
        }

        #endregion Event handlers

        public override string ToString()
        {
            return AsIUnit.GetCaption();
        }

        #endregion Public methods

        #region Virtual methods

        protected override void AfterConstruction()
        {
            base.AfterConstruction();

            // Takes max+1 over the session's units as the number and creates a device whose
            // default type follows UnitType as it stands at this point.
            this.Number = GetUniqueObjectNumber(Session);
            this.Device = new Device(this.Session);
            this.Device.DeviceType = DeviceTypeProvider.GetDefaultDeviceType(this.UnitType);
        }
        #endregion Virtual methods

        #region Validation

        #region Number dictionary

        private void BuildNumberDict()
        {
            // A non-empty dictionary is taken as current; only the clears on create, delete and
            // renumber force a rebuild.
            if (this.NumberDict.Count > 0) return;

            var units = Session.GetElementStorageCollection<Unit>();

            // Groups every unit of the session by Number, e.g. two units numbered 4 put a set of
            // count 2 under key 4.
            foreach (var unit in units)
            {
                HashSet<Unit> collision;
                if (!this.NumberDict.TryGetValue(unit.Number, out collision))
                {
                    collision = new HashSet<Unit>();
                    this.NumberDict.Add(unit.Number, collision);
                }
                collision.Add(unit);
            }
        }

        private void ClearNumberDict()
        {
            this.NumberDict.Clear();
        }

        #endregion Numbers dictonary

        private bool IsNumberUnique()
        {
            this.BuildNumberDict();

            // Unique means this unit's number maps to a set holding exactly one unit.
            return (this.NumberDict[this.Number].Count == 1);
        }

        private bool ValidateNumber(ErrorInfo info)
        {
            // A duplicate sets a critical error with the localized duplicate-number message and
            // reports failure.
            if (!IsNumberUnique())
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_DuplicateUnitNumber);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            else return true;
        }

        private bool ValidateDevice(ErrorInfo info)
        {
            ((IDXDataErrorInfo)this.Device).GetError(info);
            // The device writes its errors into the same info; only a critical one fails the unit,
            // while a lesser error type stays in info and returns true.
            return info.ErrorType != ErrorType.Critical;
        }

        protected override void GetErrorCore(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            // Checks run in order and stop at the first failure, so a duplicate-number message is
            // never overwritten by a device error.
            if (!ValidateNumber(info)) return;
            if (!ValidateDevice(info)) return;
        }

        protected override void GetPropertyErrorCore(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            // Only Number and Device have property-level checks; any other property name leaves
            // info untouched.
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

        #endregion Validation



        [LocalizedDisplayName("Unit.Number")]
        [SortOrder(-100)]
        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                SetPropertyValue("Number", ref number, value);
            }
        }

        [LocalizedDisplayName("Unit.Name")]
        [SortOrder(-99)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                SetPropertyValue("Name", ref name, value);
            }
        }

        #region IDO - Devices

        IDevice IUnit.Device
        {
            get
            {
                return Device;
            }
            set
            {
                // The cast requires the editor's Device class; any other IDevice implementation
                // throws InvalidCastException.
                Device = (Device)value;
            }
        }

        #endregion IDO - Devices

        /// <summary>
        /// RefreshProperties.All makes a property grid re-query every property after Blocked
        /// changes.
        /// </summary>
        [LocalizedDisplayName("Unit.Blocked")]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(99)]
        public bool Blocked
        {
            get
            {
                return blocked;
            }
            set
            {
                SetPropertyValue("Blocked", ref blocked, value);
            }
        }

        [LocalizedDisplayName("Unit.Comments")]
        [SortOrder(100)]
        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                SetPropertyValue("Comments", ref comments, value);
            }
        }

        /// <summary>
        /// Hidden from the property grid; AfterConstruction reads it to choose the default device
        /// type.
        /// </summary>
        [Browsable(false)]
        public UnitType UnitType { get; set; }

        #region EditorSquads

        [TypeConverter(typeof(CollectionConverter))]
        [LocalizedDisplayName("Unit.Squads")]
        [Editor(typeof(SquadsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-97)]
        public IElementList<ISquad> EditorSquads
        {
            get
            {
                // Built once on first access from IUnit.Squads, so later assignments to that array
                // don't rebuild it; each element must be the editor's Squad class.
                if (this.editorSquadsWrapper == null)
                {
                    var items = AsIUnit.Squads?.Cast<Squad>();
                    editorSquadsWrapper = new ElementList<Squad, ISquad>(items, this.Session);

                    // Keeps membership symmetric: adding a squad here adds this unit to the
                    // squad's EditorUnits, and removing it removes the unit there.
                    editorSquadsWrapper.ElementAdded += (sender, args) =>
                    {
                        args.Element.EditorUnits.Add(this);
                    };

                    editorSquadsWrapper.ElementRemoved += (sender, args) =>
                    {
                        args.Element.EditorUnits.Remove(this);
                    };
                }

                return this.editorSquadsWrapper;
            }
        }

        /// <summary>
        /// Raw squad array exposed through IUnit; EditorSquads reads it once to seed its wrapper.
        /// </summary>
        ISquad[] IUnit.Squads { get; set; }

        #endregion EditorSquads

        #region EditorGroups

        [TypeConverter(typeof(CollectionConverter))]
        [LocalizedDisplayName("Unit.Groups")]
        [Editor(typeof(GroupsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SortOrder(-96)]
        public IElementList<IGroup> EditorGroups
        {
            get
            {
                // Same one-time lazy build as EditorSquads, seeded from IUnit.Groups; each element
                // must be the editor's Group class.
                if (this.editorGroupsWrapper == null)
                {
                    var items = AsIUnit.Groups?.Cast<Group>();
                    this.editorGroupsWrapper = new ElementList<Group, IGroup>(items, this.Session);

                    // Mirrors group membership onto the group's EditorUnits on add and remove.
                    this.editorGroupsWrapper.ElementAdded += (sender, args) =>
                    {
                        args.Element.EditorUnits.Add(this);
                    };

                    this.editorGroupsWrapper.ElementRemoved += (sender, args) =>
                    {
                        args.Element.EditorUnits.Remove(this);
                    };
                }

                return this.editorGroupsWrapper;
            }
        }

        /// <summary>
        /// Raw group array exposed through IUnit; EditorGroups reads it once to seed its wrapper.
        /// </summary>
        IGroup[] IUnit.Groups { get; set; }

        #endregion EditorGroups
    }
}
