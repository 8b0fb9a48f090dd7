/*
 * Puts a unit into radio silence for Command.Time. It sends GSMMUTE with the time as one byte over
 * legacy CSD, or as two-digit text over SMS. The task acts as its own primary validator and
 * ignores the reply's content once the reply has been accepted.
 */
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
internal class RadioSilenceTask : ExternalTask<RadioSilenceCommand>, IPrimaryValidator {

  /// <summary>
  /// A reply is accepted only if it starts with GSMMUTE= and hex digits followed by a carriage
  /// return. The captured packet leaves out the \r.
  /// </summary>
  private static readonly Regex regex = new Regex(@"^(?<packet>GSMMUTE=[0-9a-fA-F]+)\r");

  public RadioSilenceTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  protected override IPrimaryValidator GetDefaultPrimaryValidator() => this;

  protected override string GetCsdDataLegacy(out bool checksum) {
    checksum = true;
    // The time is cast to int and then to byte, so values above 255 wrap in the default unchecked
    // context; for example, 300 becomes 44.
    return "GSMMUTE=" + MiscUtils.ArrayToString(new byte[] { (byte) (int) Command.Time });
  }

  protected override byte[] GetCsdDataBinary() => throw new InternalException();

  /// <summary>
  /// "d2" pads the number to two digits, so 5 gives "GSMMUTE 05M".
  /// </summary>
  protected override string GetSmsDataLegacy() => "GSMMUTE " + ((int) Command.Time).ToString("d2") + "M";

  protected override byte[] GetSmsDataBinary() => throw new InternalException();

  protected override Task HandleIncomingCsdPacketAsync(string packet, CancellationToken ct) => Task.CompletedTask;

  bool IPrimaryValidator.ValidateData(string data, out string result) {
    result = null;
    Match match = regex.Match(data);
    if (!match.Success)
      return false;
    result = match.Result("${packet}");
    return true;
  }

}

}
