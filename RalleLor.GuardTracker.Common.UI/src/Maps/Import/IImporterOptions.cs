namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    /// <summary>
    /// Options an importer asks for before it loads a file.
    /// </summary>
    public interface IImporterOptions
    {
    }
}
