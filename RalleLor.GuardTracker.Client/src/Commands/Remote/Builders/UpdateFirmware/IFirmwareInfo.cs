namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    /// <summary>
    /// A row of the firmware comparison: the firmware details and where they come from (the device
    /// or a file).
    /// </summary>
    internal interface IFirmwareInfo : RalleLor.GuardTracker.Common.ObjectModel.IFirmwareInfo
    {
        string FirmwareSource { get; }
    }
}
