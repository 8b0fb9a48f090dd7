using System;

namespace RalleLor.GuardTracker.Server.Platform
{
    // Названия .dll-ек, используемых сервером.
    internal static class NativeHelper
    {
        /// <summary>
        /// The names of the native libraries that the server loads.
        /// </summary>
        public const String GTNativeLib = "GuardTracker.Native.dll";  // Обертка нативного .so.
        public const String ModbusLib = "libmodbus.dll";              // libmodbus из состава GuardTracker
    }
}
