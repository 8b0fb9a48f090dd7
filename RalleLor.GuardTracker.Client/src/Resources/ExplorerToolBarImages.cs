/*
 * Points image lookups at the Images.ExplorerToolBar resource folder through ResourceHelper, but
 * its static constructor loads no images and it exposes no properties.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class ExplorerToolBarImages
    {
        static ExplorerToolBarImages()
        {
        }

        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.ExplorerToolBar", imageName);
        }
    }
}
