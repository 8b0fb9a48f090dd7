/*
 * Outcome of one write-read exchange. GetOk gives RC Ok with no error fields, and GetError carries
 * a return code with an optional numeric code and text. The private constructor makes these
 * factories the only way to create one.
 */
namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
	internal class WriteReadResult
	{
		private WriteReadResult()
		{
		}

		public WriteReadRC RC { get; private set; }
		public int? ErrorCode { get; private set; }
		public string ErrorText { get; private set; }

		public static WriteReadResult GetError(WriteReadRC rc, int? errorCode, string errorText)
		{
			var result = new WriteReadResult
			{
				RC = rc,
				ErrorCode = errorCode,
				ErrorText = errorText
			};
			return result;
		}

		public static WriteReadResult GetOk()
		{
			var result = new WriteReadResult
			{
				RC = WriteReadRC.Ok
			};
			return result;
		}
	}
}
