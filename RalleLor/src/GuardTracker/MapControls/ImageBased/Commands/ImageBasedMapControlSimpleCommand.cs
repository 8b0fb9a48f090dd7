/*
 * Command base whose ForceExecute ignores the UI state and just runs ExecuteCore, so subclasses
 * implement only that one method.
 */
using DevExpress.Utils.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased.Commands
{
   abstract class ImageBasedMapControlSimpleCommand : ImageBasedMapControlCommand
   {
      protected ImageBasedMapControlSimpleCommand(ImageBasedMapControl control) : base(control) { }

      protected internal abstract void ExecuteCore();

      public override void ForceExecute(ICommandUIState state)
      {
         ExecuteCore();
      }
   }
}
