/*
 * Zoom command that enlarges the view by multiplying the current scale by 1.2, so 1.0 becomes 1.2
 * and 1.2 becomes 1.44. It is always enabled and visible.
 */
namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   class ZoomInCommand : ZoomCommandBase
   {
      public ZoomInCommand(ImageBasedMapControl control)
         : base(control)
      {
      }

      public override string MenuCaption { get { return "Zoom In"; } }

      public override string Description { get { return "Zoom In"; } }

      protected internal override double CalculateScaleFactor(double previousScaleFactor)
      {
         return previousScaleFactor * 1.2;
      }

      protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state)
      {
         state.Enabled = true;
         state.Visible = true;
      }
   }
}
