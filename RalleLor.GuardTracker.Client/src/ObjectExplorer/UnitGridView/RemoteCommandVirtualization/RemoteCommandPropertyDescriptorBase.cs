/*
 * Binds the shared PropertyDescriptorBase to VirtualRemoteCommandList and RemoteCommandData, so
 * each remote command column only passes a name and overrides GetValueCore.
 */
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal abstract class RemoteCommandPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualRemoteCommandList, RemoteCommandData>
  {
    protected RemoteCommandPropertyDescriptorBase(string propertyName) : base(propertyName)
    {
    }
  }
}
