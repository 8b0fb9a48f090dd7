/*
 * Turns an optional device error code into display text: empty for null, a localized detail text
 * for the one code that has one, and otherwise the localized code label followed by the number.
 */
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    internal static class DeviceErrorCodeTextProvider
    {
        public static string GetText(int? errorCode)
        {
            if (!errorCode.HasValue)
                return string.Empty;

            string detailText = GetDetailText(errorCode.Value);
            if (!string.IsNullOrEmpty(detailText))
                return detailText;

            // For example, code 5 has no detail text, so the result is the localized code label, a
            // space and "5".
            return string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Code), errorCode);
        }

        private static string GetDetailText(int errorCode)
        {
            if (errorCode == 8)
                return GTLocalizer.GetString(GTStringId.DeviceRejectShortErrorCodeText);

            return string.Empty;
        }
    }
}
