/*
 * Finds an importer for a file, either through a dialog or by file name, and runs it.
 * InvokeImportDialog reads the importers from the manager service, builds one filter per importer
 * plus a combined filter and an all-files filter, shows an open-file dialog and pairs the chosen
 * file with the importer whose extensions match it. The dialog path raises the unsupported-format
 * error for a missing service, an empty importer list or an unmatched file, and returns null when
 * the user cancels. Import instead looks the importer up by format, lets it set up its options and
 * then loads the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    public class ImportHelper<TFormat, TResult> : ImportExportHelper
    {
        public ImportHelper()
        {
        }

        public TResult Import(string fileName, TFormat format, IImportManagerService<TFormat, TResult> importManagerService)
        {
            IImporter<TFormat, TResult> importer = importManagerService.GetImporter(format);
            if (importer == null)
                ThrowUnsupportedFormatException();
            // SetupLoading runs first because the options it returns are handed straight to the
            // importer's Import call.
            IImporterOptions options = importer.SetupLoading();
            return importer.Import(fileName, options);
        }

        public ImportSource<TFormat, TResult> InvokeImportDialog(IWin32Window parent, IImportManagerService<TFormat, TResult> importManagerService)
        {
            if (importManagerService == null)
                ThrowUnsupportedFormatException();

            List<IImporter<TFormat, TResult>> importers = importManagerService.GetImporters();
            if (importers.Count <= 0)
                ThrowUnsupportedFormatException();

            // Filters come out in importer order, followed by the combined and all-files entries;
            // three importers that all have extensions give five filters.
            FileDialogFilterCollection fileFilters = CreateImportFilters(GetLoadDocumentDialogFileFilters(importManagerService));
            OpenFileDialog dialog = CreateOpenFileDialog(fileFilters);

            if (!ShowOpenFileDialog(dialog, parent))
                return null;

            // Only the file name's extension decides the importer, so the filter the user picked
            // in the dialog plays no part.
            IImporter<TFormat, TResult> importer = ChooseImporter(GetFileName(dialog), importers);
            if (importer == null)
                ThrowUnsupportedFormatException();

            return new ImportSource<TFormat, TResult>(GetFileName(dialog), importer);
        }

        public IImporter<TFormat, TResult> GetImporterByFileName(string fileName, IImportManagerService<TFormat, TResult> importManagerService)
        {
            if (importManagerService == null)
                ThrowUnsupportedFormatException();

            List<IImporter<TFormat, TResult>> importers = importManagerService.GetImporters();
            if (importers.Count <= 0)
                ThrowUnsupportedFormatException();

            // Unlike InvokeImportDialog, an unmatched extension returns null here rather than
            // throwing.
            return ChooseImporter(fileName, importers);

        }

        protected internal virtual bool ShowOpenFileDialog(OpenFileDialog dialog, IWin32Window parent)
        {
            // Any result other than OK, such as Cancel, counts as no file chosen.
            return dialog.ShowDialog(parent) == DialogResult.OK;
        }

        /// <summary>
        /// Reads the importers from the service again and keeps each one's Filter in order; filters
        /// with no extensions are dropped later by CreateImportFilters.
        /// </summary>
        protected internal virtual FileDialogFilterCollection GetLoadDocumentDialogFileFilters(IImportManagerService<TFormat, TResult> importManagerService)
        {
            List<IImporter<TFormat, TResult>> importers = importManagerService.GetImporters();
            FileDialogFilterCollection fileFilters = new FileDialogFilterCollection();
            foreach (IImporter<TFormat, TResult> importer in importers)
                fileFilters.Add(importer.Filter);
            return fileFilters;
        }

        /// <summary>
        /// Takes only the last extension, drops its dot and lowercases it, then returns the first
        /// importer whose extension list holds it; "Site.Plan.DXF" gives "dxf". Because the lookup
        /// is case-sensitive, only lowercase entries with no leading dot can match, and a name with
        /// no extension gives null.
        /// </summary>
        protected IImporter<TFormat, TResult> ChooseImporter(string fileName, List<IImporter<TFormat, TResult>> importers)
        {
            string s = Path.GetExtension(fileName).TrimStart('.').ToLower();
            if (string.IsNullOrEmpty(s))
                return null;
            int count = importers.Count;
            for (int i = 0; i < count; i++)
            {
                FileExtensionCollection formats = importers[i].Filter.Extensions;
                int index = formats.IndexOf(s);
                if (index >= 0)
                    return importers[i];
            }
            return null;
        }


        protected internal virtual OpenFileDialog CreateOpenFileDialog(FileDialogFilterCollection filters)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = CreateFilterString(filters);
            // FilterIndex is one-based, so Count - 1 selects the second-to-last entry, the
            // combined all-supported filter; with five filters it is 4.
            dlg.FilterIndex = filters.Count - 1;
            dlg.SupportMultiDottedExtensions = true;
            // With AddExtension off, the dialog does not append a default extension to a typed
            // name.
            dlg.AddExtension = false;
            return dlg;
        }
        protected internal virtual FileDialogFilterCollection CreateImportFilters(FileDialogFilterCollection filters)
        {
            // Filters without extensions are skipped; the combined filter gathers every kept
            // extension, duplicates included, and sits after the per-importer entries and before
            // AllFiles.
            FileDialogFilter allImportFilter = new FileDialogFilter();
            allImportFilter.Description = GTLocalizer.GetString(GTStringId.FileFilterDescription_AllSupportedFiles);
            FileDialogFilterCollection fileFilters = new FileDialogFilterCollection();
            int count = filters.Count;
            for (int i = 0; i < count; i++)
            {
                FileDialogFilter filter = filters[i];
                if (filter.Extensions.Count > 0)
                {
                    fileFilters.Add(filter);
                    allImportFilter.Extensions.AddRange(filter.Extensions);
                }
            }
            fileFilters.Add(allImportFilter);
            fileFilters.Add(FileDialogFilter.AllFiles);
            return fileFilters;
        }
        private string GetFileName(OpenFileDialog dialog)
        {
            return dialog.FileName;
        }
    }
}
