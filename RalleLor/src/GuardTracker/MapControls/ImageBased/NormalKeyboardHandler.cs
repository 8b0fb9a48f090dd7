/*
 * Keyboard handler whose shortcut handler ids are command types; it turns them into command
 * instances bound to one ImageBasedMapControl. Each id must derive from
 * ImageBasedMapControlCommand and is then built by reflection.
 */
using System;
using System.Reflection;
using DevExpress.Utils.Commands;
using DevExpress.Utils.KeyboardHandler;
using RalleLor.GuardTracker.MapControls.ImageBased.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased
{
   // This class is used internally by the client code in order to evaluate commands from keyboard shortcuts.
   internal class NormalKeyboardHandler : CommandBasedKeyboardHandler<Type>
   {
      readonly ImageBasedMapControl control;

      public NormalKeyboardHandler(ImageBasedMapControl control)
      {
         this.control = control;
      }

      protected override void ValidateHandlerId(Type handlerType)
      {
         if (!typeof(ImageBasedMapControlCommand).IsAssignableFrom(handlerType))
            throw new ArgumentException("handlerType");
      }

      public override Command CreateHandlerCommand(Type handlerType)
      {
         ConstructorInfo info = handlerType.GetConstructor(new[] { typeof(ImageBasedMapControl) });
         if (info != null)
            return (Command)info.Invoke(new object[] { control });
         // A type without a public constructor that takes only the control, such as ZoomCommand,
         // yields null.
         return null;
      }

      protected override IKeyHashProvider CreateKeyHashProviderFromContext()
      {
         return new SimpleKeyHashCodeProvider();
      }
   }
}
