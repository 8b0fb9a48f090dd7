/*
 * Zoom command that shrinks the view by dividing the current scale by 1.2, so 1.44 becomes 1.2.
 * This undoes one ZoomInCommand step, and the command is always enabled and visible.
 */
namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   class ZoomOutCommand : ZoomCommandBase
   {
      public ZoomOutCommand(ImageBasedMapControl control)
         : base(control)
      {
      }

      public override string MenuCaption { get { return "Zoom Out"; } }

      public override string Description { get { return "Zoom Out"; } }

      protected internal override double CalculateScaleFactor(double previousScaleFactor)
      {
         return previousScaleFactor / 1.2;
      }

      protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state)
      {
         state.Enabled = true;
         state.Visible = true;
      }
   }
}
