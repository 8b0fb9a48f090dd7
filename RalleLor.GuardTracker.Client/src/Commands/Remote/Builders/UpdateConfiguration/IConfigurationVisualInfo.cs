namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration
{
    /// <summary>
    /// One column of the configuration comparison: where the configuration comes from (the device or
    /// a file) and its version.
    /// </summary>
    internal interface IConfigurationVisualInfo
    {
        string InfoSource { get; }

        string ConfigurationVersion { get; }
    }
}
