/*
 * Returns localized text for an id from the LocalizationRes resources, found through the
 * DummyResFinder type.
 */
namespace RalleLor.GuardTracker.Common.Localization
{
	public class GTLocalizer
	{
		public static string GetString(GTStringId id)
		{
			string resourceName = GetResourceName(id);
			return LocalizationHelper.GetResourceString(typeof(DummyResFinder), "LocalizationRes", resourceName);
		}

		private static string GetResourceName(GTStringId id)
		{
			// For example, an id whose string form is Foo gives the key GTStringId.Foo.
			return string.Format("{0}.{1}", "GTStringId", id);
		}
	}
}
