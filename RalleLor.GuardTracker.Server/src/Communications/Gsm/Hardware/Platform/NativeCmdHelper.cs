/*
 * Restarts the USB device behind a serial port by running an external helper program from the
 * application's bin folder, chosen for a 32- or 64-bit OS, with the port name as its argument. The
 * program's output and error lines and this code's own progress messages go to the trace log and
 * into a concurrent queue, which is joined into the returned text. The result is true only when
 * the process exits with code 0 within 30 seconds. A start failure, a timeout or a wait failure
 * returns false, killing the process where it was running. Cancellation kills it and throws.
 */
using RalleLor.GuardTracker.Common.Utils;
using NLog;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform;

static class NativeCmdHelper
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private static readonly TimeSpan DelaySpan = TimeSpan.FromSeconds(30);

    public static async Task<Tuple<bool, string>> RestartUsbDeviceAsync(string portName, CancellationToken ct)
    {
        // A ConcurrentQueue, because output and error events arrive on other threads while this
        // method also logs into it.
        var logBuilder = new ConcurrentQueue<string>();

        GetProgParams(portName, out var progPath, out var args);

        var startInfo = new ProcessStartInfo
        {
            FileName = progPath,
            Arguments = args,
            WorkingDirectory = AppHelper.GetBinPath(),
            CreateNoWindow = true,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };

        LogMsg(logBuilder, "Start command: " + startInfo.FileName + " " + startInfo.Arguments);

        using var process = new Process();
        process.StartInfo = startInfo;
        process.OutputDataReceived += (sender, e) =>
        {
            if (e.Data is not null) LogMsg(logBuilder, e.Data);
        };
        process.ErrorDataReceived += (sender, e) =>
        {
            if (e.Data is not null) LogMsg(logBuilder, e.Data);
        };

        // RunContinuationsAsynchronously keeps the awaiting code from running inline on the thread
        // that raises Exited.
        var exitedTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        process.EnableRaisingEvents = true; // Enable Exited event
        process.Exited += (EventHandler)((object? sender, EventArgs e) =>
        {
            exitedTcs!.TrySetResult(true);
        });

        try
        {
            process.Start();
        }
        catch (Win32Exception ex)
        {
            LogException(logBuilder, ex);
            return Failed();
        }

        // Asynchronous line reading may only begin after Start succeeds; lines then arrive through
        // the handlers above.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        using (var delayTaskSource = new LinkedDelayTaskSource(DelaySpan, ct))
        {
            var triggeredTask = await Task.WhenAny(delayTaskSource.Task, exitedTcs.Task);
            // When the delay task finishes first, ct decides the outcome: cancellation kills the
            // process and throws, otherwise it is a timeout that kills the process and returns
            // false.
            if (triggeredTask == delayTaskSource.Task)
            {
                if (ct.IsCancellationRequested)
                {
                    LogMsg(logBuilder, "Process cancelled");
                    KillProcess(process, logBuilder);
                    ct.ThrowIfCancellationRequested();
                }

                LogMsg(logBuilder, string.Format("Process hasn't exited after {0} s", DelaySpan.TotalSeconds));
                KillProcess(process, logBuilder);
                return Failed();
            }
        }

        try
        {
            // Once Exited has fired, this parameterless wait also lets the redirected output
            // handlers finish before the log is joined.
            process.WaitForExit();
        }
        catch (Exception ex)
        {
            if (ex is Win32Exception or InvalidOperationException)
            {
                LogException(logBuilder, ex);
                KillProcess(process, logBuilder);
                return Failed();
            }
            throw;
        }

        LogMsg(logBuilder, string.Format("Process exit code: {0}", process.ExitCode));
        return Pr(process.ExitCode == 0);

        // Joins the queued lines into one newline-separated log at the moment of return.
        Tuple<bool, string> Pr(bool result)
        {
            var log = string.Join(Environment.NewLine, logBuilder);
            return new Tuple<bool, string>(result, log);
        }

        Tuple<bool, string> Failed()
        {
            return Pr(false);
        }
    }

    static void GetProgParams(string portName, out string progPath, out string args)
    {
        // On a 64-bit OS with port COM5, this gives wincmd_x64.exe in the bin folder and the
        // arguments "-rvv COM5".
        var progName = "wincmd_" + (Environment.Is64BitOperatingSystem ? "x64" : "x86") + ".exe";
        progPath = Path.Combine(AppHelper.GetBinPath(), progName);
        args = "-rvv " + portName;
    }

    /// <summary>
    /// Win32 and invalid-operation failures while killing are only logged; any other exception
    /// propagates.
    /// </summary>
    static void KillProcess(Process process, ConcurrentQueue<string> logBuilder)
    {
        LogMsg(logBuilder, "Killing the process...");

        try
        {
            process.Kill();
            process.WaitForExit();
            LogMsg(logBuilder, "Process killed");
        }
        catch (Exception ex)
        {
            if (ex is Win32Exception or InvalidOperationException)
                LogException(logBuilder, ex);
            else throw;
        }
    }

    private static void LogMsg(ConcurrentQueue<string> logBuilder, string msg)
    {
        logBuilder.Enqueue(msg);
        _logger.Trace(msg);
    }

    private static void LogException(ConcurrentQueue<string> logBuilder, Exception ex)
    {
        logBuilder.Enqueue(ex.Message);
        _logger.Trace(ex);
    }
}
