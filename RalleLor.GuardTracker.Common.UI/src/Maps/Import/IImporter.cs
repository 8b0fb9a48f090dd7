/*
 * Imports one format: SetupLoading gathers the options, then Import reads the named file with
 * them.
 */
namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    public interface IImporter<TFormat, TResult>
    {
        FileDialogFilter Filter { get; }

        TFormat Format { get; }

        IImporterOptions SetupLoading();

        TResult Import(string fileName, IImporterOptions options);
    }
}
