/*
 * Describes one numbered output of a device, with texts for its switch actions and states, an SMS
 * identifier, the owning IDevice and an IOutputState holding its current value.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    /// <summary>
    /// Device output; Relay marks relay outputs.
    /// </summary>
    public interface IOutput : IElement, ICopyable
    {
        int Number { get; set; }
        bool Hidden { get; set; }
        bool Relay { get; set; }

        string Name { get; set; }
        /// <summary>
        /// The action texts describe switching on and off; the state texts describe the resulting
        /// states.
        /// </summary>
        string ActionOnDescription { get; set; }
        string ActionOffDescription { get; set; }
        string ActiveStateDescription { get; set; }
        string PassiveStateDescription { get; set; }
        string SmsIdentifier { get; set; }

        IDevice Device { get; set; }
        IOutputState State { get; set; }
    }
}
