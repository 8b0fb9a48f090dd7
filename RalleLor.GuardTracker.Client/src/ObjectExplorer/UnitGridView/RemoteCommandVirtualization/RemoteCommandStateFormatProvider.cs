/*
 * Formats a RemoteCommandState through RemoteCommandHelper.GetStateText, which turns a null state
 * into empty text and throws InternalException for an unhandled stage.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Commands.Remote.State;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal class RemoteCommandStateFormatProvider : FormatProviderBase<RemoteCommandState>
  {
    protected override string FormatCore(RemoteCommandState value)
    {
      return RemoteCommandHelper.GetStateText(value);
    }
  }
}
