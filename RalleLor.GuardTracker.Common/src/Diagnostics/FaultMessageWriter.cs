using System;
using System.IO;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Diagnostics
{
    /// <summary>
    /// Writes fault reports to files, by default in the Faults folder of the user data.
    /// </summary>
    public static class FaultMessageWriter
    {
        public static string WriteToFile(string message)
        {
            var folder = AppHelper.GetUserDataFullPath("Faults");
            Directory.CreateDirectory(folder);
            var fileName = Path.Combine(folder, "fault_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt");
            return WriteToFile(message, fileName);
        }

        public static string WriteToFile(string message, string fileName)
        {
            File.WriteAllText(fileName, message);
            return fileName;
        }
    }
}
