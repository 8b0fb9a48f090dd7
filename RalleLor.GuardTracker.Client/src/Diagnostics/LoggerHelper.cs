using NLog;
using NLog.Config;
using NLog.Targets;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Diagnostics
{
    /// <summary>
    /// Sets up NLog in code (no NLog.config ships): every logger writes from Info up into a log file in
    /// the user's folder, one file a day.
    /// </summary>
    internal static class LoggerHelper
    {
        public static void InitializeLogger()
        {
            var fileTarget = new FileTarget("file")
            {
                FileName = AppHelper.GetUserDataFullPath("Logs/GuardTracker_${shortdate}.log"),
                Layout = "${longdate} ${level:uppercase=true} [${threadid}] ${logger} ${message}${onexception:${newline}${exception:format=tostring}}",
                KeepFileOpen = false
            };

            var config = new LoggingConfiguration();
            config.AddTarget(fileTarget);
            config.AddRule(LogLevel.Info, LogLevel.Fatal, fileTarget);

            LogManager.Configuration = config;
        }
    }
}
