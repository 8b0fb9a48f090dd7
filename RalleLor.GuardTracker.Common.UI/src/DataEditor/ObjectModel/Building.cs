/*
 * Extends Unit with an Address that the building owns: AfterConstruction creates it in the same
 * session, and OnDeleted deletes it before the building's own deletion runs.
 */
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using IAddress = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IAddress;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Editable building unit: a Unit with its own address.
    /// </summary>
    public class Building : Unit, IBuilding
    {
        private Address address;

        public Building(ElementSession session) : base(session)
        {
        }

        [LocalizedDisplayName("Building.Address")]
        [SortOrder(3)]
        public Address Address
        {
            get => address;
            set => SetPropertyValue(nameof(Address), ref address, value);
        }

        IAddress IBuilding.Address
        {
            get => Address;
            // The cast accepts only this editor's Address; any other IAddress implementation
            // throws InvalidCastException.
            set => Address = (Address)value;
        }

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            // Runs after the base setup, giving each newly constructed building its own address in
            // the same session.
            Address = new Address(Session);
        }

        protected override void OnDeleted()
        {
            // The owned address is deleted first, so it does not outlive its building.
            Address.Delete();
            base.OnDeleted();
        }

        /// <summary>
        /// Dispatches as IBuilding so visitors pick their building overload.
        /// </summary>
        public override void Visit(IElementVisitor visitor)
        {
            // The cast makes the compiler pick the visitor's IBuilding overload rather than a Unit
            // one.
            visitor.Visit((IBuilding)this);
        }
    }
}
