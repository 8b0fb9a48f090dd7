/*
 * Event data carrying the previous and the current CSD connection info for a change notification.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class CsdConnectionInfoEventArgs : EventArgs
	{
		public CsdConnectionInfoEventArgs(CsdConnectionInfo prev, CsdConnectionInfo current)
		{
			Prev = prev;
			Current = current;
		}

		public CsdConnectionInfo Prev { get; private set; }

		public CsdConnectionInfo Current { get; private set; }
	}
}
