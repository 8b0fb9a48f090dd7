/*
 * Zoom command that picks the scale at which the whole map fits inside the control's bounds.
 */
using System;
using DevExpress.Utils.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   class ZoomFitToViewCommand : ZoomCommandBase
   {
      public ZoomFitToViewCommand(ImageBasedMapControl control)
         : base(control)
      {
      }

      public override string MenuCaption { get { return "Fit To View"; } }

      public override string Description { get { return "Fit To View"; } }

      protected internal override double CalculateScaleFactor(double previousScaleFactor)
      {
         // Dividing by at least 1 avoids division by zero for an empty map. For example, bounds of
         // 800x600 and a 1600x900 map give 0.5 and about 0.667; the smaller value, 0.5, fits both
         // axes.
         float scaleX = Control.MapBounds.Width / Math.Max(1f, Control.MapSizeInPixels.Width);
         float scaleY = Control.MapBounds.Height / Math.Max(1f, Control.MapSizeInPixels.Height);
         return Math.Min(scaleX, scaleY);
      }

      protected override void UpdateUIStateCore(ICommandUIState state)
      {
         state.Enabled = true;
         state.Visible = true;
      }
   }
}
