/*
 * Lookup helpers over a device's inputs, outputs and partitions, plus its caption and features.
 * Single lookups match by Number or SmsIdentifier and return the first match or null; the plural
 * forms map a list of numbers through the single lookups and drop those that find nothing, keeping
 * the given order and any repeats.
 */
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IDeviceExtension
    {
        public static DeviceFeatures GetFeatures(this IDevice device)
        {
            return DeviceFeatures.GetFeatures(device);
        }

        public static string GetCaption(this IDevice device)
        {
            // Type and mobile number joined by a space; a null mobile leaves a trailing space.
            return device.DeviceType + " " + device.MobileNumber;
        }

        public static IInput GetInputByNumber(this IDevice device, int number)
        {
            // If two inputs share a number, the first in the list wins.
            return device.Inputs.FirstOrDefault(input => input.Number == number);
        }

        public static IOutput GetOutputByNumber(this IDevice device, int number)
        {
            return device.Outputs.FirstOrDefault(output => output.Number == number);
        }

        public static IPartition GetPartitionByNumber(this IDevice device, int number)
        {
            return device.Partitions.FirstOrDefault(partition => partition.Number == number);
        }

        public static IInput GetInputBySmsIdentifier(this IDevice device, string smsIdentifier)
        {
            // The comparison is ordinal and case-sensitive, so "in1" does not match "IN1".
            return device.Inputs.FirstOrDefault(input => input.SmsIdentifier == smsIdentifier);
        }

        public static IOutput GetOutputBySmsIdentifier(this IDevice device, string smsIdentifier)
        {
            return device.Outputs.FirstOrDefault(output => output.SmsIdentifier == smsIdentifier);
        }

        public static IPartition GetPartitionBySmsIdentifier(this IDevice device, string smsIdentifier)
        {
            return device.Partitions.FirstOrDefault(partition => partition.SmsIdentifier == smsIdentifier);
        }

        /// <summary>
        /// The inputs with these numbers, in the order given; numbers the device lacks are skipped.
        /// </summary>
        public static IInput[] GetInputsByNumbers(this IDevice device, int[] numbers)
        {
            // A null array counts as empty; e.g. numbers { 3, 9, 1 } on a device with inputs 1 to
            // 4 give inputs 3 and 1.
            return (numbers ?? new int[0]).Select(device.GetInputByNumber).Where(input => input != null).ToArray();
        }

        public static IOutput[] GetOutputsByNumbers(this IDevice device, int[] numbers)
        {
            return (numbers ?? new int[0]).Select(device.GetOutputByNumber).Where(output => output != null).ToArray();
        }

        /// <summary>
        /// With no numbers, allWhenEmpty gives every partition of the device (an event that names
        /// none concerns them all), otherwise none.
        /// </summary>
        public static IPartition[] GetPartitionsByNumbers(this IDevice device, IList<int> numbers, bool allWhenEmpty)
        {
            if (numbers == null || numbers.Count == 0)
                return allWhenEmpty ? device.Partitions.ToArray() : new IPartition[0];
            // A non-empty list whose numbers all miss gives an empty array, not every partition.
            return numbers.Select(device.GetPartitionByNumber).Where(partition => partition != null).ToArray();
        }
    }
}
