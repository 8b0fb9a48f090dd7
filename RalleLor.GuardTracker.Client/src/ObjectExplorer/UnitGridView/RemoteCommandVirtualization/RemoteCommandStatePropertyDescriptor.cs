/*
 * Supplies the "CommandState" column as the row's raw RemoteCommandState object rather than text;
 * RemoteCommandStateFormatProvider can turn it into the localized state description.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.State;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal class RemoteCommandStatePropertyDescriptor : RemoteCommandPropertyDescriptorBase<RemoteCommandState>
  {
    public RemoteCommandStatePropertyDescriptor() : base("CommandState")
    {
    }

    protected override RemoteCommandState GetValueCore(Client.Commands.Remote.RemoteCommandData item)
    {
      return item.CommandState;
    }
  }
}
