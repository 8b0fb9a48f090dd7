/*
 * Builds the disarm command in legacy and binary form for CSD and SMS, and picks the CSD reply
 * parser by protocol family. It matches the arm task except for the data it sends.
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
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
internal class DisarmUnitTask : ExternalTask<DisarmUnitCommand> {

  public DisarmUnitTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  protected override string GetCsdDataLegacy(out bool checksum) {
    checksum = true;
    // Same CONTROL= prefix as arming, but the second byte is 0x80 instead of 0x40.
    return string.Format("{0}{1}", "CONTROL=", MiscUtils.ArrayToString(new byte[2] { 0x00, 0x80 }));
  }

  protected override byte[] GetCsdDataBinary() => MessageHelper.DisarmUnit;

  protected override string GetSmsDataLegacy() => "DISARM !";

  protected override byte[] GetSmsDataBinary() => GetCsdDataBinary();

  protected override CsdParser[] GetCsdParsers() {
    // Legacy is tested first, so a device with both families gets the arm/disarm state parser. A
    // binary-only device gets the info parser, and any other device throws.
    if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return new CsdParser[1] { new CsdChangeArmDisarmStateParser() };
    else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return new CsdParser[1] { new CsdInfoParser() };
    else
      throw new InternalException();
  }

}

}
