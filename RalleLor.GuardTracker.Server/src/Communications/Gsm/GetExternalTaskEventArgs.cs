/*
 * Event data whose Task a handler fills in; it stays null if no handler sets it.
 */
using System;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class GetExternalTaskEventArgs : EventArgs
	{
		public GetExternalTaskEventArgs()
		{
		}

		public ExternalTaskBase Task { get; set; }
	}
}
