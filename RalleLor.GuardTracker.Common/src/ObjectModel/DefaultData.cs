namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using RalleLor.GuardTracker.Common.Localization;

	/// <summary>
	/// SMS identifiers given to new inputs, outputs and partitions.
	/// </summary>
	public static class DefaultData
	{
		public static string GetInputSmsIdentifier(int number)
		{
			return "IN" + number;
		}

		public static string GetOutputSmsIdentifier(int number)
		{
			return "OUT" + number;
		}

		public static string GetPartitionSmsIdentifier(int number)
		{
			return string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_DefaultPartitionSmsIdentifier), number);
		}
	}
}
