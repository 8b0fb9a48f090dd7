/*
 * Loads six icons once, in the static constructor, from the embedded "Icons" resource folder and
 * shares each Icon instance with every caller.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class Icons
    {
        public static Icon Maps { get; private set; }
        public static Icon Keys { get; private set; }
        public static Icon Modem { get; private set; }
        public static Icon Alarm { get; private set; }
        public static Icon Reports { get; private set; }
        public static Icon Settings { get; private set; }

        static Icons()
        {
            Maps = GetIcon("maps.ico");
            Keys = GetIcon("keys.ico");
            Modem = GetIcon("modem.ico");
            Alarm = GetIcon("alarm.ico");
            Reports = GetIcon("reports.ico");
            Settings = GetIcon("settings.ico");
        }

        private static Icon GetIcon(string iconName)
        {
            // The folder is "Icons" rather than a sub-folder of "Images", and unlike the bitmap
            // path no resolution is set on the result.
            return ResourceHelper.GetIcon("Icons", iconName);
        }
    }
}
