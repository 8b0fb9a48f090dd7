/*
 * Supplies the "Address" column for responsible rows, formatted by the GetCaption extension on the
 * person's address rather than read as a raw field.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal class AddressPropertyDescriptor : ResponsiblePropertyDescriptorBase<string>
  {
    public AddressPropertyDescriptor() : base("Address")
    {
    }

    protected override string GetValueCore(IResponsible item)
    {
      return item.Person.Address.GetCaption();
    }
  }
}
