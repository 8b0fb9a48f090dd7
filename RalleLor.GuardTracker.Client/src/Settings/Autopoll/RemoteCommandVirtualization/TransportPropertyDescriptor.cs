/*
 * Exposes each RemoteCommand's DeliveryTransport as a virtual property named "Transport", which
 * VirtualRemoteCommandList adds in GetItemPropertiesCore.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Client.Settings.Autopoll.RemoteCommandVirtualization
{
    internal class TransportPropertyDescriptor : RemoteCommandPropertyDescriptorBase<Transport>
    {
        public TransportPropertyDescriptor() : base("Transport") { }

        protected override Transport GetValueCore(RemoteCommand item)
        {
            return item.DeliveryTransport;
        }
    }
}
