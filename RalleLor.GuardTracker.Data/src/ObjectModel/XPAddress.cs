using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Postal address and coordinates, owned (aggregated) by a building, squad or person; every
    /// field is optional.
    /// </summary>
    internal class XPAddress : XPElement, IAddress
    {
        /// <summary>
        /// XPO needs this constructor to load the object, and every address lives in one session.
        /// </summary>
        public XPAddress(Session session) : base(session) { }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            // The cast picks the visitor's IAddress overload rather than the one for XPAddress.
            visitor.Visit((IAddress)this);
        }

        /// <summary>
        /// Copies the values of another address; the owner keeps its own address object.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            // Any other element type is ignored and leaves this address unchanged.
            var address = obj as XPAddress;
            if (address == null)
                return;

            // Only values are copied. This object keeps its own identity and owner, so the two
            // addresses stay independent afterwards.
            Country = address.Country;
            City = address.City;
            Street = address.Street;
            BuildingNo = address.BuildingNo;
            FlatNo = address.FlatNo;
            Latitude = address.Latitude;
            Longitude = address.Longitude;
        }

        public override string ToString()
        {
            return this.GetCaption();
        }

        [LocalizedDisplayName("Address.Country")]
        [Size(255)]
        [SortOrder(0)]
        public string Country
        {
            get { return country; }
            // SetPropertyValue stores the value and reports the change to XPO so it is saved on
            // commit.
            set { SetPropertyValue(nameof(Country), ref country, value); }
        }

        [LocalizedDisplayName("Address.City")]
        [Size(255)]
        [SortOrder(1)]
        public string City
        {
            get { return city; }
            set { SetPropertyValue(nameof(City), ref city, value); }
        }

        [LocalizedDisplayName("Address.Street")]
        [Size(255)]
        [SortOrder(2)]
        public string Street
        {
            get { return street; }
            set { SetPropertyValue(nameof(Street), ref street, value); }
        }

        [LocalizedDisplayName("Address.BuildingNo")]
        [Size(255)]
        [SortOrder(3)]
        public string BuildingNo
        {
            get { return buildingNo; }
            set { SetPropertyValue(nameof(BuildingNo), ref buildingNo, value); }
        }

        [LocalizedDisplayName("Address.FlatNo")]
        [Size(255)]
        [SortOrder(4)]
        public string FlatNo
        {
            get { return flatNo; }
            set { SetPropertyValue(nameof(FlatNo), ref flatNo, value); }
        }

        /// <summary>
        /// Null latitude or longitude means the address has no position.
        /// </summary>
        [LocalizedDisplayName("Address.Latitude")]
        [SortOrder(5)]
        public double? Latitude
        {
            get { return latitude; }
            set { SetPropertyValue(nameof(Latitude), ref latitude, value); }
        }

        [LocalizedDisplayName("Address.Longitude")]
        [SortOrder(6)]
        public double? Longitude
        {
            get { return longitude; }
            set { SetPropertyValue(nameof(Longitude), ref longitude, value); }
        }

        /// <summary>
        /// IElement's Reload and Delete are explicit members that forward to XPO's own methods.
        /// </summary>
        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private string country;
        private string city;
        private string street;
        private string buildingNo;
        private string flatNo;
        private double? latitude;
        private double? longitude;
    }
}
