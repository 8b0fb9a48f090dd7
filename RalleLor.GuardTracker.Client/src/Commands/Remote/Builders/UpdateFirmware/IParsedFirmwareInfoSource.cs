using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    /// <summary>
    /// The firmware file chosen in the builder: its name and what was parsed from it (null until a
    /// file is parsed).
    /// </summary>
    internal interface IParsedFirmwareInfoSource
    {
        string FileName { get; }

        ParsedFirmwareFileInfo ParsedFileInfo { get; }
    }
}
