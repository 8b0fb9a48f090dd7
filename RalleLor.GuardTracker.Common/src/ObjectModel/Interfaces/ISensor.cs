/*
 * A named sensor with a string expression and a measurement unit, referenced from IInput.Sensor.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface ISensor : IElement, ICopyable
    {
        string Name { get; set; }
        string Expression { get; set; }
        string UnitMeasure { get; set; }
    }
}
