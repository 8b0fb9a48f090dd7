/*
 * Resets a CP210x USB-to-serial bridge through its manufacturing library, choosing the device
 * whose registry-recorded port name equals the requested one. Reset counts the devices, opens each
 * in turn, reads its vendor id, product id and serial number, builds the matching USB enumeration
 * key under HKLM, and resets the first device whose PortName value matches. Every successfully
 * opened handle is closed. The result pairs success with the text gathered in a StringBuilder,
 * which records count errors, reset errors and a not-found message.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform.OSWindows;

static class CP210x_Helper
{
    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_GetNumDevices")]
    static extern int CP210x_GetNumDevices(out uint numDevices);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_Open")]
    static extern int CP210x_Open(uint deviceNum, out IntPtr handle);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_Close")]
    static extern int CP210x_Close(IntPtr handle);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_GetDeviceVid")]
    static extern int CP210x_GetDeviceVid(IntPtr handle, out ushort vid);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_GetDevicePid")]
    static extern int CP210x_GetDevicePid(IntPtr handle, out ushort pid);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_GetDeviceSerialNumber")]
    static extern int CP210x_GetDeviceSerialNumber(IntPtr handle, IntPtr serialNumber, out byte length, bool convertToASCII);

    [DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto, EntryPoint = "CP210x_Reset")]
    static extern int CP210x_Reset(IntPtr handle);

    /// <summary>
    /// Every library call reports success as 0; any other code is treated as failure.
    /// </summary>
    const int CP210x_RC_SUCCESS = 0;
    /// <summary>
    /// Number of bytes allocated for the unmanaged serial-number buffer.
    /// </summary>
    const int CP210x_MAX_SERIAL_STRLEN = 63;

    public static Tuple<bool, string> Reset(string portName)
    {
        var logBuilder = new StringBuilder();

        if (!GetNumDevices(out var numDevices, logBuilder))
            return Pr(false);

        if (numDevices < 1)
        {
            logBuilder.AppendLine(string.Format("Devices count detected: {0}", numDevices));
            return Pr(false);
        }

        // Devices are indexed from 0 to numDevices-1. A device is skipped if it fails to open, its
        // parameters can't be read, it has no registry entry, or it maps to another port.
        for (uint i = 0; i < numDevices; i++)
        {
            // Exceptions for one device are swallowed so the remaining devices are still tried,
            // but they add nothing to the log.
            try
            {
                int result = CP210x_Open(i, out var handle);
                if (result != CP210x_RC_SUCCESS) continue;

                try
                {
                    if (!GetDeviceParams(handle, out var vid, out var pid, out var serial)) continue;
                    if (!GetRegistryPortName(vid, pid, serial, out var devPortName)) continue;
                    if (string.IsNullOrEmpty(devPortName)) continue;
                    if (devPortName != portName) continue;

                    return Pr(ResetDevice(handle, logBuilder));
                }
                finally
                {
                    // Runs on continue and on return, so the matched handle is also closed, after
                    // its reset has finished.
                    CP210x_Close(handle);
                }
            }
            catch
            {
            }
        }

        logBuilder.AppendLine(string.Format("Device not found or errors occurred"));
        return Pr(false);

        Tuple<bool, string> Pr(bool result)
        {
            var log = logBuilder.ToString();
            return new Tuple<bool, string>(result, log);
        }
    }

    static bool GetNumDevices(out uint numDevices, StringBuilder logBuilder)
    {
        // Zeroed first so the out value is defined even when the call throws.
        numDevices = 0;

        try
        {
            int result = CP210x_GetNumDevices(out numDevices);
            if (result != CP210x_RC_SUCCESS)
            {
                logBuilder.AppendLine(string.Format("CP210x_GetNumDevices return error code: {0}", result));
                return false;
            }
        }
        catch (Exception ex)
        {
            logBuilder.AppendLine(string.Format("CP210x_GetNumDevices exception: {0}", ex.Message));
            return false;
        }

        return true;
    }

    static bool GetDeviceParams(IntPtr handle, out ushort vid, out ushort pid, out string serial)
    {
        vid = 0;
        pid = 0;
        serial = string.Empty;

        int result = CP210x_GetDeviceVid(handle, out vid);
        if (result != CP210x_RC_SUCCESS) return false;

        result = CP210x_GetDevicePid(handle, out pid);
        if (result != CP210x_RC_SUCCESS) return false;

        // ANSI conversion is requested, and the returned length bounds the string read back, so no
        // terminator is relied on.
        var serialPtr = Marshal.AllocHGlobal(CP210x_MAX_SERIAL_STRLEN);

        try
        {
            result = CP210x_GetDeviceSerialNumber(handle, serialPtr, out var length, true);
            if (result != CP210x_RC_SUCCESS) return false;

            serial = Marshal.PtrToStringAnsi(serialPtr, length)!;
            return true;
        }
        finally
        {
            Marshal.FreeHGlobal(serialPtr);
        }
    }

    static bool GetRegistryPortName(int vid, ushort pid, string serial, out string? portName)
    {
        portName = string.Empty;

        // For vid 0x1234, pid 0xAB and serial "AB 12", the key ends in
        // VID_1234&PID_00AB\AB_12\Device Parameters: the ids become four uppercase hex digits and
        // spaces become underscores.
        var keyName = string.Format("SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_{0:X4}&PID_{1:X4}\\{2}\\Device Parameters",
                        vid, pid, serial.Replace(' ', '_'));

        var subKey = Registry.LocalMachine.OpenSubKey(keyName);
        if (subKey is null) return false;

        try
        {
            // A missing or non-string PortName gives null but still returns true; Reset then skips
            // that device through its IsNullOrEmpty check.
            portName = subKey.GetValue("PortName") as string;
            return true;
        }
        finally
        {
            subKey.Close();
        }
    }

    static bool ResetDevice(IntPtr handle, StringBuilder logBuilder)
    {
        int result;

        try
        {
            // Exceptions from the native call are logged and reported as failure rather than
            // thrown.
            result = CP210x_Reset(handle);
        }
        catch (Exception ex)
        {
            logBuilder.AppendLine(string.Format("CP210x_Reset exception: {0}", ex.Message));
            return false;
        }

        if (result == CP210x_RC_SUCCESS) return true;

        logBuilder.AppendLine(string.Format("CP210x_Reset return error: {0}", result));
        return false;
    }
}
