/*
 * Turns the registrator off: legacy CSD sends GPSREG= with one bitfield byte, legacy SMS sends
 * fixed text, and both binary forms throw.
 */
using System.Collections;

using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class DisableRegistratorTask : ExternalTask<DisableRegistratorCommand> {

  public DisableRegistratorTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) {}

  protected override string GetCsdDataLegacy(out bool checksum) {
    checksum = true;
    BitArray bits = new BitArray(8);
    // Bits 7 and 6 are cleared and no other bit is set, so the byte sent is zero.
    bits[7] = false;
    bits[6] = false;
    byte[] buffer = new byte[1];
    bits.CopyTo(buffer, 0);
    return "GPSREG=" + MiscUtils.ArrayToString(buffer);
  }

  protected override byte[] GetCsdDataBinary() => throw new InternalException();

  protected override string GetSmsDataLegacy() => "REG OFF GPSSMS ?";

  protected override byte[] GetSmsDataBinary() => throw new InternalException();

}

}
