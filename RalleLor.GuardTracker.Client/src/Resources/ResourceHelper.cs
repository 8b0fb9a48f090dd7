/*
 * Turns a folder path and a file name into a manifest resource of the executing assembly, then
 * opens it as a Stream, Bitmap or Icon. Every image class in this namespace loads its resources
 * through here.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace RalleLor.GuardTracker.Client.Resources
{
    /// <summary>
    /// Vrací resource obrázků z pod-namespace Resources.Images.*
    /// </summary>
    public static class ResourceHelper
    {
        public static Bitmap GetBitmap(string path, string imageName)
        {
            Stream stream = GetStream(path, imageName);
            // The stream is not disposed because GDI+ needs the stream behind an image kept open
            // for as long as the image is used.
            Bitmap bmp = (Bitmap)Bitmap.FromStream(stream);
            // Fixes the DPI so that files saved with other resolution metadata draw at their pixel
            // size.
            bmp.SetResolution(96, 96);
            return bmp;
        }

        public static Icon GetIcon(string path, string iconName)
        {
            Stream stream = GetStream(path, iconName);
            return new Icon(stream);
        }

        public static Stream GetStream(string path, string name)
        {            
            string resName = GetName(path, name);
            // Resources are looked up in the assembly that contains this class, so images must be
            // embedded in the client project.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resName);
        }

        private static string GetName(string path, string resName)
        {
            return RalleLor.GuardTracker.Common.Utils.StringUtils.ConcatStrings(
                ".", typeof(ResourceHelper).Namespace, path, resName
            );
        }
    }
}
