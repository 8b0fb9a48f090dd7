namespace RalleLor.GuardTracker.Server.Utils
{
	/// <summary>
	/// Error codes a device returns in its "01 xx" answer.
	/// </summary>
	internal enum GuardTrackerPackError
	{
		/// <summary>
		/// 8 is the one code the older DeviceErrorCodeTextProvider gives a text of its own.
		/// </summary>
		InvalidPassword = 8,
	}
}
