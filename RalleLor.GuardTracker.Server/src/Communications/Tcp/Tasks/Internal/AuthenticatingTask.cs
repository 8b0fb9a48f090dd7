/*
 * Runs the connection handshake and decides whether the device may stay connected. It reads the
 * first message and branches on protocol. The plain chain expects a ping, asks for the ping period
 * and device info, checks licence and authentication, sets up crypto keys and acknowledges. The
 * relay chain expects a hello, checks the licence, sets up keys, sends an auth request with the
 * challenge, switches on outgoing encryption and writes an auth accept. Each unexpected reply or
 * failed check ends with a failed-disconnect result.
 */
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
  internal class AuthenticatingTask : TaskBase
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public AuthenticatingTask(ITaskTcpChannel channel)
      : base(channel)
    {
    }

    public override TcpTaskType TaskType
    {
      get { return TcpTaskType.Authenticating; }
    }

    protected override Logger Logger
    {
      get { return _logger; }
    }

    public override byte DialogId
    {
      // Uses dialog id 0x80, distinct from the 0x00 of external tasks.
      get { return 0x80; }
    }

    protected override bool CanDispatchMessages
    {
      get { return false; }
    }

    protected override bool DisconnectOnDeviceErrors
    {
      get { return true; }
    }

    protected override Task OnStoppedAsync()
    {
      // Each end path (stop, cancel, error) pushes the IMEI for logging, and does nothing while
      // ChannelId is null.
      Channel.ChannelId?.NLogPushIMEI();
      return base.OnStoppedAsync();
    }

    protected override void OnCancelled()
    {
      Channel.ChannelId?.NLogPushIMEI();
      base.OnCancelled();
    }

    protected override Task OnErrorAsync(Exception ex, CancellationToken ct)
    {
      Channel.ChannelId?.NLogPushIMEI();
      return base.OnErrorAsync(ex, ct);
    }

    protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
    {
      Logger.Trace("");
      return ReadFirstMessageAsync(ct);
    }

    /// <summary>
    /// Virtual: an override can supply the first message another way and pass it on to
    /// ReadFirstMessageEndedAsync.
    /// </summary>
    protected virtual async Task<TaskResult> ReadFirstMessageAsync(CancellationToken ct)
    {
      Logger.Trace("");
      ReadResult readeResult = await ReadMessageAsync(ct);
      if (readeResult.IsFinished)
        return readeResult.TaskResult;

      return await ReadFirstMessageEndedAsync(readeResult, ct);
    }

    protected Task<TaskResult> ReadFirstMessageEndedAsync(ReadResult result, CancellationToken ct)
    {
      Logger.Trace("");
      if (Channel.ProtoStrategy.IsRelayProto)
        return ReadHelloEndedAsync(result, ct);

      return ReadInitialPingEndedAsync(result, ct);
    }

    private Task<TaskResult> ReadInitialPingEndedAsync(ReadResult result, CancellationToken ct)
    {
      Logger.Trace("");
      if (MessageHelper.IsPing(result.Data))
        return RequestPingPeriodAsync(ct);

      // On the plain protocol, a first message other than a ping disconnects.
      return Task.FromResult(TaskResult.GetFailedDisconnect(
        this, TaskFailedReason.UnexpectedMessage));
    }

    private async Task<TaskResult> RequestPingPeriodAsync(CancellationToken ct)
    {
      Logger.Trace("");
      ReadResult readResult = await SendMessageAsync(
        MessageHelper.PingPeriodReq, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (MessageHelper.IsPingPeriod(readResult.Data))
      {
        // The ping period is handed over synchronously before device info is requested.
        Channel.OnPingPeriodReceived(TcpMessage.GetFromReadResult(readResult,
          Channel.ProtoStrategy.IsRelayProto));

        return await RequestDeviceInfoAsync(ct);
      }

      return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> RequestDeviceInfoAsync(CancellationToken ct)
    {
      Logger.Trace("");
      ReadResult readResult = await SendMessageAsync(
        MessageHelper.DeviceInfoReq, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (MessageHelper.IsDeviceInfo(readResult.Data))
      {
        await Channel.OnAuthReceivedAsync(TcpMessage.GetFromReadResult(readResult,
          Channel.ProtoStrategy.IsRelayProto), ct);

        // If either flag is false after the device info is handed over, the task forces a
        // disconnect before any crypto keys are initialized.
        if (!Channel.IsLicensed || !Channel.IsAuthenticated)
          return TaskResult.GetFailedDisconnect(this, TaskFailedReason.DisconnectForced);

        // Keys come from Channel.Key and are set up before the acknowledgement is sent. A
        // relay-connection-state task is queued only when the channel id reports that support.
        Channel.ProtoStrategy.InitCryptoKeys(Channel.Key);
        if (Channel.ChannelId.RelayConnSupport)
          Channel.EnqueueNextTask(TcpTaskType.GetRelayConnectionState);

        return await SendDeviceInfoAckAsync(ct);
      }

      return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> SendDeviceInfoAckAsync(CancellationToken ct)
    {
      Logger.Trace("");
      ReadResult readResult = await SendMessageAsync(MessageHelper.DeviceInfoAck, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      // The handshake succeeds only when the device answers the acknowledgement with an OK return
      // code.
      if (MessageHelper.IsReturnCodeOk(readResult.Data))
        return TaskResult.GetOk(this);

      return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> ReadHelloEndedAsync(ReadResult result, CancellationToken ct)
    {
      Logger.Trace("");
      if (RelayProtoHelper.IsHelloMessage(result.Data))
      {
        await Channel.OnHelloReceivedAsync(TcpMessage.GetFromReadResult(result,
          Channel.ProtoStrategy.IsRelayProto), ct);

        // The relay chain checks only the licence here; authentication is checked after the auth
        // response.
        if (!Channel.IsLicensed)
          return TaskResult.GetFailedDisconnect(this, TaskFailedReason.DisconnectForced);

        Channel.ProtoStrategy.InitCryptoKeys(Channel.Key);
        return await SendAuthReqAsync(ct);
      }

      return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> SendAuthReqAsync(CancellationToken ct)
    {
      Logger.Trace("");
      // The challenge comes from the protocol strategy, whose keys were just initialized from
      // Channel.Key.
      byte[] authReq = RelayProtoHelper.GetAuthReqMessage(
        240, Channel.ProtoStrategy.Challenge);
      ReadResult readResult = await SendMessageAsync(authReq, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (RelayProtoHelper.IsAuthRespMessage(readResult.Data))
      {
        //Отправленное сообщения нужно шифровать
        Channel.ProtoStrategy.EncryptOutgoingData = true;
        // Encryption is switched on before the response is processed, so the auth accept written
        // below goes out with EncryptOutgoingData already true.
        await Channel.OnAuthReceivedAsync(TcpMessage.GetFromReadResult(readResult,
          Channel.ProtoStrategy.IsRelayProto), ct);

        if (!Channel.IsAuthenticated)
          return TaskResult.GetFailedDisconnect(this, TaskFailedReason.DisconnectForced);

        // A state request without logging is queued first, then the relay-connection-state request
        // when supported.
        Channel.EnqueueNextTask(TcpTaskType.GetStateNoLog);
        if (Channel.ChannelId.RelayConnSupport)
          Channel.EnqueueNextTask(TcpTaskType.GetRelayConnectionState);

        return await WriteAuthAcceptAsync(ct);
      }

      return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> WriteAuthAcceptAsync(
      CancellationToken ct)
    {
      Logger.Trace("");
      byte[] authAccept = RelayProtoHelper.GetAuthAcceptMessage();
      // The accept is only written, with no reply awaited, so the handshake ends once the write
      // completes.
      WriteResult writeResult = await WriteMessageAsync(authAccept, ct);
      if (writeResult.IsFinished)
        return writeResult.TaskResult;

      return TaskResult.GetOk(this);
    }
  }
}
