namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    /// <summary>
    /// The unit type column: building or vehicle, each also with an invalid licence or blocked.
    /// </summary>
    internal enum VisualUnitType
    {
        Building,
        BuildingInvalidLicense,
        BuildingBlocked,
        Vehicle,
        VehicleInvalidLicense,
        VehicleBlocked
    }
}
