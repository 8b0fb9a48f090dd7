/*
 * Requests the unit's current location. The static Core builders are public so RequestTrackTask
 * can reuse the same packets. The legacy CSD request is plain GPSPOINT and is sent with the
 * checksum flag off.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class RequestLocationTask : ExternalTask<RequestLocationCommand> {

  public RequestLocationTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  public static string GetCsdDataLegacyCore(out bool checksum) {
    checksum = false;
    return "GPSPOINT";
  }

  public static byte[] GetCsdDataBinaryCore() => MessageHelper.GpsPointReq;

  protected override string GetCsdDataLegacy(out bool checksum) => GetCsdDataLegacyCore(out checksum);

  protected override byte[] GetCsdDataBinary() => GetCsdDataBinaryCore();

  protected override string GetSmsDataLegacy() => "GPSSMS ?";

  protected override byte[] GetSmsDataBinary() => GetCsdDataBinary();

}

}
