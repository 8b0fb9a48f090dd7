/*
 * Holds the outcome of one read step as an immutable value in one of three forms: the shared empty
 * result, received data with a flag saying whether it was encrypted, or a finished result that
 * carries a TaskResult.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
	internal class ReadResult
	{
		private static readonly ReadResult empty = new ReadResult();
		private readonly byte[] data;
		private readonly bool encrypted;
		private readonly TaskResult taskResult;

		public static ReadResult GetEmpty()
		{
			return empty;
		}

		public static ReadResult GetSuccess(byte[] data, bool encrypted)
		{
			return new ReadResult(data, encrypted);
		}

		public static ReadResult GetFinished(TaskResult taskResult)
		{
			return new ReadResult(taskResult);
		}

		private ReadResult() { }

		private ReadResult(byte[] data, bool encrypted)
		{
			this.data = data;
			this.encrypted = encrypted;
		}

		private ReadResult(TaskResult taskResult)
		{
			this.taskResult = taskResult;
		}

		public byte[] Data => data;
		public bool Encrypted => encrypted;
		public bool HasData => !data.IsArrayNullOrEmpty();
		public TaskResult TaskResult => taskResult;
		/// <summary>
		/// Only the GetFinished form sets taskResult, so passing null there gives a result that
		/// does not read as finished.
		/// </summary>
		public bool IsFinished => taskResult != null;
	}
}
