/*
 * Always returns the Windows PortResetter for the given port and debug logger.
 */
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform.OSWindows;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform;

static class PortResetterProvider
{
    public static IPortResetter Create(string portName, ModemDebugLogger modemDebugLogger)
    {
        return new PortResetter(portName, modemDebugLogger);
    }
}
