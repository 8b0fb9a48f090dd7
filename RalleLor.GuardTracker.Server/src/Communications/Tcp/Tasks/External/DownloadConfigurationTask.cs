/*
 * Reads a device's configuration block in pieces and passes the whole block to the channel. The
 * password is checked first. Then SendCfgRdCmdAsync requests a block size of 1536 bytes at an
 * offset equal to the bytes already collected, appends each packet to the accumulator, and calls
 * itself until a packet is flagged last. The joined bytes are parsed against the expected length
 * before being forwarded. Progress is reported as collected bytes over ConfigurationBlockLength.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using NLog;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal class DownloadConfigurationTask : ExternalTask<DownloadConfigurationCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private const ushort blockSize = 1536;
    /// <summary>
    /// This is the expected total length taken from the command and the divisor for progress. A
    /// zero makes the ratio NaN or infinity.
    /// </summary>
    private readonly int totalBytes;
    private List<byte> accumulator;

    public DownloadConfigurationTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) 
      : base(commandData, channel)
    {
      totalBytes = Command.ConfigurationBlockLength;
    }

    protected override Logger Logger
    {
      get { return _logger; }
    }

    protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
    {
      Logger.Trace("");
      // Reset on each run so the first read's offset is 0 and progress starts at 0.
      accumulator = new List<byte>();
      UpdateProgress();
      return SendCheckPasswordCmdAsync(ct);
    }

    private async Task<TaskResult> SendCheckPasswordCmdAsync(CancellationToken ct)
    {
      Logger.Trace("");
      byte[] message = MessageHelper.GetCheckPasswordCmd(Command.Password);
      ReadResult readResult = await SendMessageAsync(message, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (MessageHelper.IsReturnCodeOk(readResult.Data))
        return await SendCfgRdCmdAsync(ct);

      return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> SendCfgRdCmdAsync(CancellationToken ct)
    {
      Logger.Trace("");
      // The offset is the count of bytes already received. For example, after three 1536-byte
      // packets the next request starts at 4608.
      byte[] message = MessageHelper.GetCfgRdCmd((uint)accumulator.Count, blockSize);
      ReadResult readResult = await SendMessageAsync(message, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (!MessageHelper.IsCfgPack(readResult.Data))
        return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);

      bool last;
      byte[] data = MessageHelper.GetCfgPackData(readResult.Data, out last);
      accumulator.AddRange(data);

      if (last)
      {
        byte[] dataToParse = accumulator.ToArray();
        // The parse result is only checked for null. On success the raw bytes, not the parsed
        // info, are forwarded.
        ConfigurationDataInfo info = ConfigurationDataParser.TryParse(dataToParse, Command.ConfigurationBlockLength);
        if (info == null)
        {
          Logger.Warn(ByteArrayFormatter.Instance, "configuration data parse error, data = {0}", dataToParse);
          return TaskResult.GetFailed(this, TaskFailedReason.ParseDataError);
        }

        await Channel.OnConfigurationReceivedAsync(new TcpMessage(dataToParse, 
          readResult.Encrypted, Channel.ProtoStrategy.IsRelayProto), ct);
        UpdateProgress();
        return TaskResult.GetOk(this);
      }

      UpdateProgress();
      return await SendCfgRdCmdAsync(ct);
    }

    private void UpdateProgress()
    {
      CommandData.SetCommandStateProgress((double)accumulator.Count / totalBytes);
    }
  }
}
