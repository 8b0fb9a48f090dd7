/*
 * Wraps the native codec's version-3 packet functions behind byte-array methods that log failures
 * and return the codec's negative error codes unchanged. GetHeaderLength and GetDataLength size
 * the parts of an incoming packet, while ValidatePacket and GetDialogId inspect a whole one.
 * UnpackData and PackData each call the codec twice: first with no output buffer to learn the
 * size, then with a buffer of exactly that size. Both calls receive the same scratch buffer and
 * the caller's SessionState by reference, and InitSessionState hands that state to the codec's
 * initialiser.
 */
using System;
using System.Runtime.InteropServices;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Access to the raw packets of version 3 (TCP, with a dialog id) in the native packet codec;
    /// the same calling rules as RawPacket1.
    /// </summary>
    internal static class RawPacket3
    {
        /// <summary>
        /// Each import passes arrays to the native library as pointers with a separate length
        /// argument, using the Cdecl convention.
        /// </summary>
        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_get_header_len",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetHeaderLengthCore(byte version);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_get_data_len",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetDataLength(byte[] header, int length);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_validate_packet",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int ValidatePacket(byte[] packet, int length);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_get_dialog_id",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetDialogId(byte[] packet, int length);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_unpack",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int Unpack(byte[] packet, int length, byte[] key,
                                         byte[] data, byte[] aux, ref SessionState state);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_pack",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int Pack(byte[] data, int length, byte[] key, byte dialogId, byte[] packet,
                                       byte[] aux, ref SessionState state);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt3_init_state",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void InitSessionStateCore(ref SessionState state);

        /// <summary>
        /// Header length of a packet of the version; 0 from the codec is an internal fault.
        /// </summary>
        public static int GetHeaderLength(byte version)
        {
            // A negative code is only traced and is still returned to the caller, so -3 comes back
            // as -3. Only a zero result throws.
            var retval = GetHeaderLengthCore(version);

            if (retval < 0)
                logger.Trace("GetHeaderLengthCore return error = {0}", retval);

            if (retval == 0)
            {
                // The explicit generic arguments keep the int and the byte from being boxed into
                // an object array for the log call.
                logger.Error<int, byte>("Incorrect GetHeaderLengthCore result: length = {0}, version = {1}",
                    retval, version);
                throw new InternalException();
            }

            return retval;
        }

        /// <summary>
        /// Length of the rest of the packet after the header, or a negative error code.
        /// </summary>
        public static int GetDataLength(byte[] header)
        {
            // The length is taken from the managed array, so the codec reads exactly header.Length
            // bytes. A null header throws NullReferenceException here, before the codec is called.
            var retval = GetDataLength(header, header.Length);

            if (retval < 0)
                logger.Trace("GetDataLength return error = {0}", retval);

            return retval;
        }

        /// <summary>
        /// Negative: rejected; 1: sealed with a key; 0: plain.
        /// </summary>
        public static int ValidatePacket(byte[] packet)
        {
            var retval = ValidatePacket(packet, packet.Length);

            if (retval < 0)
                logger.Trace("ValidatePacket return error = {0}", retval);

            return retval;
        }

        /// <summary>
        /// Dialog id of the packet, or a negative error code.
        /// </summary>
        public static int GetDialogId(byte[] packet)
        {
            var retval = GetDialogId(packet, packet.Length);

            if (retval < 0)
                logger.Trace("GetDialogId return error = {0}", retval);

            return retval;
        }

        /// <summary>
        /// Negative: error; otherwise the length of the unpacked data in result.
        /// </summary>
        public static int UnpackData(byte[] packet, byte[] key, ref SessionState state, out byte[] result)
        {
            result = null;
            // This scratch buffer is allocated fresh on each call and is sized to RawPacket1's
            // limit. The same buffer is passed to both codec calls.
            var aux = new byte[RawPacket1.MaxPacketLength];

            // Sizing call with no output buffer, then the call that fills it.
            var retval0 = Unpack(packet, packet.Length, key, null, aux, ref state);

            if (retval0 < 0)
            {
                logger.Trace("First Unpack return error = {0}", retval0);
                return retval0;
            }

            // The buffer is sized from the first call. If the second call reports fewer bytes,
            // result keeps the longer array: with 40 then 36, result has 40 bytes and only the
            // first 36 count. Callers should therefore use the returned length.
            var data = new byte[retval0];
            var retval = Unpack(packet, packet.Length, key, data, aux, ref state);

            if (retval < 0)
            {
                logger.Trace("Second Unpack return error = {0}", retval);
                return retval;
            }

            // A second length larger than the sizing call's does not fit the buffer that was
            // allocated. The codec contradicting itself this way is treated as an internal fault,
            // not as an error code.
            if (retval > retval0)
            {
                logger.Error((IFormatProvider)ByteArrayFormatter.Instance,
                             "Incorrect second Unpack result: length1 = {0}, length2 = {1}, packet = {2}",
                             retval0, retval, packet);
                throw new InternalException();
            }

            result = data;
            // The unpacked bytes are logged at trace level through ByteArrayFormatter;
            // result.Length can exceed the returned length, as noted above.
            logger.Trace((IFormatProvider)ByteArrayFormatter.Instance, "data = {0}", result);
            return retval;
        }

        /// <summary>
        /// Negative: error; otherwise the length of the packet in result.
        /// </summary>
        public static int PackData(byte[] data, byte[] key, byte dialogId, ref SessionState state, out byte[] result)
        {
            result = null;
            var aux = new byte[RawPacket1.MaxPacketLength];

            // The input is logged before packing, so it appears even when the codec then fails.
            logger.Trace((IFormatProvider)ByteArrayFormatter.Instance, "data = {0}, dialogId = {1}", data, dialogId);

            var retval0 = Pack(data, data.Length, key, dialogId, null, aux, ref state);

            if (retval0 < 0)
            {
                logger.Trace("First Pack return error = {0}", retval0);
                return retval0;
            }

            var packet = new byte[retval0];
            var retval = Pack(data, data.Length, key, dialogId, packet, aux, ref state);

            if (retval < 0)
            {
                logger.Trace("Second Pack return error = {0}", retval);
                return retval;
            }

            // Unlike UnpackData, a zero-length second result is also an internal fault here, so a
            // successful PackData returns at least one byte.
            if ((retval == 0) || (retval > retval0))
            {
                logger.Error((IFormatProvider)ByteArrayFormatter.Instance,
                             "Incorrect second Pack result: length1 = {0}, length2 = {1}, data = {2}",
                             retval0, retval, data);
                throw new InternalException();
            }

            result = packet;
            return retval;
        }

        public static void InitSessionState(ref SessionState state)
        {
            // The struct is passed by reference so that the codec fills in the caller's own copy.
            InitSessionStateCore(ref state);
        }

        /// <summary>
        /// A single logger is shared by every method of this static class.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
