/*
 * Downloads a unit's stored track point by point over CSD, and can fetch its current location
 * afterwards. DoActionCsdCoreAsync may first send a track limit and read back the limit the unit
 * accepted. It then requests points repeatedly and passes each to HandleIncomingCsdPacketAsync.
 * This stops at an end marker, at the limit, after three failures in a row, when the link drops,
 * or on cancellation. Every packet builder, validator and end test branches on protocol family,
 * testing legacy before binary and throwing for neither.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Parsing.FamilyLegacy;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class RequestTrackTask : ExternalTask<RequestTrackCommand> {

  /// <summary>
  /// A legacy limit reply must start with GPSWAY=, four hex digits and two more characters,
  /// followed by a carriage return.
  /// </summary>
  private static readonly Regex regexTrackLimit = new Regex(@"^(?<packet>GPSWAY=[0-9a-fA-F]{4}..)\r");
  /// <summary>
  /// In the legacy family, the end of the track is a reply that starts with GPSWAY END.
  /// </summary>
  private static readonly Regex regexTrackEnd   = new Regex(@"^(?<packet>GPSWAY END)");

  /// <summary>
  /// Created once per task and exposed through the GeoPointCollector override.
  /// </summary>
  private readonly GeoPointCollector geoPointCollector;

  public RequestTrackTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) {
    geoPointCollector = new GeoPointCollector();
  }

  public override GeoPointCollector GeoPointCollector => geoPointCollector;

  protected override string GetCsdDataLegacy(out bool checksum) => RequestLocationTask.GetCsdDataLegacyCore(out checksum);

  protected override byte[] GetCsdDataBinary() => RequestLocationTask.GetCsdDataBinaryCore();

  protected override string GetSmsDataLegacy() => throw new InternalException();

  protected override byte[] GetSmsDataBinary() => throw new InternalException();

  protected override async Task<bool> DoActionCsdCoreAsync(CancellationToken ct) {
    ushort actualTrackLimit = 0;
    // A limit of zero means no limit, so nothing is sent and points are read until the end marker.
    if (Command.TrackLimit > 0) {
      Tuple<bool, ushort> result = await SendTrackLimitAsync(ct);
      if (!result.Item1)
        return false;
      actualTrackLimit = result.Item2;
    }
    // If a limit was requested but the unit answered 0, the track request is skipped and control
    // goes straight to the optional location step.
    if ((Command.TrackLimit == 0) || (actualTrackLimit > 0)) {
      if (!await RequestTrackAsync(actualTrackLimit, ct))
        return false;
    }
    if (Command.RequestLocation)
      return await base.DoActionCsdCoreAsync(ct);
    else
      return true;
  }

  private async Task<Tuple<bool, ushort>> SendTrackLimitAsync(CancellationToken ct) {
    ushort actualTrackLimit = 0;
    IPrimaryValidator validator = CreateTrackLimitValidator(Unit);
    string packet = CreateTrackLimitCsdPacket(Unit);
    // Sends up to three times and stops early if the CSD link drops. A reply that arrives but
    // cannot be read as a limit fails at once, with no retry.
    for (int i = 0; i < 3; i++) {
      if (!CsdOnline)
        break;
      Tuple<bool, string> result = await Modem.SendDataAsync(packet, validator, ct);
      if (result.Item1) {
        if (!GetActualTrackLimit(Unit, result.Item2, out actualTrackLimit))
          return new Tuple<bool, ushort>(false, actualTrackLimit);
        return new Tuple<bool, ushort>(true, actualTrackLimit);
      }
    }
    return new Tuple<bool, ushort>(false, actualTrackLimit);
  }

  private IPrimaryValidator CreateTrackLimitValidator(IUnit unit) {
    if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return new RegexBasePrimaryValidator(null, regexTrackLimit, true);
    else if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return new CsdInfoParser();
    else
      throw new InternalException();
  }

  private string CreateTrackLimitCsdPacket(IUnit unit) {
    if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return WrapCsdDataLegacy("GPSWAY=" + Command.TrackLimit.ToString("X4"), true);
    else if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary)) {
      byte[] data = MessageHelper.GetGPSWayCutCmd(Command.TrackLimit);
      return TaskBase.WrapCsdDataBinary(data);
    }
    else
      throw new InternalException();
  }

  private bool GetActualTrackLimit(IUnit unit, string data, out ushort value) {
    if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy)) {
      // Reads the four characters after the first '=' as hex, so GPSWAY=0064 gives 100.
      value = ushort.Parse(data.Substring(data.IndexOf('=') + 1, 4), System.Globalization.NumberStyles.HexNumber);
      return true;
    }
    if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary)) {
      value = 0;
      // The reply text is turned back into bytes with the modem's encoding and unpacked with the
      // license. A message of any other type returns false.
      byte[] dataBytes = GsmModem.DataEncoding.GetBytes(data);
      byte[] packet = Parsing.FamilyBinary.RawPacket.Unpack(dataBytes, Modem.LicenseManager.License);
      if (!MessageHelper.IsGPSWayCutResult(packet))
        return false;
      if (!MessageHelper.GetGPSWayCutResultValue(packet, out value))
        return false;
      return true;
    }
    throw new InternalException();
  }

  private async Task<bool> RequestTrackAsync(ushort trackLimit, CancellationToken ct) {
    IPrimaryValidator validator = CreateRequestTrackPointValidator();
    string packet = CreateRequestTrackPointPacket(Unit);
    int errorsCount = 0;
    int receivedPointsCount = 0;
    // Each success resets errorsCount, so it counts only consecutive failures. A dropped link or a
    // cancelling task also ends the loop with false.
    while ((errorsCount < 3) && CsdOnline) {
      if (Cancelling)
        return false;
      Tuple<bool, string> result = await Modem.SendDataAsync(packet, validator, ct);
      if (result.Item1) {
        errorsCount = 0;
        if (IsTrackEnd(result.Item2))
          return true;
        // Only real points are counted, not the end marker. With a limit set, the method returns
        // true once that many points have been handled.
        receivedPointsCount++;
        await HandleIncomingCsdPacketAsync(result.Item2, ct);
        if ((trackLimit > 0) && (trackLimit == receivedPointsCount))
          return true;
      }
      else
        errorsCount++;
    }
    return false;
  }

  private IPrimaryValidator CreateRequestTrackPointValidator() {
    // Legacy combines the default validator with the end-of-track regex. Binary uses the default
    // validator alone, and IsTrackEnd tells the end apart afterwards.
    if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return new RegexBasePrimaryValidator(GetDefaultPrimaryValidator(), regexTrackEnd, false);
    else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return GetDefaultPrimaryValidator();
    else
      throw new InternalException();
  }

  private static string CreateRequestTrackPointPacket(IUnit unit) {
    if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return "GPSWAY?\r";
    else if (unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return WrapCsdDataBinary(MessageHelper.GPSWayPointReq);
    else
      throw new InternalException();
  }

  private bool IsTrackEnd(string data) {
    if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return regexTrackEnd.IsMatch(data);
    if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary)) {
      // In the binary family, the end of the track is any reply that does not parse into
      // CsdIncomingInfo carrying GeoInfo.
      CsdInfoParser parser = new CsdInfoParser();
      CsdIncomingInfo info = ParseHelper.ParseCsd(data, new Parser[1] { parser }, Unit, Modem.LicenseManager.License, ConnectionDirection) as CsdIncomingInfo;
      return (info == null) || (info.GeoInfo == null);
    }
    else
      throw new InternalException();
  }

}

}
