/*
 * Supplies the "Transport" column as the DeliveryTransport value of the command held in each
 * remote command row, not as display text.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal class TransportPropertyDescriptor : RemoteCommandPropertyDescriptorBase<Transport>
  {
    public TransportPropertyDescriptor() : base("Transport")
    {
    }

    protected override Transport GetValueCore(Client.Commands.Remote.RemoteCommandData item)
    {
      return item.Command.DeliveryTransport;
    }
  }
}
