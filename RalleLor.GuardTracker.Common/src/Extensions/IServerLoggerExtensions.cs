/*
 * Shorthands that write records through IServerLogger.AddRecord with the record type fixed to
 * Internal.
 */
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IServerLoggerExtensions
    {
        /// <summary>
        /// A record the server writes itself, about a unit (and a responsible, if any).
        /// </summary>
        public static void AddRecord(this IServerLogger serverLogger, ObjectId unitId, ObjectId responsibleId,
            Direction? connectionDirection, Transport? transport, string text)
        {
            serverLogger.AddRecord(unitId, responsibleId, connectionDirection, transport, text, RecordType.Internal);
        }

        public static void AddRecord(this IServerLogger serverLogger, ObjectId unitId, ObjectId responsibleId, string text)
        {
            // Without a direction or transport, both are passed on as null, so the record carries
            // only unit, responsible and text.
            serverLogger.AddRecord(unitId, responsibleId, null, null, text, RecordType.Internal);
        }
    }
}
