using System;
using System.Text;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Diagnostics
{
    /// <summary>
    /// Builds the text of a fault report: program, time, system and the exception chain.
    /// </summary>
    public static class FaultMessageProvider
    {
        public static string PrepareMessage(Exception ex)
        {
            var builder = new StringBuilder();
            builder.AppendLine(AppHelper.AppInfo);
            builder.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            builder.AppendLine(Environment.OSVersion + ", CLR " + Environment.Version);
            builder.AppendLine();
            builder.AppendLine(ex.ToString());
            return builder.ToString();
        }
    }
}
