/*
 * Immutable event data wrapping one received SMS.
 */
using System;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class IncomingSmsEventArgs : EventArgs
	{
		private readonly IncomingSms sms;

		public IncomingSmsEventArgs(IncomingSms sms)
		{
			this.sms = sms;
		}

		public IncomingSms Sms
		{
			get { return sms; }
		}
	}
}
