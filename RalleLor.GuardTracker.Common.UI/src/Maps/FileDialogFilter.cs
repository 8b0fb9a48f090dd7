using System.Linq;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    /// <summary>
    /// One entry of a file dialog's filter: a description and its extensions (lower case, no dot).
    /// </summary>
    public class FileDialogFilter
    {
        private readonly FileExtensionCollection extensions = new FileExtensionCollection();

        public FileDialogFilter()
        {
        }

        public FileDialogFilter(string description, string extension)
            : this(description, new[] { extension })
        {
        }

        public FileDialogFilter(string description, string[] extensions)
        {
            Description = description;
            this.extensions.AddRange(extensions);
        }

        public static FileDialogFilter AllFiles =>
            new FileDialogFilter(GTLocalizer.GetString(GTStringId.FileFilterDescription_AllFiles), "*");

        public string Description { get; set; }

        public FileExtensionCollection Extensions => extensions;

        /// <summary>
        /// "Description (*.a;*.b)|*.a;*.b", as OpenFileDialog.Filter takes it.
        /// </summary>
        public override string ToString()
        {
            var patterns = string.Join(";", extensions.Select(extension => "*." + extension));
            return Description + " (" + patterns + ")|" + patterns;
        }
    }
}
