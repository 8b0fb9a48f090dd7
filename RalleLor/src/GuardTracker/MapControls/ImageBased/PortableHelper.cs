/*
 * Copies a Windows Forms mouse event's button, click count, position and wheel delta into a
 * DevExpress PortableMouseEventArgs.
 */
using System;
using System.Windows.Forms;
using DevExpress.Portable.Input;

namespace RalleLor.GuardTracker.MapControls.ImageBased
{
   // Convert to Portable classes
   class PortableHelper
   {
      public static PortableMouseEventArgs ConvertMouseEventArgs(MouseEventArgs args)
      {
         return new PortableMouseEventArgs(
            args.Button,
            args.Clicks,
            args.X,
            args.Y,
            args.Delta);
      }
   }
}
