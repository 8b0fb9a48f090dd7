/*
 * Adapts the non-generic IComparer to typed comparisons over elements, so that subclasses such as
 * the device and group comparers implement only the typed Compare.
 */
using System;
using System.Collections;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
    abstract class ComparerBase<T> : IComparer where T : IElement
    {
        protected abstract int Compare(T x, T y);

        #region Implementation of IComparer

        /// <summary>
        /// Both arguments are cast to T, so passing an object that is not a T throws
        /// InvalidCastException.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            return Compare((T)x, (T)y);
        }

        #endregion
    }

    class DevicesComparer : ComparerBase<IDevice>
    {
        #region Overrides of ComparerBase<IDevice>

        protected override int Compare(IDevice x, IDevice y)
        {
            // Devices are ordered by their unit's integer Number, so 3 sorts before 10. This
            // requires every compared device to have a Unit.
            return x.Unit.Number.CompareTo(y.Unit.Number);
        }

        #endregion
    }
}
