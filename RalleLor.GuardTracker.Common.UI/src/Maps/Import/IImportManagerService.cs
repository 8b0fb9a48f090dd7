using System.Collections.Generic;

namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    public interface IImportManagerService<TFormat, TResult>
    {
        void RegisterImporter(IImporter<TFormat, TResult> importer);

        /// <summary>
        /// Null when no importer of this format is registered.
        /// </summary>
        IImporter<TFormat, TResult> GetImporter(TFormat format);

        List<IImporter<TFormat, TResult>> GetImporters();
    }
}
