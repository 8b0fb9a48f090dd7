/*
 * Loads the main toolbar bitmaps once from the Images.MainToolBar resource folder into static
 * properties that share one instance per image. Maps and OpenMap here are separate objects from
 * the same-named images in Icons and MapToolBarImages.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class MainToolBarImages
    {
        public static Bitmap Explorer { get; private set; }

        public static Bitmap Log { get; private set; }

        public static Bitmap Communications { get; private set; }

        public static Bitmap Maps { get; private set; }

        public static Bitmap OpenMap { get; private set; }

        public static Bitmap DataEditor { get; private set; }

        public static Bitmap Settings { get; private set; }

        public static Bitmap Reports { get; private set; }

        /// <summary>
        /// Each file name is resolved within Images.MainToolBar, so open_map.png here is a
        /// different resource from open_map.png in MapToolBarImages.
        /// </summary>
        static MainToolBarImages()
        {
            Explorer = GetBitmap("explorer.png");
            Log = GetBitmap("log.png");
            Communications = GetBitmap("communications.png");
            Maps = GetBitmap("maps.png");
            OpenMap = GetBitmap("open_map.png");
            DataEditor = GetBitmap("data_editor.png");
            Settings = GetBitmap("settings.png");
            Reports = GetBitmap("reports.png");
        }

        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.MainToolBar", imageName);
        }
    }
}
