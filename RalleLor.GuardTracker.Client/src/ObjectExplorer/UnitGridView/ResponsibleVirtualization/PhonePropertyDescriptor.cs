/*
 * Supplies the "Phone" column for responsible rows, read directly from the responsible's person
 * record without any formatting.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal class PhonePropertyDescriptor : ResponsiblePropertyDescriptorBase<string>
  {
    public PhonePropertyDescriptor() : base("Phone")
    {
    }

    protected override string GetValueCore(IResponsible item)
    {
      return item.Person.Phone;
    }
  }
}
