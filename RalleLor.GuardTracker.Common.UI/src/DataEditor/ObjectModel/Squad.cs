/*
 * Editor-side squad with contact fields, an owned Address, a chief Person and a units list edited
 * through a list-to-list editor. The Chief setter keeps Person.Owner pointing at this squad and
 * clears it on a replaced chief that still pointed here. Validation checks the name and then runs
 * the chief's own error check, so a chief's surname or mobile error shows up on the squad.
 * EditorUnits lazily wraps the interface-level Units array in an ElementList whose add and remove
 * events keep each unit's EditorSquads in step with this squad. Address and chief are created on
 * construction and deleted with the squad.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;

using IAddress = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IAddress;
using IElement = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IElement;
using IPerson = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IPerson;


namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    internal class Squad : ValidatedElement, ISquad
    {
        private string name;
        private string phone;
        private string callSign;
        private Address address;
        private Person chief;
        private string comments;
        /// <summary>
        /// Built on the first read of EditorUnits and reused on later reads.
        /// </summary>
        private ElementList<Unit, IUnit> editorUnitsWrapper;

        public Squad(ElementSession session) : base(session){}

        /// <summary>
        /// Lets the class read its explicitly implemented members, such as Units, without a cast at
        /// each use.
        /// </summary>
        private ISquad AsISquad => this;

        #region Options

        [LocalizedDisplayName("Building.Address")]
        [SortOrder(0)]
        public Address Address
        {
            get => address;
            set => SetPropertyValue(nameof(Address), ref address, value);
        }

        [LocalizedDisplayName("Squad.Chief")]
        [SortOrder(4)]
        public Person Chief
        {
            get => chief;
            // Written by hand instead of with SetPropertyValue so that the Owner back-reference is
            // maintained alongside the field.
            set
            {
                if (value == chief) return;

                // The old chief's Owner is cleared only if it still points here, so a person
                // already claimed by another element keeps that link.
                if (chief != null && chief.Owner == this) chief.Owner = null;
                chief = value;
                if (chief != null) chief.Owner = this;

                // While the object is loading, the field and Owner are updated but no change is
                // raised, so loading from storage does not count as an edit.
                if (IsLoading) return;

                OnChanged(nameof(Chief));
            }
        }

        #endregion

        protected override void OnDeleted()
        {
            // Both Address and Chief are dereferenced without checks, so both must be non-null
            // when the squad is deleted.
            Address.Delete();
            Chief.Delete();
            base.OnDeleted();
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            return ((ISquad)this).GetCaption();
        }

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            Address = new Address(Session);
            // The assignment goes through the Chief setter, so the new person's Owner becomes this
            // squad.
            Chief = new Person(Session);
        }

        #region Error Handling

        private bool ValidateName(ErrorInfo info)
        {
            if (string.IsNullOrEmpty(Name))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSquadName);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the chief's whole-object validation into the same info, so the chief's message
        /// becomes the squad's message. For example, a chief with SurnameMandatory set and an empty
        /// surname leaves the last-name message with Critical, and this returns false.
        /// </summary>
        private bool ValidateChief(ErrorInfo info)
        {
            ((IDXDataErrorInfo)Chief).GetError(info);
            // The check is for Critical only, so a lower error type that the chief writes into
            // info does not fail the squad.
            return info.ErrorType != ErrorType.Critical;
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            if (!ValidateName(info))
                return;

            if (!ValidateChief(info))
                return; 
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            // Selecting the Chief row reports the chief's first failing rule, checked in the same
            // order as the squad-level check.
            switch (propertyName)
            {
                case nameof(Name): 
                    ValidateName(info);
                    break;
                case nameof(Chief):
                    ValidateChief(info);
                    break;
            }
        }

        #endregion

        #region Properties

        [LocalizedDisplayName("Squad.Name")]
        [SortOrder(0)]
        public string Name
        {
            get => name;
            set => SetPropertyValue(nameof(Name), ref name, value);
        }

        [LocalizedDisplayName("Squad.Phone")]
        [SortOrder(1)]
        public string Phone
        {
            get => phone;
            set => SetPropertyValue(nameof(Phone), ref phone, value);
        }

        [LocalizedDisplayName("Squad.CallSign")]
        [SortOrder(2)]
        public string CallSign
        {
            get => callSign;
            set => SetPropertyValue(nameof(CallSign), ref callSign, value);
        }

        [LocalizedDisplayName("Squad.Comments")]
        [SortOrder(6)]
        public string Comments
        {
            get => comments;
            set => SetPropertyValue(nameof(Comments), ref comments, value);
        }

        #endregion

        #region Implementation Of ISquad

        IAddress ISquad.Address
        {
            get => Address;
            set => Address = (Address)value;
        }

        IPerson ISquad.Chief
        {
            get => Chief;
            set => Chief = (Person)value;
        }

        #endregion

        #region ISquad.EditorUnits

        /// <summary>
        /// The editable view of the squad's units, shown in the grid with UnitsEditor and converted
        /// as a collection.
        /// </summary>
        [LocalizedDisplayName("Squad.Units")]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(UnitsEditor), typeof(UITypeEditor))]
        [SortOrder(5)]
        public IElementList<IUnit> EditorUnits
        {
            get
            {
                if (editorUnitsWrapper == null)
                {
                    // When Units is null, the null is passed on to ElementList; otherwise every
                    // element must be a Unit for the Cast to succeed when it is enumerated.
                    var wrappedUnits = AsISquad.Units?.Cast<Unit>();
                    editorUnitsWrapper = new ElementList<Unit, IUnit>(wrappedUnits, Session);
                    // These handlers make adding or removing a unit here also add or remove this
                    // squad in that unit's EditorSquads, so both sides of the link stay in step.
                    editorUnitsWrapper.ElementAdded += (sender, args) => args.Element.EditorSquads.Add(this);
                    editorUnitsWrapper.ElementRemoved += (sender, args) => args.Element.EditorSquads.Remove(this);
                }
                return editorUnitsWrapper;
            }
        }

        #endregion

        #region Implementation Of ISquad

        /// <summary>
        /// Plain storage behind the interface; it is read only once, when the EditorUnits wrapper
        /// is first built.
        /// </summary>
        IUnit[] ISquad.Units { get; set; }

        /// <summary>
        /// Plain storage behind the interface; nothing in this class reads or writes it.
        /// </summary>
        ObjectId[] ISquad.UnitIds { get; set; }

        #endregion
    }
}
