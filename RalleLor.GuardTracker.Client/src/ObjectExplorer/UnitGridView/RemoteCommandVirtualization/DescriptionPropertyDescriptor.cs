/*
 * Supplies the "Description" column for remote command rows: the command's description, with the
 * responsible's caption appended in parentheses when one is found.
 */
namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal class DescriptionPropertyDescriptor : RemoteCommandPropertyDescriptorBase<string>
  {
    public DescriptionPropertyDescriptor() : base("Description")
    {
    }

    protected override string GetValueCore(Client.Commands.Remote.RemoteCommandData item)
    {
      return RemoteCommandHelper.GetRemoteCommandDescriptionWithResponsible(item.Command);
    }
  }
}
