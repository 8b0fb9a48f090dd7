/*
 * Binds the shared PropertyDescriptorBase to VirtualResponsibleList and IResponsible, so each
 * responsible column only passes a name and overrides GetValueCore.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal abstract class ResponsiblePropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualResponsibleList, IResponsible>
  {
    protected ResponsiblePropertyDescriptorBase(string propertyName) : base(propertyName)
    {
    }
  }
}
