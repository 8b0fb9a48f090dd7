/*
 * Lists a unit's responsibles for a grid with five columns, in order full name, mobile, phone,
 * address and comments. Unlike the input list, it subscribes to no client events and has no
 * UnsubscribeEvents to call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal class VirtualResponsibleList : VirtualListBase<IResponsible>
  {
    public VirtualResponsibleList() : base(new IResponsible[0])
    {
    }

    public VirtualResponsibleList(IUnit unit) : base(unit.Responsibles)
    {
    }

    public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
    {
      list.Add(new FullNamePropertyDescriptor());
      list.Add(new MobilePropertyDescriptor());
      list.Add(new PhonePropertyDescriptor());
      list.Add(new AddressPropertyDescriptor());
      list.Add(new CommentsPropertyDescriptor());
    }
  }
}
