using System.Collections.Generic;

namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    /// <summary>
    /// Keeps importers in the order they were registered (the file dialog's order, and the first
    /// match wins); registering a format again replaces its importer in place.
    /// </summary>
    public abstract class ImportManagerService<TFormat, TResult> : IImportManagerService<TFormat, TResult>
    {
        private readonly List<IImporter<TFormat, TResult>> importers = new List<IImporter<TFormat, TResult>>();

        protected ImportManagerService()
        {
            RegisterNativeFormats();
        }

        protected internal abstract void RegisterNativeFormats();

        public void RegisterImporter(IImporter<TFormat, TResult> importer)
        {
            int index = importers.FindIndex(item => Equals(item.Format, importer.Format));
            if (index >= 0)
                importers[index] = importer;
            else
                importers.Add(importer);
        }

        public IImporter<TFormat, TResult> GetImporter(TFormat format)
        {
            return importers.Find(item => Equals(item.Format, format));
        }

        public List<IImporter<TFormat, TResult>> GetImporters()
        {
            return new List<IImporter<TFormat, TResult>>(importers);
        }
    }
}
