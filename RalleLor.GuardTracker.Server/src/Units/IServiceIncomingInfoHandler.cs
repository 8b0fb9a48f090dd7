/*
 * Single entry point for incoming info that has already been parsed. It takes a resolved IUnit,
 * not an ObjectId like the channel-specific handlers, and takes the IncomingInfoBase base type.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Units
{
    internal interface IServiceIncomingInfoHandler
    {
        /// <summary>
        /// The collector and the connection direction are nullable, so callers may pass null for
        /// either.
        /// </summary>
        Task HandleIncomingInfoAsync(IUnit unit,
                                     GeoPointCollector? collector,
                                     IncomingInfoBase info,
                                     Direction? connectionDirection,
                                     CancellationToken ct);
    }
}
