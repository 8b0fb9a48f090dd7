/*
 * Presents groups as a master list for a DevExpress grid: each row has a name column and one
 * detail relation that opens the group's units. A single UnitsPropertyDescriptor serves both the
 * column list and the relation lookup, so the cached unit lists it returns are the ones
 * UnsubscribeEvents releases.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization
{
  internal class VirtualGroupList : VirtualListBase<IGroup>, IRelationListEx
  {
    private readonly UnitsPropertyDescriptor unitsPropertyDescriptor = new UnitsPropertyDescriptor();

    public VirtualGroupList() : base(new IGroup[0])
    {
    }


    public VirtualGroupList(IList<IGroup> groups) : base(groups)
    {
    }

    public void UnsubscribeEvents()
    {
      unitsPropertyDescriptor.UnsubscribeEvents();
    }

    public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
    {
      // Группа
      list.Add(new NamePropertyDescriptor());

      // Список объектов
      list.Add(unitsPropertyDescriptor);
    }

    #region Master detail

    private IList<PropertyDescriptor> GetRelationPropertyDescriptors(int index)
    {
      List<PropertyDescriptor> result = new List<PropertyDescriptor>();
      // Out-of-range rows report no relations; every valid row reports exactly the units relation,
      // even when its group has no units.
      if (index == int.MinValue || index < 0 || index >= InnerList.Count)
        return result;

      result.Add(unitsPropertyDescriptor);

      return result;
    }

    private PropertyDescriptor GetRelationPropertyDescriptor(int index, int relationIndex)
    {
      IList<PropertyDescriptor> list = GetRelationPropertyDescriptors(index);
      // The list is never null here; relationIndex must be 0 because at most one descriptor comes
      // back, e.g. (3, 1) yields null.
      if (list == null || relationIndex < 0 || relationIndex >= list.Count)
        return null;

      return list[relationIndex];
    }

    private int GetMaxRelationsCount()
    {
      return 1;
    }

    int IRelationListEx.GetRelationCount(int index)
    {
      return GetRelationPropertyDescriptors(index).Count;
    }

    string IRelationListEx.GetRelationDisplayName(int index, int relationIndex)
    {
      return string.Empty;
    }

    IList IRelationList.GetDetailList(int index, int relationIndex)
    {
      PropertyDescriptor descriptor = GetRelationPropertyDescriptor(index, relationIndex);
      // Asks the descriptor for this row's value, the group's cached VirtualUnitList for the units
      // relation; an invalid index, or a value that is not an IList, gives null.
      return descriptor == null ? null : descriptor.GetValue(InnerList[index]) as IList;
    }

    string IRelationList.GetRelationName(int index, int relationIndex)
    {
      PropertyDescriptor descriptor = GetRelationPropertyDescriptor(index, relationIndex);
      return descriptor == null ? string.Empty : descriptor.Name;
    }

    bool IRelationList.IsMasterRowEmpty(int index, int relationIndex)
    {
      // relationIndex is ignored, and a valid row is never reported empty, even when its group has
      // no units.
      return GetRelationPropertyDescriptors(index).Count == 0;
    }

    int IRelationList.RelationCount
    {
      // Fixed at one relation, matching the single descriptor GetRelationPropertyDescriptors
      // returns for a valid row.
      get { return GetMaxRelationsCount(); }
    }

    #endregion
  }
}
