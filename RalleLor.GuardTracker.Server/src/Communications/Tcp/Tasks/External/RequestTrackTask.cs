/*
 * Reads a device's stored track over TCP and, if asked, its current position, passing every
 * received point to the channel. DoActionAsync picks one of two message flows by the channel's
 * protocol: the standard flow (GPS way cut, way point and point requests) or the relay flow (cut
 * location log, log location and get location messages). Both flows have the same shape. An
 * optional cut step gets the number of stored points to read, the points are fetched one by one
 * into the GeoPointCollector, and an optional last request fetches the current location. Finalize
 * hands the collected points to the channel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    internal class RequestTrackTask : ExternalTask<Common.Commands.Remote.RequestTrackCommand>
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Receives the track points passed to Channel.OnMessageReceivedAsync; the current location
        /// is passed with a null collector and so is kept out of it.
        /// </summary>
        private readonly GeoPointCollector geoPointCollector = new GeoPointCollector();

        /// <summary>
        /// Points read so far in the standard flow; they are compared with trackPointsCountLimit,
        /// where null means read until the device reports none left.
        /// </summary>
        private int receivedTrackPointsCount;
        private int? trackPointsCountLimit;

        public RequestTrackTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) : base(commandData, channel)
        {
        }

        protected override NLog.Logger Logger => _logger;
        public override GeoPointCollector GeoPointCollector => geoPointCollector;

        protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            return Channel.ProtoStrategy.IsRelayProto
                ? SendCutLocationLogCmdAsync(ct)
                : SendGPSWayCutCmdAsync(ct);
        }

        protected override void Finalize(TaskResult taskResult)
        {
            Logger.Trace(string.Empty);

            // Hands the collected points to the channel before base finalization runs.
            Channel.FinalizeGeoPointCollector(geoPointCollector);
            base.Finalize(taskResult);
        }

        #region Standard GTR-29 proto

        private async Task<TaskResult> SendGPSWayCutCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // With TrackLimit above zero, a cut command carrying TrackLimit is sent and the count
            // in the reply, not TrackLimit, becomes the read limit. For example, TrackLimit 50
            // with a reply of 12 gives trackPointsCountLimit 12. A reply of 0 skips the point
            // reads. With TrackLimit 0 or less, no cut is sent and points are read with no limit.
            if (Command.TrackLimit > 0)
            {
                Logger.Trace("Send GPSWayCutCmd: Count = {0}", Command.TrackLimit);
                byte[] message = MessageHelper.GetGPSWayCutCmd(Command.TrackLimit);
                ReadResult readResult = await SendMessageAsync(message, ct);
                // When IsFinished is set, the TaskResult carried by the read is returned unchanged
                // and the flow stops; every later send repeats this check.
                if (readResult.IsFinished) return readResult.TaskResult;
                if (!MessageHelper.IsGPSWayCutResult(readResult.Data))
                    return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
                ushort count;
                if (!MessageHelper.GetGPSWayCutResultValue(readResult.Data, out count))
                    return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
                Logger.Trace("Registrator points count = {0}", count);
                if (count == 0) return await SendGpsPointReqAsync(ct);
                trackPointsCountLimit = count;
                return await SendGPSWayPointReqAsync(ct);
            }

            return await SendGPSWayPointReqAsync(ct);
        }

        private async Task<TaskResult> SendGPSWayPointReqAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Each call requests one point and recurses for the next, so a long track is read as a
            // chain of nested awaited calls.
            byte[] message = MessageHelper.GPSWayPointReq;
            ReadResult readResult = await SendMessageAsync(message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsGpsWayPoint(readResult.Data))
            {
                Logger.Trace("IsGpsWayPoint = false");
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            }

            // Byte 1 of the reply is the status: 0 carries a point, 1 means the store is empty,
            // and any other value ends the task as RegistratorError.
            byte status = readResult.Data[1];
            if (status == 0)
            {
                // track point received
                receivedTrackPointsCount++;
                Logger.Trace("Track point received, count = {0}", receivedTrackPointsCount);

                // false here and true in the relay flow, matching the protocol DoActionAsync
                // chose.
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, false), GeoPointCollector, ct);
                if (!trackPointsCountLimit.HasValue) return await SendGPSWayPointReqAsync(ct);
                // With a limit of 3, after the third point receivedTrackPointsCount is 3, so 3 < 3
                // fails and the flow moves on to the current-location request.
                if (receivedTrackPointsCount < trackPointsCountLimit.Value) return await SendGPSWayPointReqAsync(ct);
                Logger.Trace("Track points count limit reached");
                return await SendGpsPointReqAsync(ct);
            }

            if (status == 1)
            {
                // track garbage empty
                Logger.Trace("No more points in registrator");
                return await SendGpsPointReqAsync(ct);
            }

            Logger.Trace("Registrator error = {0}", status);
            return TaskResult.GetFailed(this, TaskFailedReason.RegistratorError);
        }

        private async Task<TaskResult> SendGpsPointReqAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Without RequestLocation the task ends Ok right after the track. With it, any reply
            // that is not a GPS point fails as UnexpectedMessage.
            if (Command.RequestLocation)
            {
                Logger.Trace("Send GpsPointReq");

                byte[] message = MessageHelper.GpsPointReq;
                ReadResult readResult = await SendMessageAsync(message, ct);
                if (readResult.IsFinished) return readResult.TaskResult;
                var isPoint = MessageHelper.IsGpsPoint(readResult.Data);
                if (isPoint)
                {
                    Logger.Trace("Point received");

                    await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, false), null, ct);
                    return TaskResult.GetOk(this);
                }

                Logger.Trace("IsGpsPoint = false");
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            }

            return TaskResult.GetOk(this);
        }

        #endregion

        #region Relay proto

        private async Task<TaskResult> SendCutLocationLogCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Same cut step as the standard flow: the log depth the device reports becomes
            // countLimit, a depth of 0 skips the log, and TrackLimit 0 or less reads with no
            // limit.
            if (Command.TrackLimit > 0)
            {
                Logger.Trace("Send cut location log: count = {0}", Command.TrackLimit);
                byte[] message = RelayProtoHelper.GetCutLocationLogMessage(Command.TrackLimit, DialogId);
                ReadResult readResult = await SendMessageAsync(message, ct);
                if (readResult.IsFinished) return readResult.TaskResult;
                int count;
                if (!RelayProtoHelper.IsLocationLogDepthMessage(readResult.Data, out count))
                    return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
                Logger.Trace("Location log depth = {0}", count);
                if (count == 0) return await SendGetLocationAsync(ct);
                return await GetLocationLogAsync(count, ct);
            }

            return await GetLocationLogAsync(null, ct);
        }

        private async Task<TaskResult> GetLocationLogAsync(int? countLimit, CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // The request is built once and resent for every entry, so all requests in this loop
            // share the same DialogId.
            byte[] message = RelayProtoHelper.GetGetLogLocationMessage(DialogId);
            var receivedCount = 0;
            while (true)
            {
                ReadResult readResult = await SendMessageAsync(message, ct);
                if (readResult.IsFinished) return readResult.TaskResult;
                bool hasData;
                if (!RelayProtoHelper.IsLogLocationMessage(readResult.Data, out hasData))
                    return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
                if (hasData)
                {
                    receivedCount++;
                    Logger.Trace("Log location received, count = {0}", receivedCount);
                    await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, true), GeoPointCollector, ct);
                    // A null countLimit keeps reading until an empty reply. Otherwise, for
                    // example, a countLimit of 2 stops after the second entry.
                    if (!countLimit.HasValue || receivedCount < countLimit.Value) continue;
                    Logger.Trace("Log location count limit reached");
                    return await SendGetLocationAsync(ct);
                }

                // An empty reply ends the log read, even below countLimit, and still goes on to
                // the current-location step.
                Logger.Trace("Location log empty");
                return await SendGetLocationAsync(ct);
            }
        }

        private async Task<TaskResult> SendGetLocationAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Same rule as SendGpsPointReqAsync: this step is skipped unless RequestLocation is
            // set, and any reply that is not a location message fails.
            if (Command.RequestLocation)
            {
                Logger.Trace("Send get location");

                byte[] message = RelayProtoHelper.GetGetLocationMessage(DialogId);
                ReadResult readResult = await SendMessageAsync(message, ct);
                if (readResult.IsFinished) return readResult.TaskResult;
                var isLocation = RelayProtoHelper.IsLocationMessage(readResult.Data);
                if (isLocation)
                {
                    Logger.Trace("Location received");

                    await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, true), null, ct);
                    return TaskResult.GetOk(this);
                }

                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            }

            return TaskResult.GetOk(this);
        }

        #endregion
    }
}
