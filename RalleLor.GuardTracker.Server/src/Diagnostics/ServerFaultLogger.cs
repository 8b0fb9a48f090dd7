/*
 * Extends the common fault logger so each fault message also reaches the server log as an error
 * record, without letting that second write disturb fault logging.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Server.Diagnostics
{
	class ServerFaultLogger : FaultLogger
	{
		private readonly IServerLogger _serverLogger;

		public ServerFaultLogger(IServerLogger serverLogger)
		{
			_serverLogger = serverLogger;
		}

		protected override void LogMessage(string message)
		{
			// The base logger runs first, so the message is recorded there even if the server
			// logger fails below.
			base.LogMessage(message);

			try
			{
				// Any exception from the server logger is swallowed, so a broken server log cannot
				// make fault reporting itself throw.
				_serverLogger.AddRecord(message, RecordType.Error);
			}
			catch {}
		}
	}
}
