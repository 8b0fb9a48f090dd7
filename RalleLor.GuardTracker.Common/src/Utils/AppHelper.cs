using System;
using System.IO;
using System.Linq;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// Program name and the folders of the database, user data and maps cache, all under the
    /// user's folders given by Environment.GetFolderPath.
    /// </summary>
    public static class AppHelper
    {
        public static string AppInfo => ProductInfo.AssemblyProduct + " " + ProductInfo.Version;

        /// <summary>
        /// True when the code runs inside the NUnit test runner.
        /// </summary>
        public static bool IsTestsMode =>
            AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetName().Name == "nunit.framework");

        public static string GetDatabaseFullPath(string name)
        {
            return Path.Combine(GetFolder(Environment.SpecialFolder.LocalApplicationData, "Database"), name);
        }

        public static string GetUserConfigFullPath(string file)
        {
            return Path.Combine(GetFolder(Environment.SpecialFolder.ApplicationData, string.Empty), file);
        }

        public static string GetUserDataFullPath(string relative)
        {
            return Path.Combine(GetFolder(Environment.SpecialFolder.ApplicationData, string.Empty), relative);
        }

        public static string GetMapsCacheFullPath(string cachePath)
        {
            return Path.Combine(GetFolder(Environment.SpecialFolder.LocalApplicationData, "MapsCache"), cachePath);
        }

        public static string GetBinPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        private static string GetFolder(Environment.SpecialFolder root, string subFolder)
        {
            var path = Path.Combine(Environment.GetFolderPath(root), ProductInfo.AssemblyProduct, subFolder);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
