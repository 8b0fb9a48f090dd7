/*
 * These are non-generic IComparer implementations that sort the items in the list-to-list editors.
 * ComparerBase casts each object argument to its element type and passes it to a typed Compare.
 * Device and notification comparers order by the Number of the item's Unit, and the units comparer
 * orders by Number. Groups, squads and responsible persons are ordered by text.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    internal abstract class ComparerBase<T> : IComparer
		where T : IElement
    {
        /// <summary>
        /// An argument that is not a T throws InvalidCastException here, before any typed
        /// comparison runs.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            return Compare((T)x, (T)y);
        }

        protected abstract int Compare(T x, T y);
    }

    internal class DevicesComparer : ComparerBase<IDevice>
    {
        protected override int Compare(IDevice x, IDevice y)
        {
            return x.Unit.Number.CompareTo(y.Unit.Number);
        }
    }

    internal class GroupsComparer : ComparerBase<IGroup>
    {
        protected override int Compare(IGroup x, IGroup y)
        {
            // string.Compare is culture-sensitive, and it orders a null name before any non-null
            // one.
            return string.Compare(x.Name, y.Name);
        }
    }

    internal class NotificationsComparer : ComparerBase<INotification>
    {
        protected override int Compare(INotification x, INotification y)
        {
            return x.Unit.Number.CompareTo(y.Unit.Number);
        }
    }

    internal class ResponsibleComparer : ComparerBase<IResponsible>
    {
        protected override int Compare(IResponsible x, IResponsible y)
        {
            return string.Compare(x.GetCaption(), y.GetCaption());
        }
    }

    internal class SquadsComparer : ComparerBase<ISquad>
    {
        protected override int Compare(ISquad x, ISquad y)
        {
            return string.Compare(x.Name, y.Name);
        }
    }

    internal class UnitsComparer : ComparerBase<IUnit>
    {
        protected override int Compare(IUnit x, IUnit y)
        {
            return x.Number.CompareTo(y.Number);
        }
    }
}
