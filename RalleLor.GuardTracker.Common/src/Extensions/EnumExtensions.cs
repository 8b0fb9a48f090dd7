/*
 * Turns GSM, TCP, worker-service, device and geo-data enum values into display captions, one
 * ConvertToString overload per type. Most captions come from GTLocalizer, so the text follows the
 * current localization. A value without a matching case throws instead of returning text, so every
 * new enum member needs its own case here. The version, modification and extension-board types are
 * formatted by whatever TypeConverter TypeDescriptor finds for them.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using System.ComponentModel;
  using RalleLor.GuardTracker.Common.Communications.Gsm;
  using RalleLor.GuardTracker.Common.Communications.Gsm.Hardware;
  using RalleLor.GuardTracker.Common.Communications.Tcp;
  using RalleLor.GuardTracker.Common.Localization;
  using RalleLor.GuardTracker.Common.ObjectModel;
  using RalleLor.GuardTracker.Common.Parsing;
  using RalleLor.GuardTracker.Common.Utils;
  using RalleLor.GuardTracker.Common.WorkerServices;

  public static class EnumExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    /// <summary>
    /// A null transport gives an empty caption, which suits optional columns. A set value goes to
    /// the non-nullable overload and may throw there.
    /// </summary>
    public static string ConvertToString(this Transport? transport) {
      return transport != null ? transport.Value.ConvertToString() : string.Empty;
    }

    /// <summary>
    /// Five transports have captions. Any other value, such as an undefined integer cast to
    /// Transport, falls out of the switch and reaches the InternalException below.
    /// </summary>
    public static string ConvertToString(this Transport transport) {
      switch (transport) {
        case Transport.SMS:
          return GTLocalizer.GetString(GTStringId.Caption_Transport_SMS);

        case Transport.CSD:
          return GTLocalizer.GetString(GTStringId.Caption_Transport_CSD);

        case Transport.VoiceCall:
          return GTLocalizer.GetString(GTStringId.Caption_Transport_VoiceCall);

        case Transport.TCP:
          return GTLocalizer.GetString(GTStringId.Caption_Transport_TCP);

        case Transport.Modbus:
          return GTLocalizer.GetString(GTStringId.Caption_Transport_Modbus);
      }

      throw new InternalException();
    }

    /// <summary>
    /// Only seconds, minutes and hours are covered. Any other TimeUnits value throws
    /// InternalException.
    /// </summary>
    public static string ConvertToString(this TimeUnits timeUnit) {
      switch (timeUnit) {
        case TimeUnits.Sec:
          return GTLocalizer.GetString(GTStringId.Caption_TimeUnits_Sec);

        case TimeUnits.Min:
          return GTLocalizer.GetString(GTStringId.Caption_TimeUnits_Min);

        case TimeUnits.Hour:
          return GTLocalizer.GetString(GTStringId.Caption_TimeUnits_Hour);
      }

      throw new InternalException();
    }

    public static string ConvertToString(this ModemVoiceMode mode) {
      switch (mode) {
        case ModemVoiceMode.None:
          return GTLocalizer.GetString(GTStringId.Caption_ModemVoiceMode_None);

        case ModemVoiceMode.Arm:
          return GTLocalizer.GetString(GTStringId.Caption_ModemVoiceMode_Arm);

        case ModemVoiceMode.Disarm:
          return GTLocalizer.GetString(GTStringId.Caption_ModemVoiceMode_Disarm);

        case ModemVoiceMode.Alarm:
          return GTLocalizer.GetString(GTStringId.Caption_ModemVoiceMode_Alarm);

        case ModemVoiceMode.Test:
          return GTLocalizer.GetString(GTStringId.Caption_ModemVoiceMode_Test);
      }

      throw new InternalException();
    }

    /// <summary>
    /// Each of the four modem states maps to its own localized caption. An unlisted state throws
    /// rather than showing blank text.
    /// </summary>
    public static string ConvertToString(this ModemFsmState state) {
      switch (state) {
        case ModemFsmState.Fail:
          return GTLocalizer.GetString(GTStringId.Caption_ModemFsmState_Fail);

        case ModemFsmState.Init:
          return GTLocalizer.GetString(GTStringId.Caption_ModemFsmState_Init);

        case ModemFsmState.Offline:
          return GTLocalizer.GetString(GTStringId.Caption_ModemFsmState_Offline);

        case ModemFsmState.Online:
          return GTLocalizer.GetString(GTStringId.Caption_ModemFsmState_Online);
      }

      throw new InternalException();
    }

    /// <summary>
    /// The cases follow no numeric order, which is harmless because a switch matches by value.
    /// Unknown is a named member with its own caption, so only values outside the six listed ones
    /// throw.
    /// </summary>
    public static string ConvertToString(this NetState state) {
      switch (state) {
        case NetState.NotRegisteredNotSearching:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_NotRegisteredNotSearching);

        case NetState.RegisteredHome:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_RegisteredHome);

        case NetState.NotRegisteredSearching:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_NotRegisteredSearching);

        case NetState.Denied:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_Denied);

        case NetState.Unknown:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_Unknown);

        case NetState.RegisteredRoaming:
          return GTLocalizer.GetString(GTStringId.Caption_NetState_RegisteredRoaming);

      }
      throw new InternalException();
    }

    public static string ConvertToString(this GeoDataStatus status) {
      switch (status) {
        case GeoDataStatus.No:
          return GTLocalizer.GetString(GTStringId.Caption_GeoDataStatus_No);

        case GeoDataStatus.Valid:
          return GTLocalizer.GetString(GTStringId.Caption_GeoDataStatus_Valid);

        case GeoDataStatus.LastValid:
          return GTLocalizer.GetString(GTStringId.Caption_GeoDataStatus_LastValid);
      }

      throw new InternalException();
    }

    /// <summary>
    /// This uses the same Phr_ phrases as WorkerServiceState, so a TCP server and a worker service
    /// in the same state show identical text. Unlisted values throw the exception that
    /// GuardEx.GetDefaultSwitchEnum builds from the value.
    /// </summary>
    public static string ConvertToString(this TcpServerState state) {
      switch (state) {
        case TcpServerState.Starting:
          return GTLocalizer.GetString(GTStringId.Phr_Starting);

        case TcpServerState.Started:
          return GTLocalizer.GetString(GTStringId.Phr_Started);

        case TcpServerState.Stopping:
          return GTLocalizer.GetString(GTStringId.Phr_Stopping);

        case TcpServerState.Stopped:
          return GTLocalizer.GetString(GTStringId.Phr_Stopped);

        default:
          throw GuardEx.GetDefaultSwitchEnum(state);
      }
    }

    public static string ConvertToString(this WorkerServiceState state) {
      switch (state) {
        case WorkerServiceState.Starting:
          return GTLocalizer.GetString(GTStringId.Phr_Starting);

        case WorkerServiceState.Started:
          return GTLocalizer.GetString(GTStringId.Phr_Started);

        case WorkerServiceState.Stopping:
          return GTLocalizer.GetString(GTStringId.Phr_Stopping);

        case WorkerServiceState.Stopped:
          return GTLocalizer.GetString(GTStringId.Phr_Stopped);

        default:
          throw GuardEx.GetDefaultSwitchEnum(state);
      }
    }

    /// <summary>
    /// None gives an empty string rather than a caption, so a service that has not stopped for a
    /// reason shows nothing. Unlisted values throw DefaultSwitchException naming the enum.
    /// </summary>
    public static string ConvertToString(this WorkerServiceStopReason stopReason) {
      switch (stopReason) {
        case WorkerServiceStopReason.None:
          return string.Empty;

        case WorkerServiceStopReason.Completed:
          return GTLocalizer.GetString(GTStringId.Caption_ServiceStopReason_Completed);

        case WorkerServiceStopReason.Disable:
          return GTLocalizer.GetString(GTStringId.Caption_ServiceStopReason_Disable);

        case WorkerServiceStopReason.Cancel:
          return GTLocalizer.GetString(GTStringId.Caption_ServiceStopReason_Cancel);

        case WorkerServiceStopReason.Error:
          return GTLocalizer.GetString(GTStringId.Caption_ServiceStopReason_Error);

        default:
          throw new DefaultSwitchException("WorkerServiceStopReason");
      }
    }

    /// <summary>
    /// Only the four CCU models listed have captions. Any other DeviceType value throws
    /// InternalException.
    /// </summary>
    public static string ConvertToString(this DeviceType type) {
      switch (type) {
        case DeviceType.CCU6225:
          return GTLocalizer.GetString(GTStringId.Caption_DeviceType_CCU6225);

        case DeviceType.CCU825:
          return GTLocalizer.GetString(GTStringId.Caption_DeviceType_CCU825);

        case DeviceType.CCU422:
          return GTLocalizer.GetString(GTStringId.Caption_DeviceType_CCU422);

        case DeviceType.CCU706:
          return GTLocalizer.GetString(GTStringId.Caption_DeviceType_CCU706);
      }

      throw new InternalException();
    }

    /// <summary>
    /// TypeDescriptor.GetConverter returns the converter registered for the value's type, so the
    /// text format is set by that converter. It is not set here.
    /// </summary>
    public static string ConvertToString(this DeviceModification modification) {
      return TypeDescriptor.GetConverter(modification).ConvertToString(modification);
    }

    public static string ConvertToString(this FirmwareVersion version) {
      return TypeDescriptor.GetConverter(version).ConvertToString(version);
    }

    public static string ConvertToString(this HardwareVersion version) {
      return TypeDescriptor.GetConverter(version).ConvertToString(version);
    }

    public static string ConvertToString(this ExtBoard extBoard) {
      return TypeDescriptor.GetConverter(extBoard).ConvertToString(extBoard);
    }

    #endregion
  }
}
