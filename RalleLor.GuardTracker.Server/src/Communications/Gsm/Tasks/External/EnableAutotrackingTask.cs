/*
 * Sends the SMS that turns autotracking on for the command's transport. Command.Transport must
 * have a value, because .Value throws otherwise.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class EnableAutotrackingTask : AutotrackingTaskBase<EnableAutotrackingCommand> {

  public EnableAutotrackingTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  protected override string GetSmsDataLegacy() => GetOnOffText(true, Command.Transport.Value);

}

}
