using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Data.Utils
{
    /// <summary>
    /// Helpers over the persistent objects.
    /// </summary>
    internal static class XPOHelper
    {
        /// <summary>
        /// The key stored in a [Delayed] reference, read without loading the referenced object.
        /// No reference gives ObjectId.DontCare.
        /// </summary>
        public static ObjectId GetDelayedFKOid(XPBaseObject obj, string propertyName)
        {
            int? key = obj.GetDelayedPropertyKey(propertyName);
            return key.HasValue ? (ObjectId)key.Value : ObjectId.DontCare;
        }
    }
}
