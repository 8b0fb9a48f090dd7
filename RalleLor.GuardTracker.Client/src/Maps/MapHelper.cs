/*
 * Helpers for choosing maps and describing points. It offers a file dialog backed by the
 * registered map loader service and a popup menu of map files found in a Maps folder beside the
 * executing assembly. It also builds multi-line tooltip text from a point's time, speed, direction
 * and altitude.
 */
using System.IO;
using System.Reflection;
using DevExpress.XtraBars;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Localization;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal static class MapHelper
    {
        public static string OpenMapDialog()
        {
            IMapLoaderManagerService mapLoaderManagerService = (IMapLoaderManagerService)GuardTrackerServices.Instance.GetService(typeof(IMapLoaderManagerService));
            // If no loader service is registered, no dialog is shown and null is returned, the
            // same value as a cancelled dialog.
            if (mapLoaderManagerService == null)
                return null;

            ImportHelper<MapFormat, bool> helper = new ImportHelper<MapFormat, bool>();
            ImportSource<MapFormat, bool> source = helper.InvokeImportDialog(null, mapLoaderManagerService);

            return source == null
                ? null
                : source.FileName;
        }

        public static void FillOpenMapItems(PopupMenu menu, ItemClickEventHandler handler)
        {
            // Old links are removed first, so when the Maps folder is missing the menu ends up
            // empty rather than showing stale entries.
            menu.ClearLinks();

            // The folder is found from the executing assembly's location, not from the working
            // directory.
            string mapsDirectoryPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Maps");
            if (!Directory.Exists(mapsDirectoryPath))
                return;

            List<string> fileNames = new List<string>();

            string[] allFileNames = Directory.GetFiles(mapsDirectoryPath, "*.*");
            foreach (string fileName in allFileNames)
            {
                // A file becomes a menu entry only if some map control creator is found for it;
                // all other files in the folder are skipped.
                if (MapControl.GetMapControlCreator(fileName) != null)
                    fileNames.Add(fileName);
            }

            foreach (string fileName in fileNames)
            {
                BarButtonItem item = new BarButtonItem();
                // The full path is kept in Tag so the shared click handler can tell which file was
                // chosen.
                item.Tag = fileName;
                item.Caption = GetMapShortcutDisplayName(fileName);

                item.ItemClick += handler;

                menu.AddItem(item);
            }
        }

        static string GetMapShortcutDisplayName(string fileName)
        {
            string caption = Path.GetFileNameWithoutExtension(fileName);

            caption = caption.Replace('_', ' ');
            caption = caption.Replace('.', ' ');

            // The loop runs from the end down to index 1, so an inserted space shifts only
            // characters already checked. A space goes before each capital whose previous
            // character is not a capital. For example, "CityMapNorth" becomes "City Map North",
            // while a run of capitals such as "GPSData" stays unchanged.
            for (int i = caption.Length - 1; i > 0; i--)
            {
                if (char.IsUpper(caption[i]))
                {
                    if (!char.IsUpper(caption[i - 1]))
                        caption = caption.Insert(i, " ");
                }
            }

            return caption;
        }

        #region Tool tip

        public static string GetGeoPointToolTipText(GeoPoint point)
        {
            // Each value that is present becomes a "label: value" line. A missing value becomes an
            // empty string and is still passed to ConcatStrings with the others.
            string format = "{0}: {1}";

            string time =
                MiscUtils.IsDateTimeValid(point.TimeStamp)
                    ? string.Format(format, GTLocalizer.GetString(GTStringId.Caption_Time), point.TimeStamp.ToString())
                    : string.Empty;

            string speed =
                point.Speed.HasValue
                    ? string.Format(format, GTLocalizer.GetString(GTStringId.Caption_Speed), GeoPointUtils.SpeedToString(point.Speed, true))
                    : string.Empty;

            string course =
                point.Course.HasValue
                    ? string.Format(format, GTLocalizer.GetString(GTStringId.Caption_Direction), GeoPointUtils.CourseToString(point.Course, true))
                    : string.Empty;

            string altitude =
                point.Altitude.HasValue
                    ? string.Format(format, GTLocalizer.GetString(GTStringId.Caption_Altitude), GeoPointUtils.AltitudeToString(point.Altitude, true))
                    : string.Empty;

            // The parts are joined with CRLF in this order: time, speed, direction, altitude.
            return StringUtils.ConcatStrings("\r\n", new[] { time, speed, course, altitude });
        }

        #endregion
    }
}
