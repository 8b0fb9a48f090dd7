/*
 * Loads the log toolbar bitmaps once from the Images.LogToolBar resource folder and exposes each
 * as a shared static property. Every caller receives the same Bitmap object.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class LogToolBarImages
    {
        /// <summary>
        /// Placing the constructor above the property declarations has no effect, because the
        /// auto-properties have no initializers that could overwrite these assignments.
        /// </summary>
        static LogToolBarImages()
        {
            Points = GetBitmap("points.png");
            SelectedUnit = GetBitmap("selected_unit.png");
            UnitState = GetBitmap("unit_state.png");
            System = GetBitmap("system.png");            
            All = GetBitmap("all.png");
            Autoscroll = GetBitmap("autoscroll.png");
        }
        
        public static Bitmap Points { get; private set; }
        public static Bitmap SelectedUnit { get; private set; }
        public static Bitmap UnitState { get; private set; }
        public static Bitmap System { get; private set; }
        public static Bitmap All { get; private set; }
        public static Bitmap Autoscroll { get; private set; }


        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.LogToolBar", imageName);
        }
    }
}
