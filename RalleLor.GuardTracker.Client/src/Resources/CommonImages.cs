/*
 * Loads a fixed set of general-purpose bitmaps from embedded resources in the Images.Common folder
 * and exposes them as read-only static properties. All images are decoded together in the static
 * constructor, which runs once before the first use of any member. An exception while loading any
 * one image surfaces as a TypeInitializationException and leaves the whole class unusable. Every
 * caller gets the same Bitmap instance, and UnitGridViewExplorerImages hands out LedGray and
 * LedGreen as its own properties, so these objects are shared and must not be disposed or altered
 * by a user.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{    
    public class CommonImages
    {
        public static Bitmap LedYellow { get; private set; }
        public static Bitmap LedGreen { get; private set; }
        public static Bitmap LedBlue { get; private set; }
        public static Bitmap LedGray { get; private set; }
        public static Bitmap LedRed { get; private set; }
        public static Bitmap BoxChecked { get; private set; }
        public static Bitmap PinBlack { get; private set; }
        public static Bitmap Sync { get; private set; }

        public static Bitmap GreenFlag { get; private set; }
        
        public static Bitmap Power { get; private set; }

        /// <summary>
        /// Budova v obrázku 32x32.
        /// </summary>
        public static Bitmap Building { get; private set; }

        /// <summary>
        /// Žárovka.
        /// </summary>
        public static Bitmap Lamp { get; private set; }

        /// <summary>
        /// Logo používané v O aplikaci jako okrajová vysvětlující ikona.
        /// </summary>
        public static Bitmap GsLogo { get; private set; }

        /// <summary>
        /// Logo používané v O aplikaci jako okrajová vysvětlující ikona.
        /// </summary>
        public static Bitmap RadsLogo { get; private set; }

        /// <summary>
        /// Ikona pro uložení.
        /// </summary>
        public static Bitmap Save { get; private set; }

        public static Bitmap Filter { get; private set; }

        static CommonImages()
        {
            LedYellow = GetBitmap("led_yellow.png");
            LedGreen = GetBitmap("led_green.png");
            LedBlue = GetBitmap("led_blue.png");
            LedGray = GetBitmap("led_gray.png");
            LedRed = GetBitmap("led_red.png");
            BoxChecked = GetBitmap("box_checked.png");
            PinBlack = GetBitmap("pin_black.png");
            Sync = GetBitmap("sync.png");

            GreenFlag = GetBitmap("green_flag.png");
            Power = GetBitmap("power.png");
            Building = GetBitmap("building.png");
            // The GIF goes through the same path as the PNG files: Bitmap.FromStream decodes it
            // and the result is cast to Bitmap.
            Lamp = GetBitmap("lamp.gif");
            GsLogo = GetBitmap("gs_logo.png");
            RadsLogo = GetBitmap("rads_logo.png");
            Save = GetBitmap("save.png");
            Filter = GetBitmap("filter.png");
        }

        /// <summary>
        /// Prefixes the folder "Images.Common" so that the constructor only names files.
        /// </summary>
        private static Bitmap GetBitmap(string imageName)
        {            
            return ResourceHelper.GetBitmap("Images.Common", imageName);
        }
    }
}
