/*
 * Answers log queries by running the record query through the big-data loader rather than calling
 * it directly. GetRecords passes the loader three callbacks: one that fetches DTO records from the
 * factory with the given filters and sort order, one that sets the OutOfMemory flag, and one that
 * stores the records in the result.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal class LogService: ILogService
    {
        private readonly IDataSessionProvider dataSessionProvider;
        private readonly IClientObjectFactory clientObjectFactory;
        private readonly IBigDataLoader bigDataLoader;

        public LogService(IDataSessionProvider dataSessionProvider, IClientObjectFactory clientObjectFactory,
            IBigDataLoader bigDataLoader)
        {
            this.dataSessionProvider = dataSessionProvider;
            this.clientObjectFactory = clientObjectFactory;
            this.bigDataLoader = bigDataLoader;
        }

        public RecordsResult GetRecords(FilterConfigInfo filterInfo, ObjectId[] unitIds, ObjectId[] responsibleIds,
            RecordType[] recordTypes, bool ascending)
        {
            // Both callbacks write to this object, and it is returned once LoadData returns, so it
            // holds only what the callbacks set before that point.
            var result = new RecordsResult();
            bigDataLoader.LoadData(
                () => clientObjectFactory.GetDtoRecords(dataSessionProvider, filterInfo, unitIds, responsibleIds, recordTypes, ascending),
                () => result.OutOfMemory = true,
                records => result.Records = records);
            return result;
        }
    }
}
