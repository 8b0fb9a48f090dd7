/*
 * Base for commands that act on an ImageBasedMapControl; it keeps the control given at
 * construction and hands it to subclasses through Control.
 */
using DevExpress.Utils.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   abstract class ImageBasedMapControlCommand : Command
   {
      readonly ImageBasedMapControl control;

      public ImageBasedMapControlCommand(ImageBasedMapControl control)
      {
         this.control = control;
      }

      public ImageBasedMapControl Control { get { return control; } }
   }
}
