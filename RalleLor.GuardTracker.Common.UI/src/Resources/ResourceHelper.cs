/*
 * Loads bitmaps, icons and raw streams embedded in the executing assembly, naming each resource as
 * this class's namespace, the folder path and the file name joined by dots.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.Resources
{
    public static class ResourceHelper
    {
        public static Bitmap GetBitmap(string path, string imageName)
        {
            Stream stream = GetStream(path, imageName);
            Bitmap result = (Bitmap)Image.FromStream(stream);
            // Sets every bitmap to 96 DPI, whatever resolution the file stored.
            result.SetResolution(96, 96);
            return result;
        }
        public static Icon GetIcon(string path, string iconName)
        {
            Stream stream = GetStream(path, iconName);
            return new Icon(stream);
        }
        public static Stream GetStream(string path, string name)
        {
            string resName = GetName(path, name);
            // GetExecutingAssembly is the assembly holding this class, so resources have to be
            // embedded there, not in the calling program.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resName);
        }

        static string GetName(string path, string resName)
        {
            // Joins the parts with dots, for example
            // "RalleLor.GuardTracker.Common.UI.Resources.Icons.data_editor.ico".
            return StringUtils.ConcatStrings(".", new string[] { typeof(ResourceHelper).Namespace, path, resName });
        }
    }
}
