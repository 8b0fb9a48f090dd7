/*
 * Resets the USB-to-serial bridge device that Windows has mapped to a given COM port name, using
 * the native CP210x manufacturing library. Reset counts the attached devices and opens each one by
 * index. It reads the device's vendor id, product id and serial number, and uses them to find the
 * device's registry key under HKLM and read its PortName. The first device whose PortName equals
 * the requested name is reset. Each failure is written to a text log, which the caller receives
 * through the out parameter even when false is returned.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
	internal static class CP210x_Helper
	{
		/// <summary>
		/// Size in bytes of the unmanaged buffer that the serial number is read into.
		/// </summary>
		private const int CP210x_MAX_SERIAL_STRLEN = 63;

		/// <summary>
		/// Each native call returns an int status code; only this value counts as success.
		/// </summary>
		private const int CP210x_RC_SUCCESS = 0;

		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_GetNumDevices(out uint numDevices);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_Open(uint deviceNum, out IntPtr handle);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_Close(IntPtr handle);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_GetDeviceVid(IntPtr handle, out ushort vid);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_GetDevicePid(IntPtr handle, out ushort pid);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_GetDeviceSerialNumber(IntPtr handle, IntPtr serialNumber, out byte length, bool convertToASCII);
		[DllImport("CP210xManufacturing.dll", CharSet = CharSet.Auto)]
		private static extern int CP210x_Reset(IntPtr handle);

		public static bool Reset(string portName, out string log)
		{
			StringBuilder logBuilder = new StringBuilder();
			try
			{
				uint numDevices;
				if (!GetNumDevices(out numDevices, logBuilder)) return false;
				if (numDevices < 1)
				{
					logBuilder.AppendLine(String.Format("Devices count detected: {0}.", numDevices));
					return false;
				}

				// Device indexes run from 0 to numDevices - 1. A device that fails to open is
				// skipped without writing a log line.
				for (uint deviceN = 0; deviceN < numDevices; deviceN++)
				{
					// Exceptions from one device are swallowed, so the scan goes on with the next
					// index.
					try
					{
						IntPtr handle;
						int result = CP210x_Open(deviceN, out handle);
						if (result != CP210x_RC_SUCCESS)
						{
							continue;
						}

						// The finally block closes the handle on every exit from here, including
						// each continue and the return after a reset, so the handle is closed
						// after ResetDevice has run.
						try
						{
							ushort vid;
							ushort pid;
							string serial;
							if (!GetDeviceParams(handle, out vid, out pid, out serial)) continue;
							string regPortName;
							if (!GetRegistryPortName(vid, pid, serial, out regPortName)) continue;
							if (String.IsNullOrEmpty(regPortName)) continue;
							if (regPortName == portName)
							{
								return ResetDevice(handle, logBuilder);
							}
						}
						finally
						{
							CP210x_Close(handle);
						}
						
					}
					catch
					{
					}
				}
				// Reached when no device's PortName matched or every candidate failed along the
				// way.
				logBuilder.AppendLine("Device not found or errors occurred.");
				return false;
			}
			finally
			{
				// Assigned in finally so the out log holds everything gathered on every return
				// path, including the early ones.
				log = logBuilder.ToString();
			}
		}

		private static bool GetNumDevices(out uint numDevices, StringBuilder logBuilder)
		{
			// Zeroed first so the out value is defined even when the native call throws.
			numDevices = 0;
			try
			{
				int result = CP210x_GetNumDevices(out numDevices);
				if (result != CP210x_RC_SUCCESS)
				{
					logBuilder.AppendLine(String.Format("CP210x_GetNumDevices return error code: {0}.", result));
					return false;
				}
			}
			catch (Exception e)
			{
				logBuilder.AppendLine(String.Format("CP210x_GetNumDevices exception: {0}.", e.Message));
				return false;
			}

			return true;
		}

		private static bool GetDeviceParams(IntPtr handle, out ushort vid, out ushort pid, out string serial)
		{
			vid = 0;
			pid = 0;
			serial = String.Empty;

			int result = CP210x_GetDeviceVid(handle, out vid);
			if (result != CP210x_RC_SUCCESS) return false;
			result = CP210x_GetDevicePid(handle, out pid);
			if (result != CP210x_RC_SUCCESS) return false;

			IntPtr serialPointer = Marshal.AllocHGlobal(CP210x_MAX_SERIAL_STRLEN);
			try
			{
				byte length;
				// With conversion to ASCII requested, the returned length counts the characters
				// written, and PtrToStringAnsi reads exactly that many from the buffer.
				result = CP210x_GetDeviceSerialNumber(handle, serialPointer, out length, true);
				if (result != CP210x_RC_SUCCESS) return false;

				serial = Marshal.PtrToStringAnsi(serialPointer, length);
				return true;
			}
			finally
			{
				// The buffer is freed on every path, including a failed serial read.
				Marshal.FreeHGlobal(serialPointer);
			}
		}

		private static bool GetRegistryPortName(int vid, ushort pid, string serial, out string portName)
		{
			portName = String.Empty;
			// Example: vid 0x1234, pid 0x00AB and serial "AB 12" give
			// SYSTEM\CurrentControlSet\Enum\USB\VID_1234&PID_00AB\AB_12\Device Parameters. Spaces
			// in the serial become underscores to match the key name.
			string path = String.Format("SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_{0:X4}&PID_{1:X4}\\{2}\\Device Parameters", vid, pid, serial.Replace(' ', '_'));
			RegistryKey regKey = Registry.LocalMachine.OpenSubKey(path);
			if (regKey == null) return false;
			try
			{
				// The as cast yields null when the value is missing or not a string; Reset then
				// skips the device through its empty-name check.
				portName = regKey.GetValue("PortName") as string;
				return true;
			}
			finally
			{
				regKey.Close();
			}
		}

		private static bool ResetDevice(IntPtr handle, StringBuilder logBuilder)
		{
			int result;

			try
			{
				// Native exceptions are logged and turned into a false result instead of
				// propagating.
				result = CP210x_Reset(handle);
			}
			catch (Exception e)
			{
				logBuilder.AppendLine(String.Format("CP210x_Reset exception: {0}.", e.Message));
				return false;
			}

			if (result == CP210x_RC_SUCCESS) return true;
			logBuilder.AppendLine(String.Format("CP210x_Reset return error: {0}.", result));
			return false;
		}
	}
}
