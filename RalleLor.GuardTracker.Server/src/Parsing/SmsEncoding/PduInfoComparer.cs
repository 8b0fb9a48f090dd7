/*
 * Orders PduInfo items so non-empty ones come before empty ones and single-part ones before
 * multipart ones, with multipart items grouped by reference number and then by part number; one
 * shared instance serves all callers.
 */
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Server.Parsing.SmsEncoding
{
    internal sealed class PduInfoComparer : IComparer<PduInfo>
    {
        private static readonly PduInfoComparer instance;

        static PduInfoComparer()
        {
            instance = new PduInfoComparer();
        }

        public static PduInfoComparer Instance { get { return instance; } }

        #region IComparer<PduInfo> Members
        int IComparer<PduInfo>.Compare(PduInfo x, PduInfo y)
        {
            // bool.CompareTo puts false first, so two empty items tie and an empty item sorts
            // after a non-empty one.
            if (x.IsEmpty || y.IsEmpty)
                return x.IsEmpty.CompareTo(y.IsEmpty);
            if (x.Multipart && y.Multipart)
            {
                if (x.ReferenceNumber != y.ReferenceNumber)
                    return x.ReferenceNumber.CompareTo(y.ReferenceNumber);
                return x.PartNumber.CompareTo(y.PartNumber);
            }
            return x.Multipart.CompareTo(y.Multipart);
        }
        #endregion
    }
}
