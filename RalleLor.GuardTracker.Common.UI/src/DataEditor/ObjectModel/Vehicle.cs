/*
 * Vehicle unit with descriptive fields for model, license plate, VIN, body type and color. Each
 * field is stored through SetPropertyValue and shown in the property grid under a localized name.
 * Their sort orders, 3 to 7, place them after the unit's number, name, device, squads and groups
 * (-100 to -96) and before Blocked and Comments (99 and 100). Visitors are dispatched to their
 * IVehicle overload.
 */
using System.Drawing.Design;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    public class Vehicle : Unit, IVehicle
    {
        private string model;
        private string licensePlate;
        private string vin;
        private string bodyType;
        private string color;

        public Vehicle(ElementSession session) : base(session)
        {
        }

        [LocalizedDisplayName("Vehicle.Model")]
        [SortOrder(3)]
        public string Model
        {
            get { return model; }
            set { SetPropertyValue("Model", ref model, value); }
        }

        [LocalizedDisplayName("Vehicle.LicensePlate")]
        [SortOrder(4)]
        public string LicensePlate
        {
            get { return licensePlate; }
            set { SetPropertyValue("LicensePlate", ref licensePlate, value); }
        }

        [LocalizedDisplayName("Vehicle.VIN")]
        [SortOrder(5)]
        public string VIN
        {
            get { return vin; }
            set { SetPropertyValue("VIN", ref vin, value); }
        }

        [LocalizedDisplayName("Vehicle.BodyType")]
        [SortOrder(6)]
        public string BodyType
        {
            get { return bodyType; }
            set { SetPropertyValue("BodyType", ref bodyType, value); }
        }

        [LocalizedDisplayName("Vehicle.Color")]
        [SortOrder(7)]
        public string Color
        {
            get { return color; }
            set { SetPropertyValue("Color", ref color, value); }
        }

        #region Overrides of Element

        public override void Visit(IElementVisitor visitor)
        {
            // The cast selects the visitor's IVehicle overload, so a vehicle is visited as a
            // vehicle rather than as a generic unit.
            visitor.Visit((IVehicle)this);
        }

        #endregion
    }
}
