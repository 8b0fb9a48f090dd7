using System;
using System.Runtime.InteropServices;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// Windows API declarations: the registry (serial port list) and the MCI sound commands.
    /// Where the Windows library is absent (Mono on Linux), the MCI calls return an error code.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// The predefined Windows handle value for this root key, kept pointer-sized to match the
        /// registry calls.
        /// </summary>
        public static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);

        public const int MCI_OPEN = 0x0803;
        public const int MCI_CLOSE = 0x0804;
        public const int MCI_PLAY = 0x0806;
        public const int MCI_SEEK = 0x0807;
        public const int MCI_NOTIFY = 0x00000001;
        public const int MCI_SEEK_TO_START = 0x00000100;

        /// <summary>
        /// Returned instead of a DllNotFoundException or EntryPointNotFoundException, so callers
        /// handle a missing winmm.dll like a missing sound device.
        /// </summary>
        private const int MCIERR_DEVICE_NOT_INSTALLED = 256 + 50;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MCI_OPEN_PARMS
        {
            /// <summary>
            /// Sequential layout keeps the fields in declared order; their order and types must
            /// stay as in the native structure.
            /// </summary>
            public IntPtr dwCallback;
            public int wDeviceID;
            public int lpstrDeviceType;
            public string lpstrElementName;
            public string lpstrAlias;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MCI_PLAY_PARMS
        {
            public IntPtr dwCallback;
            public int dwFrom;
            public int dwTo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MCI_SEEK_PARMS
        {
            public IntPtr dwCallback;
            public int dwTo;
        }

        /// <summary>
        /// Returns 0 on success; a key opened here must be released with RegCloseKey.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Ansi)]
        public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int options, int samDesired, out UIntPtr phkResult);

        [DllImport("advapi32.dll")]
        public static extern int RegQueryInfoKey(UIntPtr hKey, UIntPtr lpClass, UIntPtr lpcClass, UIntPtr lpReserved,
            UIntPtr lpcSubKeys, UIntPtr lpcMaxSubKeyLen, UIntPtr lpcMaxClassLen, UIntPtr lpcValues2,
            out int lpcValues, out int lpcMaxValueNameLen, UIntPtr lpcMaxValueLen, UIntPtr lpcbSecurityDescriptor);

        [DllImport("advapi32.dll", EntryPoint = "RegEnumValueA")]
        public static extern int RegEnumValue(UIntPtr hKey, int dwIndex, byte[] lpValueName, ref int lpcchValueName,
            UIntPtr lpReserved, out int lpType, byte[] lpData, ref int lpcbData);

        [DllImport("advapi32.dll")]
        public static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// One overload per parameter type, all bound to the same ANSI export, so each structure is
        /// marshaled by reference with its own layout.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mciSendCommandA")]
        private static extern int mciSendCommandNative(int deviceId, int message, int flags, IntPtr param);

        [DllImport("winmm.dll", EntryPoint = "mciSendCommandA")]
        private static extern int mciSendCommandNative(int deviceId, int message, int flags, ref MCI_OPEN_PARMS param);

        [DllImport("winmm.dll", EntryPoint = "mciSendCommandA")]
        private static extern int mciSendCommandNative(int deviceId, int message, int flags, ref MCI_PLAY_PARMS param);

        [DllImport("winmm.dll", EntryPoint = "mciSendCommandA")]
        private static extern int mciSendCommandNative(int deviceId, int message, int flags, ref MCI_SEEK_PARMS param);

        /// <summary>
        /// Only a missing library or entry point becomes an error code; any other exception still
        /// propagates.
        /// </summary>
        public static int mciSendCommand(int deviceId, int message, int flags, IntPtr param)
        {
            try { return mciSendCommandNative(deviceId, message, flags, param); }
            catch (DllNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
            catch (EntryPointNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
        }

        /// <summary>
        /// param is ref so what MCI_OPEN writes back, such as wDeviceID, reaches the caller's
        /// structure.
        /// </summary>
        public static int mciSendCommand_OPEN(int deviceId, int message, int flags, ref MCI_OPEN_PARMS param)
        {
            try { return mciSendCommandNative(deviceId, message, flags, ref param); }
            catch (DllNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
            catch (EntryPointNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
        }

        public static int mciSendCommand_PLAY(int deviceId, int message, int flags, ref MCI_PLAY_PARMS param)
        {
            try { return mciSendCommandNative(deviceId, message, flags, ref param); }
            catch (DllNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
            catch (EntryPointNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
        }

        public static int mciSendCommand_SEEK(int deviceId, int message, int flags, ref MCI_SEEK_PARMS param)
        {
            try { return mciSendCommandNative(deviceId, message, flags, ref param); }
            catch (DllNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
            catch (EntryPointNotFoundException) { return MCIERR_DEVICE_NOT_INSTALLED; }
        }
    }
}
