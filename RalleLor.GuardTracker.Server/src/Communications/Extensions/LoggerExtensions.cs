using NLog;

namespace RalleLor.GuardTracker.Server.Extensions
{
	internal static class LoggerExtensions
	{
		/// <summary>
		/// A logger whose events carry the given method name as the property "CustomMethodName",
		/// for log lines written on behalf of another method.
		/// </summary>
		public static Logger WithCustomMethodName(this Logger logger, string methodName)
		{
			return logger.WithProperty("CustomMethodName", methodName);
		}
	}
}
