/*
 * Binds the shared PropertyDescriptorBase to VirtualInputList and IInput, so each input column
 * only passes a name and overrides GetValueCore.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal abstract class InputPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualInputList, IInput>
  {
    protected InputPropertyDescriptorBase(string propertyName) : base(propertyName)
    {
    }
  }
}
