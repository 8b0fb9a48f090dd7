/*
 * The current state of one output: a nullable active flag, with the output given both as an object
 * and as a number.
 */
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IOutputState : IElement, ICopyable
    {
        bool? Active { get; set; }

        IOutput Output { get; set; }
        int OutputNumber { get; set; }
    }
}
