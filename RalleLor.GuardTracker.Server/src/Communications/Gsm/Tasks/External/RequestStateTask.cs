/*
 * Requests the unit's system state: SYSINFO over legacy CSD, a binary SysInfo request, or TEST by
 * SMS. ControlOutputsTask calls the static Core methods in its state-read phase, so a change here
 * affects both tasks.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class RequestStateTask : ExternalTask<RequestStateCommand> {

  public RequestStateTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) {}

  public static string GetCsdDataLegacyCore(out bool checksum) {
    checksum = false;
    return "SYSINFO";
  }

  public static byte[] GetCsdDataBinaryCore() => MessageHelper.SysInfoReq;

  /// <summary>
  /// No parser array is supplied for the reply.
  /// </summary>
  public static CsdParser[] GetCsdParsersCore() => null;

  protected override string GetSmsDataLegacy() => "TEST";

  protected override byte[] GetSmsDataBinary() => GetCsdDataBinary();

  protected override string GetCsdDataLegacy(out bool checksum) => GetCsdDataLegacyCore(out checksum);

  protected override byte[] GetCsdDataBinary() => GetCsdDataBinaryCore();

  protected override CsdParser[] GetCsdParsers() => GetCsdParsersCore();

}

}
