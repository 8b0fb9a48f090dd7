/*
 * Declares the record-logging contract. Records can be added one at a time, in a batch, or first
 * reserved hidden and later revealed or removed.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;

namespace RalleLor.GuardTracker.Common.Logging
{
    public interface IServerLogger
    {
        void AddRecord(ObjectId unitId, ObjectId responsibleId,
            Direction? connectionDirection, Transport? transport,
            string text, RecordType recordType, string rawData = null);

        void AddRecord(string text, RecordType recordType);
        void AddRecord(RecordInfo recordInfo);
        void AddRecords(RecordInfo[] recordInfoItems);

        /// <summary>
        /// Returns an ObjectId of the kind UnhideRecord and DeleteHiddenRecord take, so a reserved
        /// record can later be filled in from a RecordInfo or dropped.
        /// </summary>
        ObjectId AddHiddenRecord();
        void UnhideRecord(ObjectId recordId, RecordInfo recordInfo);
        void DeleteHiddenRecord(ObjectId recordId);
    }
}
