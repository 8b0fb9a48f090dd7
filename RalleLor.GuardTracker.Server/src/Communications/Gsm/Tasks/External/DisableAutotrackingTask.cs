/*
 * Sends the SMS that turns autotracking off, always using the GPRS variant of GetOnOffText. The
 * CSD encoding comes from AutotrackingTaskBase.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{

internal class DisableAutotrackingTask : AutotrackingTaskBase<DisableAutotrackingCommand> {

  public DisableAutotrackingTask(ITaskRemoteCommandData commandData, ITaskModem modem) : base(commandData, modem) { }

  protected override string GetSmsDataLegacy() => GetOnOffText(false, Transport.GPRS);

}

}
