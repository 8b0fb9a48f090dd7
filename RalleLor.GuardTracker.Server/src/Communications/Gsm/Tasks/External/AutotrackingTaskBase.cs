/*
 * Encodes autotracking settings for legacy CSD as GPSTRACK= followed by two bytes. Each byte is
 * the OR of two helper bytes that use separate bit ranges of the command. Binary forms throw, and
 * derived tasks supply only the SMS text, which GetOnOffText builds from the on/off state and the
 * transport.
 */
using System;
using System.Collections;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal abstract class AutotrackingTaskBase<T> : ExternalTask<T> where T : AutotrackingCommandBase {

  public AutotrackingTaskBase(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) {}

  protected override string GetCsdDataLegacy(out bool checksum) {
    checksum = true;
    // Bits 6–7 hold the time unit and bits 0–5 the period value, so the two can be ORed without
    // overlap. For example, Hours with value 15 gives 0x40 | 0x0F = 0x4F.
    byte b1 = (byte) (GetTimeUnitsByte() | GetValueByte());
    // Action uses bits 2–3 and transport uses bits 0–1. For example, Enable true with GPRS gives
    // 0x08 | 0x01 = 0x09.
    byte b2 = (byte) (GetActionByte() | GetTransportByte());
    return "GPSTRACK=" + MiscUtils.ArrayToString(new byte[] {b1}) + MiscUtils.ArrayToString(new byte[] {b2});
  }

  protected override byte[] GetCsdDataBinary() => throw new InternalException();

  protected override byte[] GetSmsDataBinary() => throw new InternalException();

  /// <summary>
  /// BitArray.CopyTo puts bit index 0 in the lowest bit of the byte. So a null period gives 0xC0,
  /// minutes 0x00, hours 0x40 and days 0x80.
  /// </summary>
  private byte GetTimeUnitsByte() {
    BitArray bits = new BitArray(8);
    if (Command.Period == null) {
      bits.Set(6, true);
      bits.Set(7, true);
    }
    else if (Command.Period.TimeUnits == TimeUnits.Minutes) {
      bits.Set(6, false);
      bits.Set(7, false);
    }
    else if (Command.Period.TimeUnits == TimeUnits.Hours) {
      bits.Set(6, true);
      bits.Set(7, false);
    }
    else if (Command.Period.TimeUnits == TimeUnits.Days) {
      bits.Set(6, false);
      bits.Set(7, true);
    }
    else {
      throw new InternalException();
    }
    byte[] array = new byte[1];
    bits.CopyTo(array, 0);
    return array[0];
  }

  private byte GetValueByte() {
    // Only the low six bits are kept, so the value stays in 0–63; for example, 70 becomes 6. A
    // null period gives 0.
    return Command.Period == null ? (byte) 0 : (byte) (Command.Period.Value & 0x3F);
  }

  private byte GetActionByte() {
    BitArray bits = new BitArray(8);
    if (!Command.Enable.HasValue) {
      bits[2] = false;
      bits[3] = false;
    }
    else if (Command.Enable.Value) {
      bits[2] = false;
      bits[3] = true;
    }
    else {
      bits[2] = true;
      bits[3] = false;
    }
    byte[] array = new byte[1];
    bits.CopyTo(array, 0);
    return array[0];
  }

  private byte GetTransportByte() {
    BitArray bits = new BitArray(8);
    if (!Command.Transport.HasValue) {
      bits[0] = false;
      bits[1] = false;
    }
    else if (Command.Transport.Value == Transport.GSM) {
      bits[0] = false;
      bits[1] = true;
    }
    else if (Command.Transport.Value == Transport.GPRS) {
      bits[0] = true;
      bits[1] = false;
    }
    else {
      throw new InternalException();
    }
    byte[] array = new byte[1];
    bits.CopyTo(array, 0);
    return array[0];
  }

  /// <summary>
  /// Only GSM and GPRS have a text; any other transport throws.
  /// </summary>
  protected static string GetOnOffText(bool enable, Transport transport) {
    switch (transport) {
    case Transport.GSM:
      return enable ? "GPSSMS ON !" : "GPSSMS OFF !";
    case Transport.GPRS:
      return enable ? "GPSMOD ON !" : "GPSMOD OFF !";
    default:
      throw new InternalException();
    }
  }

}

}
