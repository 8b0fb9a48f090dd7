/*
 * Pairs a remote command with its current state. The command is fixed at construction, while the
 * state can be replaced later through the settable CommandState property.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.ObjectModel;


namespace RalleLor.GuardTracker.Client.Commands.Remote
{
  public class RemoteCommandData
  {
    private readonly Common.Commands.Remote.RemoteCommand command;

    public RemoteCommandData(Common.Commands.Remote.RemoteCommand command, RemoteCommandState commandState)
    {
      this.command = command;
      CommandState = commandState;
    }
    public Common.Commands.Remote.RemoteCommand Command
    {
      get { return command; }
    }
    public RemoteCommandState CommandState
    { get; set; }
  }
}
