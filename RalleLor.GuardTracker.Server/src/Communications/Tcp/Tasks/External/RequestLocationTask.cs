/*
 * Requests the device's current location in a single send-and-check exchange from SimpleSendTask.
 * On the relay protocol it sends a get-location message with the DialogId and expects a location
 * reply. Otherwise it sends the fixed GpsPointReq and expects a GPS point.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal class RequestLocationTask : SimpleSendTask<RequestLocationCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public RequestLocationTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
      : base(commandData, channel)
    {
    }

    protected override Logger Logger
    {
      get { return _logger; }
    }

    protected override byte[] Message
    {
      get
      {
        if (Channel.ProtoStrategy.IsRelayProto)
          return RelayProtoHelper.GetGetLocationMessage(DialogId);

        return MessageHelper.GpsPointReq;
      }
    }

    /// <summary>
    /// Returns true only when the helper for the channel's protocol recognizes the reply type.
    /// </summary>
    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsLocationMessage(data);

      return MessageHelper.IsGpsPoint(data);
    }
  }
}
