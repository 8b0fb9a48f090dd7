/*
 * Key data is its own hash, so each key and modifier combination registered with the keyboard
 * handler is matched by its exact value.
 */
using DevExpress.Portable.Input;
using DevExpress.Utils.KeyboardHandler;
using RalleLor.GuardTracker.MapControls.ImageBased.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
    public class SimpleKeyHashCodeProvider : IKeyHashProvider {
        public long CreateHash(long keyData) {
            return keyData;
        }
    }
}
