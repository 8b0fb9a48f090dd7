/*
 * Handles a data (CSD) call coming in from a unit. It answers the call, then repeatedly sends a
 * request, receives the unit's reply and passes each valid packet to the modem for processing.
 * This continues until the unit sends an empty packet, the link drops or a limit is reached. A
 * good packet is followed by an OK packet and a failed exchange by an ERROR packet, both in the
 * Special text protocol or the Binary protocol the device supports. Points from the replies are
 * gathered in a collector owned by this task. After a successful connect, the call is always hung
 * up.
 */
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal
{
    internal class IncomingCsdCallTask : TaskBase
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly ObjectId unitId;
        private readonly Maps.GeoPointCollector geoPointCollector;

        /// <summary>
        /// unitId identifies the calling unit, and TaskBase.Begin loads that unit into Unit before
        /// DoActionCoreAsync runs.
        /// </summary>
        public IncomingCsdCallTask(ITaskModem modem, [NotNull] ObjectId unitId)
            : base(modem)
        {
            this.unitId = unitId;
            // Each task gets its own collector, so points from one call stay separate from other
            // tasks.
            this.geoPointCollector = new Maps.GeoPointCollector();
        }

        protected override ObjectId UnitId
        {
            get { return unitId; }
        }

        public override Direction ConnectionDirection
        {
            // Direction.In makes ConnectCsdAsync answer the call instead of dialling.
            get { return Direction.In; }
        }

        public override Maps.GeoPointCollector GeoPointCollector
        {
            get { return this.geoPointCollector; }
        }

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            // начинаем телефонную сессию
            if (!await ConnectCsdAsync(ct))
                // не удалось поднять физическое соединение
                return TaskResult.GetFailed(GTLocalizer.GetString(GTStringId.Phrase_ModemFailedReason_CsdConnectFailed));

            // errorsCount counts consecutive failures and is reset by every good packet, while
            // packetsCount counts all good packets.
            int errorsCount = 0, packetsCount = 0;

            try
            {
                string command = GetEventsReqPacket();
                // The loop stops after three failed exchanges in a row, after 100 good packets, or
                // as soon as the modem leaves the CSD-connected state.
                while (errorsCount < 3 && packetsCount < 100 && CsdOnline)
                {
                    // The validator is rebuilt on every pass from the device's features and then
                    // passed to the modem with the command.
                    var primaryValidator = ParseHelper.GetCompatiblePrimaryValidator(null, Unit.Device.GetFeatures());
                    // Item1 tells whether a valid reply came back, and Item2 holds the reply text.
                    var result = await Modem.SendDataAsync(command, primaryValidator, ct);
                    
                    if (result.Item1)
                    {
                        errorsCount = 0;
                        logger.Trace("send ok, packetsCount = {0}", ++packetsCount);
                        // An empty packet ends the exchange before it is handled, and no OK is
                        // sent for it.
                        if (IsEmptyPacket(result.Item2))
                        {
                            logger.Trace("empty message received");
                            break;
                        }

                        await HandleIncomingCsdPacketAsync(result.Item2, ct);
                        // After a good packet, the next exchange sends an OK packet instead of the
                        // events request.
                        command = GetOkPacket();
                    }
                    else
                    {
                        logger.Trace("send error, errorsCount = {0}", ++errorsCount);
                        // After a failure, the next exchange sends an ERROR packet, and three
                        // failures in a row end the loop.
                        command = GetErrorPacket();
                    }
                }

                // Success needs at least one valid packet, even if the loop later stopped on
                // errors. For example, two good packets followed by three errors still returns
                // success.
                return packetsCount > 0 ? TaskResult.GetSuccess() : TaskResult.GetFailed(GTLocalizer.GetString(GTStringId.Phrase_ModemFailedReason_CsdExchangeFailed));
            }
            finally
            {
                logger.Trace("errorsCount = {0}, packetsCount = {1}", errorsCount, packetsCount);
                // Hang-up runs whenever the connect succeeded, including after cancellation or an
                // exception from packet handling.
                await DisconnectCsdAsync(ct);
            }
        }

        /// <summary>
        /// For Special devices no packet counts as empty, so their exchange ends only through the
        /// limits or a dropped link. Binary replies are turned back into bytes with the modem
        /// encoding and unpacked with the license before the empty check. A device supporting
        /// neither family throws.
        /// </summary>
        private bool IsEmptyPacket(string packet)
        {
            logger.Trace(string.Empty);

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Special))
                return false;

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
            {
                byte[] csdData = GsmModem.DataEncoding.GetBytes(packet);
                byte[] rawData = Parsing.FamilyBinary.RawPacket.Unpack(csdData, this.Modem.LicenseManager.License);
                return MessageHelper.IsEmpty(rawData);
            }
            
            throw new InternalException();
        }

        private string GetEventsReqPacket()
        {
            logger.Trace(string.Empty);

            // Special is checked before Binary here and in the two helpers below, so a device
            // supporting both uses the text commands.
            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Special))
                return "BLOCKREQUEST\r";

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
                return WrapCsdDataBinary(MessageHelper.EventsReq);
            
            throw new InternalException();
        }

        private string GetOkPacket()
        {
            logger.Trace(string.Empty);

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Special))
                return "BLOCKOK\r";

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
                return WrapCsdDataBinary(MessageHelper.Ok);
            
            throw new InternalException();
        }

        private string GetErrorPacket()
        {
            logger.Trace(string.Empty);

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Special))
                return "BLOCKERROR\r";

            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Binary))
                return WrapCsdDataBinary(MessageHelper.Error);
            
            throw new InternalException();
        }
    }
}
