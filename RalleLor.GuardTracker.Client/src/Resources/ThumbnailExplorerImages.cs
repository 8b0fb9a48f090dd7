/*
 * Loads the thumbnail explorer bitmaps, including the invalid-license overlay, once from the
 * Images.ThumbnailExplorer resource folder. Every property returns one shared Bitmap instance, so
 * callers must not dispose it.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class ThumbnailExplorerImages
    {
        public static Bitmap Blocked { get; private set; }
        public static Bitmap Arm { get; private set; }
        public static Bitmap Disarm { get; private set; }
        public static Bitmap Alarm { get; private set; }
        public static Bitmap Fail { get; private set; }
        /// <summary>
        /// Vykřičník, značící problém s licencí. Obsažen v pozadí obrázků značících sekci AUTOPOLL,
        /// pokud přistupují k licencím odesláním vzdáleného příkazu.
        /// </summary>
        public static Bitmap InvalidLicense { get; private set; }

        /// <summary>
        /// All six images load together here on first access, so one missing file makes every
        /// property of this class unreachable.
        /// </summary>
        static ThumbnailExplorerImages()
        {
            Blocked = GetBitmap("blocked.png");
            Arm = GetBitmap("arm.png");
            Disarm = GetBitmap("disarm.png");
            Alarm = GetBitmap("alarm.png");
            Fail = GetBitmap("fail.png");
            InvalidLicense = GetBitmap("invalid_license.png");
        }

        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.ThumbnailExplorer", imageName);
        }
    }
}
