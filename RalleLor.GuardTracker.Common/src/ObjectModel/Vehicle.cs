/*
 * A vehicle unit that adds five text properties: model, license plate, VIN, body type and colour.
 * Each setter goes through the inherited SetPropertyValue and passes the property's name. Each
 * property carries a localized display-name key and a sort order for the data editor. Visit sends
 * visitors to their IVehicle overload.
 */
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
	public class Vehicle : Unit, RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IVehicle
    {
        /// <summary>
        /// Backing fields, written only through SetPropertyValue in the matching setters.
        /// </summary>
        private string model;
        private string licensePlate;
        private string vIN;
        private string bodyType;
        private string color;

        /// <summary>
        /// The session is passed to the Unit base unchanged.
        /// </summary>
        public Vehicle(RalleLor.GuardTracker.Common.DataEditor.ObjectModel.ElementSession session) : 
                base(session)
        {
        }
        
        public override void Visit(IElementVisitor visitor)
        {
            // The cast picks the visitor's IVehicle overload at compile time, not a more general
            // one.
            visitor.Visit((IVehicle)this);
        }
        
		/// <summary>
		/// Sort orders run from 3 to 7 across these properties, and each display-name key follows
		/// the "Vehicle.&lt;Property&gt;" pattern.
		/// </summary>
		[LocalizedDisplayName("Vehicle.Model")]
		[SortOrder(3)]
        public string Model
        {
            get
            {
                return this.model;
            }
            set
            {
                // The name string must match the property name, and every setter below follows the
                // same pattern, so keep the two in step when renaming.
                this.SetPropertyValue("Model", ref this.model, value);
            }
        }
        
		[LocalizedDisplayName("Vehicle.LicensePlate")]
		[SortOrder(4)]
        public string LicensePlate
        {
            get
            {
                return this.licensePlate;
            }
            set
            {
                this.SetPropertyValue("LicensePlate", ref this.licensePlate, value);
            }
        }
        
		[LocalizedDisplayName("Vehicle.VIN")]
		[SortOrder(5)]
        public string VIN
        {
            get
            {
                return this.vIN;
            }
            set
            {
                this.SetPropertyValue("VIN", ref this.vIN, value);
            }
        }
        
		[LocalizedDisplayName("Vehicle.BodyType")]
		[SortOrder(6)]
        public string BodyType
        {
            get
            {
                return this.bodyType;
            }
            set
            {
                this.SetPropertyValue("BodyType", ref this.bodyType, value);
            }
        }
        
		[LocalizedDisplayName("Vehicle.Color")]
		[SortOrder(7)]
        public string Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.SetPropertyValue("Color", ref this.color, value);
            }
        }
    }
}
