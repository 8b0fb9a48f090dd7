/*
 * Immutable event data reporting whether a test voice call to the given unit succeeded.
 */
using System;
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class TestVoiceCallEventArgs : EventArgs
	{
		private readonly ObjectId unitId;
		private readonly bool success;

		public TestVoiceCallEventArgs(ObjectId unitId, bool success)
		{
			this.unitId = unitId;
			this.success = success;
		}

		public ObjectId UnitId
		{
			get { return unitId; }
		}

		public bool Success
		{
			get { return success; }
		}
	}
}
