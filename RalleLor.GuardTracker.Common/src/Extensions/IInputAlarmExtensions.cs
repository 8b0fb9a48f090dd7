/*
 * Checks whether an alarm covers a given partition number.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using System.Linq;

  using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

  public static class IInputAlarmExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    /// <summary>
    /// A null alarm or a null partition list gives false instead of throwing.
    /// </summary>
    public static bool ContainsPartition(this IAlarm alarm, int partitionNumber) {
      return alarm != null && alarm.PartitionNumbers != null && alarm.PartitionNumbers.Contains(partitionNumber);
    }
    #endregion
  }
}
