/*
 * Extends a unit with vehicle identity fields: model, license plate, VIN, body type and color.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IVehicle : IUnit
    {
        string Model { get; set; }
        string LicensePlate { get; set; }
        string VIN { get; set; }
        string BodyType { get; set; }
        string Color { get; set; }
    }
}
