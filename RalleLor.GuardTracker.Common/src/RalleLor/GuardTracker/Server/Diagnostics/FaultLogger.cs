/*
 * Records exceptions by logging each inner exception of an aggregate separately, turning each
 * fault into a message and writing it to a file, with write errors swallowed.
 */
using System;
using RalleLor.GuardTracker.Common.Diagnostics;

namespace RalleLor.GuardTracker.Server.Diagnostics
{
	public class FaultLogger : IFaultLogger
	{
		public FaultLogger()
		{
		}


		void IFaultLogger.LogFault(Exception ex)
		{
			AggregateException aggregateEx = ex as AggregateException;
			if (aggregateEx != null)
			{
					// Flatten unwraps nested aggregates, so only the innermost exceptions are
					// logged.
					foreach (Exception flattenedEx in aggregateEx.Flatten().InnerExceptions)
					{
						LogFaultCore(flattenedEx);
					}
			}
			else
			{
				LogFaultCore(ex);
			}
		}


		private void LogFaultCore(Exception ex)
		{
			string message;
			try
			{
				message = FaultMessageProvider.PrepareMessage(ex);
			}
			catch
			{
				// If formatting fails, the raw exception message is used so the fault is still
				// logged.
				message = ex.Message;
			}
			LogMessage(message);
		}


		protected virtual void LogMessage(string message)
		{
			try
			{
				FaultMessageWriter.WriteToFile(message);
			}
			catch
			{
			}
		}
	}
}
