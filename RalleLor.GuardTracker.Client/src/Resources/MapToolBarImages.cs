/*
 * Loads the map toolbar bitmaps once from the Images.MapToolBar resource folder into shared static
 * properties. All nine images are decoded in the static constructor when any member is first used,
 * so a missing resource makes every property of this class unreachable.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class MapToolBarImages
    {
        static MapToolBarImages()
        {
            Measurer = GetBitmap("measurer.png");
            OpenMap = GetBitmap("open_map.png");
            PointList = GetBitmap("point_list.png");
            ZoomFull = GetBitmap("zoom_full.png");
            ZoomIn = GetBitmap("zoom_in.png");
            ZoomOut = GetBitmap("zoom_out.png");
            Track = GetBitmap("track.png");
            // The FastDrawing and LockOn property names do not match their file names, fast.png
            // and lockon.png, so renaming either file means changing these strings.
            FastDrawing = GetBitmap("fast.png");
            LockOn = GetBitmap("lockon.png");
        }
        
        public static Bitmap Measurer { get; private set; }
        public static Bitmap OpenMap { get; private set; }
        public static Bitmap PointList { get; private set; }
        public static Bitmap ZoomFull { get; private set; }
        public static Bitmap ZoomIn { get; private set; }
        public static Bitmap ZoomOut { get; private set; }
        public static Bitmap Track { get; private set; }
        public static Bitmap FastDrawing { get; private set; }
        public static Bitmap LockOn { get; private set; }


        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.MapToolBar", imageName);
        }
    }
}
