/*
 * One device input. It has a number, names and SMS identifiers for both states, a Factor, an event
 * mode and sounds, and links to its sensor and current state.
 */
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IInput : IElement, ICopyable
    {
        int Number { get; set; }
        bool Hidden { get; set; }
        bool Analog { get; set; }

        string Name { get; set; }
        string ActiveStateDescription { get; set; }
        string PassiveStateDescription { get; set; }
        string SmsIdentifier { get; set; }
        string ActiveStateSmsIdentifier { get; set; }
        string PassiveStateSmsIdentifier { get;  set; }
        
        double Factor { get; set; }
        InputEventMode EventMode { get; set; }
        
        string ActiveStateEventSound { get; set; }
        string PassiveStateEventSound { get; set; }

        /// <summary>
        /// The sensor is held both as an object and as SensorId, and IInputState points back
        /// through Input and InputNumber.
        /// </summary>
        IDevice Device { get; set; }
        ISensor Sensor { get; set; }
        ObjectId SensorId { get; set; }
        IInputState State { get; set; }
    }
}
