using System.Globalization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IInputExtensions
    {
        public static string GetCaption(this IInput input)
        {
            return input.Name;
        }

        /// <summary>
        /// The measured value: the voltage scaled by the input's factor, converted by its sensor
        /// when one is set (null when the sensor's expression gives no number).
        /// </summary>
        public static double? CalcActualValue(this IInput input, double voltage)
        {
            if (input.Sensor != null)
                return input.Sensor.CalcExpression(input.Factor, voltage);
            return voltage * input.Factor;
        }

        /// <summary>
        /// The value with the sensor's unit of measure (volts without a sensor); empty without a value.
        /// </summary>
        public static string GetValueText(this IInput input, double? voltage)
        {
            if (!voltage.HasValue)
                return string.Empty;
            var value = input.CalcActualValue(voltage.Value);
            if (!value.HasValue)
                return string.Empty;
            var unitMeasure = input.Sensor != null ? input.Sensor.UnitMeasure : "V";
            return (value.Value.ToString("0.##", CultureInfo.CurrentCulture) + " " + unitMeasure).TrimEnd();
        }
    }
}
