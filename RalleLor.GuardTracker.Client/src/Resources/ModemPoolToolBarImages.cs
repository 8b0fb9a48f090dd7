/*
 * Loads the Comments, Pause and Reset bitmaps once from the Images.ModemPoolToolBar resource
 * folder and shares each instance with every caller.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class ModemPoolToolBarImages
    {
        static ModemPoolToolBarImages()
        {
            Comments = GetBitmap("comments.png");
            Pause = GetBitmap("pause.png");
            Reset = GetBitmap("reset.png");            
        }
        
        public static Bitmap Comments { get; private set; }
        public static Bitmap Pause { get; private set; }
        public static Bitmap Reset { get; private set; }


        /// <summary>
        /// All three files must sit in that folder as embedded resources.
        /// </summary>
        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.ModemPoolToolBar", imageName);
        }
    }
}
