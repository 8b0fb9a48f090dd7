/*
 * Supplies the "FullName" column from the GetCaption extension on the responsible itself, the same
 * caption appended to remote command descriptions.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal class FullNamePropertyDescriptor : ResponsiblePropertyDescriptorBase<string>
  {
    public FullNamePropertyDescriptor() : base("FullName")
    {
    }

    protected override string GetValueCore(IResponsible item)
    {
      return item.GetCaption();
    }
  }
}
