/*
 * Immutable pair of a chosen file name and the importer that matched it, as ImportHelper returns
 * from its dialog; both values are fixed at construction.
 */
namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    public class ImportSource<TFormat, TResult>
    {
        #region Properties
        readonly string fileName;
        readonly IImporter<TFormat, TResult> importer;

        public ImportSource(string fileName, IImporter<TFormat, TResult> importer)
        {
            this.importer = importer;
            this.fileName = fileName;
        }

        public string FileName { get { return fileName; } }
        public IImporter<TFormat, TResult> Importer { get { return importer; } }
        #endregion
    }
}
