/*
 * Holds the optional postal fields and coordinates of an element, routing each assignment through
 * the base SetPropertyValue under the property's name. ExpandableObjectConverter lets a property
 * grid show it as an expandable row under its owner, with the fields in the order of their
 * SortOrder values and labels from the LocalizedDisplayName keys. Neither the whole object nor any
 * one field ever reports an error, so every combination of values is accepted.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using IAddress = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IAddress;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Postal address and coordinates of a building, squad or person; every field is optional.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Address : ValidatedElement, IAddress
    {
        /// <summary>
        /// Strings stay null until set; null is a valid value for each of them.
        /// </summary>
        private string country;
        private string city;
        private string street;
        private string buildingNo;
        private string flatNo;
        /// <summary>
        /// Nullable so that a missing coordinate is told apart from a real 0.0.
        /// </summary>
        private double? latitude;
        private double? longitude;

        public Address(ElementSession session) : base(session) { }

        [LocalizedDisplayName("Address.Country")]
        [SortOrder(0)]
        public string Country
        {
            get => country;
            set => SetPropertyValue(nameof(Country), ref country, value);
        }

        [LocalizedDisplayName("Address.City")]
        [SortOrder(1)]
        public string City
        {
            get => city;
            set => SetPropertyValue(nameof(City), ref city, value);
        }

        [LocalizedDisplayName("Address.Street")]
        [SortOrder(2)]
        public string Street
        {
            get => street;
            set => SetPropertyValue(nameof(Street), ref street, value);
        }

        [LocalizedDisplayName("Address.BuildingNo")]
        [SortOrder(3)]
        public string BuildingNo
        {
            get => buildingNo;
            set => SetPropertyValue(nameof(BuildingNo), ref buildingNo, value);
        }

        [LocalizedDisplayName("Address.FlatNo")]
        [SortOrder(4)]
        public string FlatNo
        {
            get => flatNo;
            set => SetPropertyValue(nameof(FlatNo), ref flatNo, value);
        }

        [LocalizedDisplayName("Address.Latitude")]
        [SortOrder(5)]
        public double? Latitude
        {
            get => latitude;
            set => SetPropertyValue(nameof(Latitude), ref latitude, value);
        }

        [LocalizedDisplayName("Address.Longitude")]
        [SortOrder(6)]
        public double? Longitude
        {
            get => longitude;
            set => SetPropertyValue(nameof(Longitude), ref longitude, value);
        }

        /// <summary>
        /// The overload of visitor.Visit is chosen at compile time from the static type Address.
        /// </summary>
        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            // The text shown for the address, for example in its collapsed grid row, comes from
            // the GetCaption extension on IAddress.
            return ((IAddress)this).GetCaption();
        }

        /// <summary>
        /// Both error checks leave the ErrorInfo untouched, so no field is ever flagged.
        /// </summary>
        protected override void GetErrorCore(ErrorInfo info)
        {
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
        }
    }
}
