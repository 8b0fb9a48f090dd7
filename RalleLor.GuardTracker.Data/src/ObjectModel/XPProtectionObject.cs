/*
 * Defines two persisted XPO objects: a building unit with an owned address, and a squad that owns
 * an address and a chief person and keeps a collection of units. New objects create their owned
 * address and person in AfterConstruction, so Assign and editors can count on them existing.
 * Assign copies values into these existing children rather than sharing references. Squad
 * validation checks the name first, then the chief's own errors. The interface members map the
 * abstract types onto the concrete XPO types, and some of them throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpo.DB;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// A unit whose UnitType is always Building; it adds only an aggregated address to what XPUnit
    /// holds.
    /// </summary>
    internal class XPBuilding : XPUnit, IBuilding
    {
        public XPBuilding(Session session)
            : base(session)
        {
        }

        [LocalizedDisplayName("Building.Address"), Aggregated, SortOrder(0)]
        public XPAddress Address
        {
            get
            {
                return address;
            }
            set
            {
                SetPropertyValue("Address", ref address, value);
            }
        }

        public override UnitType UnitType
        {
            get { return UnitType.Building; }
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // XPO calls AfterConstruction only for newly created objects, so a building loaded
            // from the database keeps its stored address instead of getting a new blank one.
            Address = new XPAddress(Session);
        }

        public override void Assign(XPElement obj)
        {
            // The base copy runs first; if obj is not a building, only those inherited values are
            // copied.
            base.Assign(obj);

            var other = obj as XPBuilding;
            if (other == null)
                return;
            // Values go into this building's own address, so the two buildings never share one
            // aggregated address object.
            Address.Assign(other.Address);
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            // The cast picks the IBuilding overload of the visitor, not the XPO-specific one.
            visitor.Visit((IBuilding)this);
        }

        #region IBuilding Members

        IAddress IBuilding.Address
        {
            get
            {
                return Address;
            }
            set
            {
                // Through IBuilding the address can only be read; replacing it works only via the
                // concrete Address property.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IElement Members

        void IElement.Reload()
        {
            // Explicit interface members forward to XPO's Reload and Delete from the base class.
            base.Reload();
        }

        void IElement.Delete()
        {
            base.Delete();
        }

        #endregion

        XPAddress address;
    }

    internal class XPSquad : XPValidatedElement, ISquad
    {
        public XPSquad(Session session)
            : base(session)
        {
        }

        [LocalizedDisplayName("Squad.Address"), Aggregated, SortOrder(3)]
        public XPAddress Address
        {
            get
            {
                return address;
            }
            set
            {
                SetPropertyValue("Address", ref address, value);
            }
        }

        [LocalizedDisplayName("Squad.Chief"), Aggregated, SortOrder(4)]
        public XPPerson Chief
        {
            get
            {
                return chief;
            }
            set
            {
                // Setting the same chief again does nothing, so the current chief's Owner is not
                // cleared and set again.
                if (value == chief)
                    return;
                // The old chief is released only if it still points to this squad, so a person
                // already given to another owner keeps that owner.
                if (chief != null && chief.Owner == this)
                    chief.Owner = null;
                chief = value;
                if (chief != null)
                    chief.Owner = this;
                // While XPO loads the object, the field is set without raising a change
                // notification.
                if (IsLoading)
                    return;
                OnChanged("Chief");
            }
        }

        /// <summary>
        /// XPO fills this collection from the association; it is hidden from the property grid, and
        /// editors use EditorUnits instead.
        /// </summary>
        [Association, Browsable(false)]
        public XPCollection<XPUnit> InnerUnits
        {
            get
            {
                return GetCollection<XPUnit>("InnerUnits");
            }
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            Address = new XPAddress(Session);
            // Going through the Chief setter makes the new person's Owner this squad.
            Chief = new XPPerson(Session);
        }

        public override string ToString()
        {
            return this.GetCaption();
        }

        public override void Assign(XPElement obj)
        {
            // No base Assign is called; every squad value is copied here, and a non-squad source
            // leaves the object unchanged.
            var other = obj as XPSquad;
            if (other == null)
                return;
            Name = other.Name;
            Phone = other.Phone;
            CallSign = other.CallSign;
            Address.Assign(other.Address);
            Chief.Assign(other.Chief);
            // Units are appended: a squad that already had units A and B, assigned from one
            // holding C, ends up with A, B and C.
            InnerUnits.AddRange(other.InnerUnits);
            Comments = other.Comments;
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit((ISquad)this);
        }

        bool ValidateName(ErrorInfo info)
        {
            if (string.IsNullOrEmpty(Name))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSquadName);
                // A missing name is a critical error, which makes GetErrorCore stop before
                // checking the chief.
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        bool ValidateChief(ErrorInfo info)
        {
            ((IDXDataErrorInfo)Chief).GetError(info);
            return (info.ErrorType != ErrorType.Critical);
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            // Name errors take precedence; the chief is checked only when the name is valid.
            if (!ValidateName(info))
                return;
            if (!ValidateChief(info))
                return;
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            // Only Name and Chief have property checks; for any other name, info is left as it
            // came in.
            switch (propertyName)
            {
                case "Name":
                    ValidateName(info);
                    break;
                case "Chief":
                    ValidateChief(info);
                    break;
            }
        }

        [LocalizedDisplayName("Squad.Name"), SortOrder(0), Size(255)]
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

        [LocalizedDisplayName("Squad.Phone"), SortOrder(1), Size(255)]
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                SetPropertyValue("Phone", ref phone, value);
            }
        }

        [LocalizedDisplayName("Squad.CallSign"), SortOrder(2), Size(255)]
        public string CallSign
        {
            get
            {
                return callSign;
            }
            set
            {
                SetPropertyValue("CallSign", ref callSign, value);
            }
        }

        #region ISquad Members

        IAddress ISquad.Address
        {
            get
            {
                return Address;
            }
            set
            {
                // A value that is not an XPAddress fails the cast with an InvalidCastException.
                Address = (XPAddress)value;
            }
        }

        IPerson ISquad.Chief
        {
            get
            {
                return Chief;
            }
            set
            {
                // Goes through the Chief setter, so ownership moves to this squad as well.
                Chief = (XPPerson)value;
            }
        }

        [LocalizedDisplayName("Squad.Comments"), SortOrder(6), Size(SizeAttribute.Unlimited)]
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

        [TypeConverter(typeof(CollectionConverter)), LocalizedDisplayName("Squad.Units"), Editor(typeof(UnitsEditor), typeof(UITypeEditor)), SortOrder(5)]
        public IElementList<IUnit> EditorUnits
        {
            get
            {
                // The wrapper is built once on first access and reused, so all editors see the
                // same list over InnerUnits.
                if (editorUnitsWrapper == null)
                    editorUnitsWrapper = new XPElementList<XPUnit, IUnit>(InnerUnits);
                return editorUnitsWrapper;
            }
        }

        [Browsable(false)]
        public IUnit[] Units
        {
            // ToArray returns a new array, so changes to it do not reach the squad's units.
            get { return EditorUnits.ToArray(); }
            set { throw new NotSupportedException(); }
        }

        ObjectId[] ISquad.UnitIds
        {
            get
            {
                // Unit ids are neither available nor settable through ISquad.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IElement Members

        void IElement.Reload()
        {
            base.Reload();
        }

        void IElement.Delete()
        {
            base.Delete();
        }

        #endregion

        #region Private implementation

        string name;
        string phone;
        string callSign;
        XPAddress address;
        XPPerson chief;
        string comments;
        /// <summary>
        /// Created lazily by EditorUnits; null until first read.
        /// </summary>
        XPElementList<XPUnit, IUnit> editorUnitsWrapper;

        #endregion
    }
}
