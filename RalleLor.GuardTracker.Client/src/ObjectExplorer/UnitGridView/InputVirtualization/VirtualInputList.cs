/*
 * Lists a device's inputs for a grid and refreshes the whole list whenever the client reports a
 * unit change or unit alarm change. Only the device constructor subscribes to these two global
 * callbacks, so UnsubscribeEvents must be called when such a list is discarded, or the handlers
 * keep it reachable and keep raising updates.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class VirtualInputList : VirtualListBase<IInput>
  {
    public VirtualInputList() : base(new IInput[0])
    {
    }

    public VirtualInputList(IDevice device) : base(device.Inputs)
    {
      GTClient.Instance.UnitCallback.UnitChanged += OnUnitChanged;
      GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged += OnUnitAlarmsChanged;
    }

    public void UnsubscribeEvents()
    {
      GTClient.Instance.UnitCallback.UnitChanged -= OnUnitChanged;
      GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged -= OnUnitAlarmsChanged;
    }

    public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
    {
      // Заполняем список описания свойств
      list.Add(new NumberProperyDescriptor());
      list.Add(new NamePropertyDescription());
      list.Add(new InputAlarmsPropertyDescriptor());
      list.Add(new StateIndicatorPropertyDescription());
      list.Add(new StatePropertyDescriptor());
      list.Add(new ValuePropertyDescriptor());
    }

    private void OnUnitChanged(object sender, Common.Client.ObjectModel.UnitEventArgs e)
    {
      // The event's unit id is not checked, so a change on any unit refreshes this list.
      RaiseListChanged();
    }

    private void OnUnitAlarmsChanged(object sender, Common.Client.ObjectModel.UnitEventArgs e)
    {
      RaiseListChanged();
    }
  }
}
