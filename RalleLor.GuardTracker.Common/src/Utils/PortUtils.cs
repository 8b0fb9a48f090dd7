/*
 * Lists serial port names by reading each value under HKLM\HARDWARE\DEVICEMAP\SERIALCOMM through
 * WinApi calls and keeping its string data. If the key can't be opened or queried, the result is
 * an empty array. Exceptions are swallowed, so callers get whatever was collected.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Text;

namespace RalleLor.GuardTracker.Common.Utils
{
	public class PortUtils
	{
		public static string[] GetPortNames()
		{
			// Read all available serial ports from registry folder HKLM\HARDWARE\DEVICEMAP\SERIALCOMM.
			List<string> list = new List<string>();
			try
			{
				UIntPtr hKey;
				if (WinApi.RegOpenKeyEx(WinApi.HKEY_LOCAL_MACHINE, "HARDWARE\\DEVICEMAP\\SERIALCOMM", 0, 1, out hKey) != 0)
					return new string[0];
				try
				{
					int lpcValues;
					if (WinApi.RegQueryInfoKey(hKey, UIntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, UIntPtr.Zero, out lpcValues, out int _, UIntPtr.Zero, UIntPtr.Zero) != 0)
						return new string[0];
					int dwIndex = 0;
					while (true)
					{
						byte[] lpValueName = new byte[1024];
						byte[] lpData = new byte[1024];
						int lpcchValueName = lpValueName.Length;
						int lpcbData = lpData.Length;
						int lpType;
						// Enumeration stops at the first nonzero result, which includes moving
						// past the last value. The size variables are reset each pass because the
						// call writes the actual lengths back into them.
						if (WinApi.RegEnumValue(hKey, dwIndex, lpValueName, ref lpcchValueName, UIntPtr.Zero, out lpType, lpData, ref lpcbData) != 0)
							break;
						if (lpType == 1)
						{
							var terminatingInd = GetNullTerminatingStringLength(lpData);
							list.Add(Encoding.ASCII.GetString(lpData, 0, terminatingInd));
						}
						++dwIndex;
					}
				}
				finally
				{
					WinApi.RegCloseKey(hKey);
				}
			}
			catch
			{
			}

			return list.ToArray();
		}

		/// <summary>
		/// Returns the index of the first zero byte, which is the text length. A buffer with no
		/// zero byte gives 0, so that value is added as an empty name.
		/// </summary>
		static Int32 GetNullTerminatingStringLength(Byte[] data)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] == 0) return i;
			}
			return 0;
		}
	}
}
