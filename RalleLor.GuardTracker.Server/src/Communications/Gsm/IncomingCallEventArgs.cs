/*
 * Event data for an incoming call. CallInfo is fixed at construction, while TaskInfo is settable
 * so a handler can assign it.
 */
using System;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class IncomingCallEventArgs : EventArgs
	{
		private readonly CallInfo callInfo;

		public IncomingCallEventArgs(CallInfo callInfo)
		{
			this.callInfo = callInfo;
		}

		public CallInfo CallInfo
		{
			get { return callInfo; }
		}

		public InternalTaskInfo TaskInfo { get; set; }
	}
}
