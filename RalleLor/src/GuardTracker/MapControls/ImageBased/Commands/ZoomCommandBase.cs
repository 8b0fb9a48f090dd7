/*
 * Shared zoom flow: ExecuteCore brackets the change in BeginUpdate and EndUpdate, asks the
 * subclass's CalculateScaleFactor for a new scale derived from the current one, and keeps the same
 * geographic point at the center of the view.
 */
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   abstract class ZoomCommandBase : ImageBasedMapControlSimpleCommand
   {
      protected internal abstract double CalculateScaleFactor(double previousScaleFactor);

      public ZoomCommandBase(ImageBasedMapControl control)
         : base(control)
      {
      }

      protected internal override void ExecuteCore()
      {
         Control.BeginUpdate();
         try
         {
            // Captured before the scale changes, because afterwards the same screen center maps to
            // a different point.
            GeoPoint currentViewPointLocation = Control.GetCenterOfView();

            double previousScaleFactor = Control.ScaleFactor;
            Control.ScaleFactor = CalculateScaleFactor(Control.ScaleFactor);
            // Recentering is skipped when the new scale equals the old one.
            if (Control.ScaleFactor != previousScaleFactor)
               Control.SetCenterOfView(currentViewPointLocation);
         }
         finally
         {
            // Runs in finally so the update bracket stays balanced even if a step throws.
            Control.EndUpdate();
         }
      }
   }
}
