/*
 * Supplies the "Units" column of a group row as a nested VirtualUnitList, built once per group id
 * on first request and reused afterwards, so UnsubscribeEvents can reach every list it has handed
 * out.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization
{
  internal class UnitsPropertyDescriptor : GroupPropertyDescriptorBase<VirtualUnitList>
  {
    private readonly Dictionary<ObjectId, VirtualUnitList> values =
      new Dictionary<ObjectId, VirtualUnitList>();

    public UnitsPropertyDescriptor() : base("Units")
    {
    }

    public void UnsubscribeEvents()
    {
      foreach (KeyValuePair<ObjectId, VirtualUnitList> keyValuePair in values)
        keyValuePair.Value.UnsubscribeEvents();
    }

    protected override VirtualUnitList GetValueCore(IGroup item)
    {
      // Keyed by item.Id only, so a second group object with the same id gets the list built from
      // the first group's units.
      if (!values.TryGetValue(item.Id, out VirtualUnitList result))
      {
        result = new VirtualUnitList(item.Units);
        values.Add(item.Id, result);
      }

      return result;
    }
  }
}
