/*
 * Switches a unit's outputs on and off, and can read the unit state back over the same CSD
 * session. DoActionCsdCoreAsync runs the base exchange twice: first with the control packet, then
 * after a pause with csdRequestStatePhase set. In that second run the packet and parser overrides
 * hand off to RequestStateTask's static builders. Begin clears the flag so every run starts in the
 * control phase.
 */
using System;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Parsing.FamilyLegacy;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class ControlOutputsTask : ExternalTask<ControlOutputsCommand> {

  /// <summary>
  /// True only during the second exchange, the state request; every CSD override checks it first.
  /// </summary>
  private bool csdRequestStatePhase;

  public ControlOutputsTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) {}

  protected override string GetCsdDataLegacy(out bool checksum) {
    if (csdRequestStatePhase)
      return RequestStateTask.GetCsdDataLegacyCore(out checksum);
    checksum = true;
    // Fourteen bits give two bits per output, so outputs 1 to 7 fit in the two-byte buffer. A
    // higher output number indexes past the BitArray, which then throws.
    BitArray bits = new BitArray(14);
    IOutput[] outs1 = GetOutputsOn();
    if (outs1 != null)
      Array.ForEach(outs1, delegate(IOutput output) { FillOutputAction(bits, output, true); });
    // Off outputs are applied after on outputs, so a number that appears in both lists ends up
    // off.
    IOutput[] outs2 = GetOutputsOff();
    if (outs2 != null)
      Array.ForEach(outs2, delegate(IOutput output) { FillOutputAction(bits, output, false); });
    byte[] buffer = new byte[2];
    bits.CopyTo(buffer, 0);
    return "CONTROL=" + MiscUtils.ArrayToString(buffer);
  }

  protected override byte[] GetCsdDataBinary() {
    if (csdRequestStatePhase)
      return RequestStateTask.GetCsdDataBinaryCore();
    return MessageHelper.GetOutsStateCmd(Command.OutputNumbersOn, Command.OutputNumbersOff);
  }

  /// <summary>
  /// Each output adds its SMS identifier with 1 for on or 0 for off, and the text ends with " !".
  /// </summary>
  protected override string GetSmsDataLegacy() {
    string result = string.Empty;
    IOutput[] outs1 = GetOutputsOn();
    if (outs1 != null)
      foreach (IOutput o in outs1) {
        string cmd = StringUtils.ConcatStrings(" ", o.SmsIdentifier, "1");
        result = StringUtils.ConcatStrings(" ", result, cmd);
      }
    IOutput[] outs2 = GetOutputsOff();
    if (outs2 != null)
      foreach (IOutput o in outs2) {
        string cmd = StringUtils.ConcatStrings(" ", o.SmsIdentifier, "0");
        result = StringUtils.ConcatStrings(" ", result, cmd);
      }
    result += " !";
    return result;
  }

  protected override byte[] GetSmsDataBinary() => GetCsdDataBinary();

  protected override CsdParser[] GetCsdParsers() {
    if (csdRequestStatePhase)
      return RequestStateTask.GetCsdParsersCore();
    else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Legacy))
      return new CsdParser[1] { new CsdControlOutputsParser() };
    else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
      return new CsdParser[1] { new CsdInfoParser() };
    else
      throw new InternalException();
  }

  protected override void Begin() {
    csdRequestStatePhase = false;
    base.Begin();
  }

  protected override async Task<bool> DoActionCsdCoreAsync(CancellationToken ct) {
    bool res = await base.DoActionCsdCoreAsync(ct);
    if (!Command.RequestState || !res)
      return res;
    // The delay honours the token, so cancellation throws here before any state request is sent.
    // The flag must be set before the second base call so that call builds the state packet.
    await Task.Delay(2000, ct);
    csdRequestStatePhase = true;
    return await base.DoActionCsdCoreAsync(ct);
  }

  private IOutput[] GetOutputsOn() => Unit.Device.GetOutputsByNumbers(Command.OutputNumbersOn);

  private IOutput[] GetOutputsOff() => Unit.Device.GetOutputsByNumbers(Command.OutputNumbersOff);

  private void FillOutputAction(BitArray bits, IOutput output, bool value) {
    // Output n uses bits 2(n-1) and 2(n-1)+1: the first is set for on and the second for off. For
    // example, output 3 on sets bit 4 and clears bit 5.
    int index = (output.Number-1) * 2;
    bits[index] = value;
    bits[index+1] = !value;
  }
}

}
