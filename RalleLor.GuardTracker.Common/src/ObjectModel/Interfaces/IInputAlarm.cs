/*
 * Adds a settable input number and an array of partition numbers to the alarm contract.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IInputAlarm: IAlarm
    {
        int InputNumber { get; set; }
        int[] PartitionNumbers { get; set; }
    }
}
