/*
 * Mutable holder pairing a task's success flag and failure reason with the session and unit it
 * works on.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
	internal class TaskState
	{
		public bool Success { get; set; }

		public string FailedReason { get; set; }

		public IElementSession Session { get; set; }

		public IUnit Unit { get; set; }
	}
}
