/*
 * Builds the arm command in legacy and binary form for CSD and SMS, and picks the parser for the
 * CSD reply by the device's protocol family. The base task calls these overrides when it sends the
 * command.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Parsing.FamilyLegacy;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
internal class ArmUnitTask : ExternalTask<ArmUnitCommand> {

  public ArmUnitTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  protected override string GetCsdDataLegacy(out bool checksum) {
    checksum = true;
    // The legacy CSD packet is CONTROL= followed by these two bytes as MiscUtils.ArrayToString
    // renders them. Disarming uses the same prefix with a different second byte.
    return string.Format("{0}{1}", "CONTROL=", MiscUtils.ArrayToString(new byte[2] { 0x00, 0x40 }));
  }

  protected override byte[] GetCsdDataBinary() => MessageHelper.ArmUnit;

  protected override string GetSmsDataLegacy() => "ARM !";

  protected override byte[] GetSmsDataBinary() => GetCsdDataBinary();

  protected override CsdParser[] GetCsdParsers() {
    // Legacy is tested first, so a device that reports both families gets the legacy parser. A
    // device with neither family throws.
    if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return new CsdParser[1] { new CsdChangeArmDisarmStateParser() };
    else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return new CsdParser[1] { new CsdInfoParser() };
    else
      throw new InternalException();
  }

}

}
