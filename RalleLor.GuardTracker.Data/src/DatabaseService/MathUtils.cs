namespace RalleLor.GuardTracker.Data.DatabaseService
{
	/// <summary>
	/// Number checks for the database services.
	/// </summary>
	internal static class MathUtils
	{
		/// <summary>
		/// True for NaN and for both infinities, e.g. the result of 0.0 / 0.0 or 1.0 / 0.0.
		/// </summary>
		public static bool IsNanOrInfinity(double value)
		{
			return double.IsNaN(value) || double.IsInfinity(value);
		}
	}
}
