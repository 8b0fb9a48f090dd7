using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.Xpo;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Vehicle element.
    /// </summary>
    internal class XPVehicle : XPUnit, IVehicle
    {
        /// <summary>Model</summary>
        private string model;
        /// <summary>License plate</summary>
        private string licensePlate;
        /// <summary>VIN</summary>
        private string vin;
        /// <summary>Body type</summary>
        private string bodyType;
        /// <summary>Color</summary>
        private string color;

        /// <summary>
        /// Vehicle element.
        /// </summary>
        /// <param name="session">Session</param>
        public XPVehicle(Session session) : base(session) { }

        /// <summary>
        /// Unit type.
        /// </summary>
        public override UnitType UnitType
        {
            get
            {
                // Each subclass of XPUnit reports a fixed kind, so a vehicle always reports
                // UnitType.Vehicle no matter which values its properties hold.
                return UnitType.Vehicle;
            }
        }

        /// <summary>
        /// Model.
        /// </summary>
        [LocalizedDisplayName("Vehicle.Model")]
        [Size(255)]
        [SortOrder(3)]
        public string Model
        {
            get { return model; }
            // SetPropertyValue compares the new value with the old one, stores it and raises the
            // XPO change notification, so the session only marks the object as modified on a real
            // change.
            set { SetPropertyValue("Model", ref model, value); }
        }

        /// <summary>
        /// License plate.
        /// </summary>
        [LocalizedDisplayName("Vehicle.LicensePlate")]
        [Size(255)]
        [SortOrder(4)]
        public string LicensePlate
        {
            get { return licensePlate; }
            set { SetPropertyValue("LicensePlate", ref licensePlate, value); }
        }

        /// <summary>
        /// VIN.
        /// </summary>
        [LocalizedDisplayName("Vehicle.VIN")]
        [Size(255)]
        [SortOrder(5)]
        public string VIN
        {
            get { return vin; }
            set { SetPropertyValue("VIN", ref vin, value); }
        }

        /// <summary>
        /// Body type.
        /// </summary>
        [LocalizedDisplayName("Vehicle.BodyType")]
        [Size(255)]
        [SortOrder(6)]
        public string BodyType
        {
            get { return bodyType; }
            set { SetPropertyValue("BodyType", ref bodyType, value); }
        }

        /// <summary>
        /// Color.
        /// </summary>
        [LocalizedDisplayName("Vehicle.Color")]
        [Size(255)]
        [SortOrder(7)]
        public string Color
        {
            get { return color; }
            set { SetPropertyValue("Color", ref color, value); }
        }

        /// <summary>
        /// Called after the object has been created.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// Assigns values of members of the given element to members of this element.
        /// </summary>
        /// <param name="obj">Object</param>
        public override void Assign(XPElement obj)
        {
            // The base members are copied first. The vehicle fields follow only when the source is
            // also an XPVehicle; any other unit type gets the shared members and nothing more.
            base.Assign(obj);

            XPVehicle vehicle = obj as XPVehicle;
            if (vehicle == null)
                return;

            Model = vehicle.Model;
            LicensePlate = vehicle.LicensePlate;
            VIN = vehicle.VIN;
            BodyType = vehicle.BodyType;
            Color = vehicle.Color;
        }

        /// <summary>
        /// Visit.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Visit.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        public override void Visit(IElementVisitor visitor)
        {
            // The cast to IVehicle makes overload resolution pick the vehicle overload on
            // IElementVisitor, not an overload for a more general type.
            visitor.Visit((IVehicle)this);
        }

        /// <summary>
        /// These explicit IElement members send the interface calls on to the XPO base
        /// implementations of Reload and Delete.
        /// </summary>
        void IElement.Reload()
        {
            base.Reload();
        }

        void IElement.Delete()
        {
            base.Delete();
        }
    }
}
