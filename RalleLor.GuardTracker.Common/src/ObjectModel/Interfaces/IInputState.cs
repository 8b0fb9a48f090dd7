/*
 * The current reading of one input: a nullable active flag and voltage, with the input given both
 * as an object and as a number.
 */
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IInputState : IElement, ICopyable
    {
        bool? Active { get; set; }
        double? Voltage { get; set; }

        IInput Input { get; set; }
        int InputNumber { get; set; }
    }
}
