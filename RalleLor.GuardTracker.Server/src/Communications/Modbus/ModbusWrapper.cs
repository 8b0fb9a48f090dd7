/*
 * Static P/Invoke layer over the native libmodbus library: most public methods trace their
 * arguments and forward to the matching native export. A caller creates an RTU context with
 * NewRtu, configures timeouts and slave address, calls Connect, exchanges registers, then Close
 * and Free; the IntPtr context belongs to the caller and nothing here tracks it. Failures come
 * back as return codes, with errno read through GetErrorCode or GetErrorText right after the
 * failing call.
 */
using System;
using System.Runtime.InteropServices;
using RalleLor.GuardTracker.Common.Diagnostics;
using NLog;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    public static class ModbusWrapper
    {
        /// <summary>
        /// Returns IntPtr.Zero when libmodbus cannot create the context; under the default ANSI
        /// charset the device string and parity char marshal as a C string and a single byte.
        /// </summary>
        [DllImport("libmodbus.dll", EntryPoint = "modbus_new_rtu", SetLastError = true)]
        private static extern IntPtr NewRtuCore(string device, int baud, char parity, int dataBit, int stopBit);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_connect", SetLastError = true)]
        private static extern int ConnectCore(IntPtr ctx);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_close")]
        private static extern void CloseCore(IntPtr ctx);

        /// <summary>
        /// Releases the context memory, so it must follow Close and the pointer must not be used
        /// afterwards.
        /// </summary>
        [DllImport("libmodbus.dll", EntryPoint = "modbus_free")]
        private static extern void FreeCore(IntPtr ctx);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_flush", SetLastError = true)]
        private static extern int FlushCore(IntPtr ctx);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_set_response_timeout")]
        private static extern void SetResponseTimeoutCore(IntPtr ctx, uint sec, uint usec);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_set_byte_timeout")]
        private static extern void SetByteTimeoutCore(IntPtr ctx, uint sec, uint usec);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_set_slave", SetLastError = true)]
        private static extern int SetSlaveCore(IntPtr ctx, int slave);

        /// <summary>
        /// The blittable ushort arrays are pinned and passed directly, so native code fills dst in
        /// place without bounds checks; src needs writeCount values and dst room for readCount.
        /// </summary>
        [DllImport("libmodbus.dll", EntryPoint = "modbus_write_and_read_registers", SetLastError = true)]
        private static extern int WriteAndReadRegistersCore(IntPtr ctx, int writeAddr, int writeCount, ushort[] src, int readAddr, int readCount, ushort[] dst);

        // libmodbus exports no get_errno; errno of the last call above (SetLastError) comes back
        // through GetLastWin32Error on Mono.
        private static int GetErrno() => Marshal.GetLastWin32Error();

        [DllImport("libmodbus.dll", EntryPoint = "modbus_strerror")]
        private static extern IntPtr GetErrnoStr(int errnum);

        [DllImport("libmodbus.dll", EntryPoint = "modbus_set_debug")]
        private static extern IntPtr SetDebugCore(IntPtr ctx, int flag);

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Per-request register limits of the Modbus protocol; 125 read registers are 250 data
        /// bytes, and a combined write-and-read carries at most 121 written registers.
        /// </summary>
        public const int MODBUS_MAX_READ_REGISTERS = 125;
        public const int MODBUS_MAX_WRITE_REGISTERS = 123;
        public const int MODBUS_MAX_RW_WRITE_REGISTERS = 121;

        public static IntPtr NewRtu(string device, int baud, char parity, int dataBit, int stopBit)
        {
            logger.Trace("device = {0}, baud = {1}, parity = {2}, dataBit = {3}, stopBit = {4}", device, baud, parity, dataBit, stopBit);
            return NewRtuCore(device, baud, parity, dataBit, stopBit);
        }

        public static int Connect(IntPtr ctx)
        {
            logger.Trace("ctx = {0}", ctx );
            return ConnectCore(ctx);
        }

        public static void Close(IntPtr ctx)
        {
            logger.Trace("ctx = {0}", ctx );
            CloseCore(ctx);
        }

        public static void Free(IntPtr ctx)
        {
            logger.Trace("ctx = {0}", ctx );
            FreeCore(ctx);
        }

        public static int Flush(IntPtr ctx)
        {
            logger.Trace("ctx = {0}", ctx );
            return FlushCore(ctx);
        }

        /// <summary>
        /// Both 64-bit fields are cast to uint before the native call; sec = 0, usec = 500000 sets
        /// a 0.5 s wait for a reply.
        /// </summary>
        public static void SetResponseTimeout(IntPtr ctx, ref Timeval timeout)
        {
            logger.Trace("ctx = {0}, timeout.sec = {1}, timeout.usec = {2}", ctx, timeout.sec, timeout.usec );
            SetResponseTimeoutCore(ctx, (uint)timeout.sec, (uint)timeout.usec);
        }

        /// <summary>
        /// Sets the longest allowed silence between bytes of one reply, converted the same way as
        /// the response timeout.
        /// </summary>
        public static void SetByteTimeout(IntPtr ctx, ref Timeval timeout)
        {
            logger.Trace("ctx = {0}, timeout.sec = {1}, timeout.usec = {2}", ctx, timeout.sec, timeout.usec );
            SetByteTimeoutCore(ctx, (uint)timeout.sec, (uint)timeout.usec);
        }

        /// <summary>
        /// Sets the unit address used by later requests on this context; returns -1 on failure.
        /// </summary>
        public static int SetSlave(IntPtr ctx, int slave)
        {
            logger.Trace("ctx = {0}, slave = {1}", ctx, slave );
            return SetSlaveCore(ctx, slave);
        }

        /// <summary>
        /// Sends one combined write-then-read request and returns the count of registers read, or
        /// -1 with errno set.
        /// </summary>
        public static int WriteAndReadRegisters(IntPtr ctx, int writeAddr, int writeCount, ushort[] src, int readAddr, int readCount, ushort[] dst)
        {
            logger.Trace<IntPtr, ushort[]>(UshortArrayFormatter.Instance, "ctx = {0}, src = {1}", ctx, src );
            return WriteAndReadRegistersCore(ctx, writeAddr, writeCount, src, readAddr, readCount, dst);
        }

        public static Task<int> WriteAndReadRegistersAsync(IntPtr ctx, int writeAddr, int writeCount, ushort[] src, int readAddr, int readCount, ushort[] dst, CancellationToken ct)
        {
            logger.Trace<IntPtr, ushort[]>(UshortArrayFormatter.Instance, "ctx = {0}, src = {1}", ctx, src );
            // The token is checked only here; once the task starts, cancelling does not interrupt
            // the blocking native call, which runs until a reply or the response timeout.
            ct.ThrowIfCancellationRequested();
            // Moves the blocking call to a thread-pool thread; src and dst are captured, so they
            // must stay untouched until the task completes.
            return Task.Run(() => WriteAndReadRegistersCore(ctx, writeAddr, writeCount, src, readAddr, readCount, dst));
        }

        /// <summary>
        /// Must be called before any other SetLastError import on this thread, since each such call
        /// overwrites the stored value.
        /// </summary>
        public static int GetErrorCode()
        {
            return GetErrno();
        }

        public static string GetErrorText()
        {
            var errorcode = GetErrno();
            // The returned pointer refers to a native message string; PtrToStringAnsi copies it
            // and the pointer is not freed here.
            var p = GetErrnoStr(errorcode);
            return Marshal.PtrToStringAnsi(p);
        }

        public static void SetDebug(IntPtr ctx, bool flag)
        {
            // No trace logging here; the bool becomes 1 or 0 and the native result is discarded.
            SetDebugCore(ctx, flag ? 1 : 0);
        }

        /// <summary>
        /// Passed to the native timeout setters as two 32-bit values by value (libmodbus 3.1);
        /// both fields are declared as 64-bit values.
        /// </summary>
        public struct Timeval
        {
            public long sec;
            public long usec;
        }

    }
}
