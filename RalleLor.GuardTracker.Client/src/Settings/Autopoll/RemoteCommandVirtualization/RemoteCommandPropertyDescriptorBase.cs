/*
 * Base for the remote command column descriptors, fixing the virtual list type to
 * VirtualRemoteCommandList and the item type to RemoteCommand, while subclasses supply the
 * property name and value type.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Client.Settings.Autopoll.RemoteCommandVirtualization
{
    internal abstract class RemoteCommandPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualRemoteCommandList, RemoteCommand>
    {
        protected RemoteCommandPropertyDescriptorBase(string propertyName) : base(propertyName) { }

    }
}
