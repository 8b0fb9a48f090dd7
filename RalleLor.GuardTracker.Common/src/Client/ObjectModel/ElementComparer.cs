using System.Collections;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    /// <summary>
    /// Orders elements by their integer Id, as ObjectManagerBase sorts and searches its arrays.
    /// </summary>
    public class ElementComparer : IComparer
    {
        public static readonly ElementComparer Instance = new ElementComparer();

        public int Compare(object x, object y)
        {
            return ((int)((IElement)x).Id).CompareTo((int)((IElement)y).Id);
        }
    }
}
