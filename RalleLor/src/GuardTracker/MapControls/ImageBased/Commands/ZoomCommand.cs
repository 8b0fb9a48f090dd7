/*
 * Zoom command that sets the scale to the fixed factor given at construction, whatever the
 * previous scale was. ZoomCommandBase brackets the update and keeps the view center. The command
 * is always enabled and visible.
 */
namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   class ZoomCommand : ZoomCommandBase
   {
      readonly float scaleFactor;

      public ZoomCommand(ImageBasedMapControl control, float scaleFactor)
         : base(control)
      {
         this.scaleFactor = scaleFactor;
      }

      public override string MenuCaption { get { return "Zoom"; } }

      public override string Description { get { return "Zoom"; } }

      protected internal override double CalculateScaleFactor(double previousScaleFactor)
      {
         return scaleFactor;
      }

      protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state)
      {
         state.Enabled = true;
         state.Visible = true;
      }
   }
}
