/*
 * Builds XPO criteria used to filter record queries by time range, visibility and record type. A
 * null return signals that the input asks for no condition of that kind.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    static class FactoryHelper
    {
        public static CriteriaOperator CreateTimeStampCriteria(FilterConfigInfo filterInfo)
        {
            // Filters of any kind other than TimeFilter produce no time criteria.
            if (filterInfo.FilterKind != FilterKind.TimeFilter) return null;

            IList<CriteriaOperator> criteriaOpList = new List<CriteriaOperator>();
            if (filterInfo.TimeMinEnabled)
                criteriaOpList.Add(CriteriaOperator.Parse("[TimeStamp] >= ?", filterInfo.TimeMin));

            if (filterInfo.TimeMaxEnabled)
            {
                bool exactMatch;
                DateTime timeMax = filterInfo.GetTimeMaxForFilter(out exactMatch);

                // exactMatch picks an inclusive upper bound (<=); otherwise the bound from
                // GetTimeMaxForFilter is exclusive (<).
                if (exactMatch)
                    criteriaOpList.Add(CriteriaOperator.Parse("[TimeStamp] <= ?", timeMax));
                else
                    criteriaOpList.Add(CriteriaOperator.Parse("[TimeStamp] < ?", timeMax));
            }
            // The enabled bounds are joined with And, for example "[TimeStamp] >= min And
            // [TimeStamp] < max" when both are enabled and exactMatch is false.
            GroupOperator groupOp = new GroupOperator(GroupOperatorType.And, criteriaOpList);
            return groupOp;
        }


        public static CriteriaOperator CreateVisibleRecordCriteria()
        {
            return CriteriaOperator.Parse("[Hidden] == false");
        }


        public static CriteriaOperator CreateRecordTypeCriteria(IList<RecordType> recordTypes)
        {
            // A null or empty list yields null rather than an empty Or group.
            if (MiscUtils.IsListNullOrEmpty(recordTypes)) return null;

            IList<CriteriaOperator> criteriaOpList = new List<CriteriaOperator>();
            foreach (RecordType recordType in recordTypes)
                criteriaOpList.Add(CriteriaOperator.Parse("[RecordType] == ?", (int)recordType));

            GroupOperator groupOp = new GroupOperator(GroupOperatorType.Or, criteriaOpList);
            return groupOp;
        }
    }
}
