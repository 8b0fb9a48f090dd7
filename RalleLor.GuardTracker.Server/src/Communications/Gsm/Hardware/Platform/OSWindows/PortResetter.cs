/*
 * Resets the device behind one serial port, trying the external restart program first and the
 * CP210x library only if that fails. Progress and each attempt's captured log go to the modem
 * debug log. If both attempts fail, that shows only in the debug text.
 */
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform.OSWindows;

class PortResetter : IPortResetter
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    private readonly string portName;
    private readonly ModemDebugLogger modemDebugLogger;

    public PortResetter(string portName, ModemDebugLogger modemDebugLogger)
    {
        this.portName = portName;
        this.modemDebugLogger = modemDebugLogger;
    }

    async Task<bool> ResetCoreAsync(bool systemAPI, CancellationToken ct)
    {
        logger.Trace("");

        // The chip-library path runs synchronously on the calling thread and does not observe ct.
        var result = systemAPI ? await NativeCmdHelper.RestartUsbDeviceAsync(portName, ct) : CP210x_Helper.Reset(portName);

        if (!string.IsNullOrEmpty(result.Item2))
            modemDebugLogger.AddDebugText(result.Item2);

        // A successful reset is followed by a one-second pause before returning; a failed one
        // returns at once.
        if (result.Item1)
            await Task.Delay(TimeSpan.FromSeconds(1), ct);

        return result.Item1;
    }

    async Task IPortResetter.ResetAsync(CancellationToken ct)
    {
        modemDebugLogger.AddDebugText("Reset device using system API...");

        var success = await ResetCoreAsync(true, ct);
        if (success)
        {
            modemDebugLogger.AddDebugText("Device reset successfully");
            return;
        }

        modemDebugLogger.AddDebugText("Device reset using system API failed");

        modemDebugLogger.AddDebugText("Reset device using chip driver...");

        success = await ResetCoreAsync(false, ct);
        if (success)
        {
            modemDebugLogger.AddDebugText("Device reset successfully");
            return;
        }

        modemDebugLogger.AddDebugText("Device reset using chip driver failed");
    }
}
