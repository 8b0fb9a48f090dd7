/*
 * Orders groups by Name using string.Compare, which is culture-sensitive and sorts a null name
 * before any string.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
    class GroupsComparer : ComparerBase<IGroup>
    {
        #region Overrides of ComparerBase<IGroup>

        protected override int Compare(IGroup x, IGroup y)
        {
            return string.Compare(x.Name, y.Name);
        }

        #endregion
    }
}
