/*
 * Event data naming a unit and a command. The unit id goes to the UnitEventArgs base, and the
 * command id is stored here; both are set once in the constructor.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.ObjectModel;


namespace RalleLor.GuardTracker.Client.Commands.Remote
{
  internal class RemoteCommandEventArgs : UnitEventArgs
  {
    private readonly CommandId commandId;

    public RemoteCommandEventArgs(ObjectId unitId, CommandId commandId)
      : base(unitId)
    {
      this.commandId = commandId;
    }
    public CommandId CommandId
    {
      get { return commandId; }
    }
  }
}
