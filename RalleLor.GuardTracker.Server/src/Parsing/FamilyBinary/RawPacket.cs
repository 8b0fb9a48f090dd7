/*
 * Wraps a native library that validates, identifies, packs and unpacks binary device packets, and
 * supplies it with per-unit keys through a callback. Packing and unpacking call the native routine
 * twice: first with no output buffer to learn the needed size, then with an allocated buffer and a
 * 1024-byte unmanaged work buffer to do the work. During these calls the native code calls back
 * with a 15-byte ASCII unit ID, and the callback looks the key up in the supplied key source and
 * writes it into native memory. A negative native result is reported as null, while inconsistent
 * lengths or native exceptions are logged with the data and thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;
using NLog;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
	/// <summary>
	/// Binary packet
	/// </summary>
    public static class RawPacket
    {
		/// <summary>
		/// Cdecl matches the native exports, which receive this delegate as a raw function pointer.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	    private delegate void IdToKeyCallback(IntPtr id, IntPtr key);
		
		/// <summary>
		/// Unit IDs are exchanged as exactly 15 ASCII bytes, in both the callback and GetIdString.
		/// </summary>
		private const int IdLength = 15;
		private const int AuxBufLength = 1024;

		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		[DllImport("GuardTracker.Native.dll", EntryPoint = "pkt0_validate", CallingConvention = CallingConvention.Cdecl)]
	    private static extern int ValidatePkt(byte[] pkt, int pktLen);

		[DllImport("GuardTracker.Native.dll", EntryPoint = "pkt0_get_id", CallingConvention = CallingConvention.Cdecl)]
		private static extern int GetValidPktId(byte[] pkt, int pktLen, byte[] id);

		[DllImport("GuardTracker.Native.dll", EntryPoint = "pkt0_pack", CallingConvention = CallingConvention.Cdecl)]
		private static extern int PktPack(byte[] data, int dataLen, byte[] id, IntPtr idToKey, int flags, byte[] pkt, IntPtr auxBuf);

		[DllImport("GuardTracker.Native.dll", EntryPoint = "pkt0_unpack", CallingConvention = CallingConvention.Cdecl)]
		private static extern int PktUnpack(byte[] pkt, int pktLen, IntPtr idToKey, byte[] data, IntPtr auxBuf);

		/// <summary>
		/// Verifies packets for legitimacy
		/// </summary>
		public static bool IsValid(byte[] packet)
		{
			if (MiscUtils.IsArrayNullOrEmpty(packet))
				return false;
			// Any non-negative native code counts as valid; IsEncrypted relies on the same codes.
			return ValidatePkt(packet, packet.Length) >= 0;
		}

		/// <summary>
		/// Verifies is packet encrypted
		/// </summary>
		public static bool IsEncrypted(byte[] packet)
		{
			var result = ValidatePkt(packet, packet.Length);
			// A negative code means the packet is not valid, so callers are expected to check
			// IsValid first.
			if (result < 0)
				throw new InternalException();
			// Code 1 means encrypted; any other non-negative code means not encrypted.
			return result == 1;
		}

		/// <summary>
		/// Retrieve IMEI
		/// </summary>
		public static string GetId(byte[] packet)
        {
			if (packet == null || packet.Length == 0)
				return null;
			
	        // The native routine writes into 16 bytes, but only the first 15 are decoded into the
	        // ID string.
	        var id = new byte[16];
			if (GetValidPktId(packet, packet.Length, id) < 0)
				return null;
		    
			return GetIdString(id);
		}

        public static byte[] Pack(byte[] data)
		{
			return Pack(data, null, 0, null);
		}

		/// <summary>
		/// Binary packet creates
		/// </summary>
		/// <param name="data">Data to pack</param>
		/// <param name="id">Unit ID to link with</param>
		/// <param name="flags">Flags</param>
		/// <param name="keySource">Source of keys</param>
		/// <returns>Packet created from specified raw data</returns>
		public static byte[] Pack(byte[] data, string id, int flags, IKeySource keySource)
		{
			// The callback captures keySource, so the native code asks for keys by ID during
			// packing.
			var keyCallback = new IdToKeyCallback((identifier, key) => IdToKey(keySource, identifier, key));
			var keyCallbackPtr = Marshal.GetFunctionPointerForDelegate(keyCallback);
			var idBytes = GetIdBytes(id);
			int length1;
			try
			{
				// Sizing pass: null output and a zero work buffer make the native routine return
				// only the length the packet needs.
				length1 = PktPack(data, data.Length, idBytes, keyCallbackPtr, flags, null, IntPtr.Zero);
				}
			catch
			{
				logger.Error(ByteArrayFormatter.Instance, "First PktPack throw exception: data = {0}", data);
				throw;
			}
			if (length1 < 0)
			{
				logger.Trace("First PktPack return error = {0}", length1);
				return null;
			}
			// The work buffer is unmanaged and freed in the finally block, so it is released on
			// every return or throw.
			var auxBuf = Marshal.AllocHGlobal(AuxBufLength);
			try
			{
				var result = new byte[length1];
				int length2;
				try
				{
					length2 = PktPack(data, data.Length, idBytes, keyCallbackPtr, flags, result, auxBuf);
				}
				catch
				{
					logger.Error(ByteArrayFormatter.Instance, "Second PktPack throw exception: data = {0}", data);
					throw;
				}
				if (length2 < 0)
				{
					logger.Trace("Second PktPack return error = {0}", length2);
					return null;
				}

				// The filling pass must report between 1 and the sizing length; for example, 40
				// from sizing and 52 here would mean the buffer was too small, so this throws.
				if (length2 == 0 || length2 > length1)
				{
					logger.Error(ByteArrayFormatter.Instance, "Incorrect second PktPack result: length1 = {0}, length2 = {1}, data = {2}", length1, length2, data);
					throw new InternalException();
				}

				// Keeps the delegate reachable until the native calls are done, so its function
				// pointer still points at live code.
				GC.KeepAlive(keyCallback);

				return result;
			}
			finally
			{
				Marshal.FreeHGlobal(auxBuf);
			}
		}

		/// <summary>
		/// Binary packet unpacks
		/// </summary>
		/// <param name="packet">Packet to unpack</param>
		/// <param name="keySource">Source of keys</param>
		/// <returns>unpacked</returns>
		public static byte[] Unpack(byte[] packet, IKeySource keySource)
		{
			var keyCallback = new IdToKeyCallback((identifier, key) => IdToKey(keySource, identifier, key));
			var keyCallbackPtr = Marshal.GetFunctionPointerForDelegate(keyCallback);
			int length1;
			try
			{
				// Sizing pass, as in Pack: with no output buffer the result is the maximum length
				// of the unpacked data.
				length1 = PktUnpack(packet, packet.Length, keyCallbackPtr, null, IntPtr.Zero);
			}
			catch
			{
				logger.Error(ByteArrayFormatter.Instance, "First PktUnpack throw exception: packet = {0}", packet);
				throw;
			}
			if (length1 < 0)
			{
				logger.Trace(ByteArrayFormatter.Instance, "First PktUnpack return error: length1 = {0}, packet = {1}", length1, packet);
				return null;
			}

			var auxBuf = Marshal.AllocHGlobal(AuxBufLength);
			try
			{
				var buf = new byte[length1];
				int length2;
				try
				{
					length2 = PktUnpack(packet, packet.Length, keyCallbackPtr, buf, auxBuf);
				}
				catch
				{
					logger.Error(ByteArrayFormatter.Instance, "Second PktUnpack throw exception: packet = {0}", packet);
					throw;
				}
				if (length2 < 0)
				{
					logger.Trace("Second PktUnpack return error = {0}", length2);
					return null;
				}
				if (length2 == 0 || length2 > length1)
				{
					logger.Error(ByteArrayFormatter.Instance, "Incorrect second PktUnpack result: length1 = {0}, length2 = {1}, packet = {2}", length1, length2, packet);
					throw new InternalException();
				}
				GC.KeepAlive(keyCallback);

				// The unpacked length can be shorter than the sizing estimate, so only the first
				// length2 bytes are copied out.
				var result = new byte[length2];
				Array.Copy(buf, result, result.Length);
				logger.Trace(ByteArrayFormatter.Instance, "data = {0}", result);
				return result;
			}
			finally
			{
				Marshal.FreeHGlobal(auxBuf);
			}
		}

		/// <summary>
		/// Invoked from native code: reads the requested 15-byte ID from the pointer, looks up its
		/// key, and writes the key bytes to the native key buffer.
		/// </summary>
		private static void IdToKey(IKeySource keySource, IntPtr id, IntPtr key)
		{
			var idBytes = ReadByteArray(id, IdLength);
			var keyBytes = keySource[GetIdString(idBytes)];
			WriteByteArray(key, keyBytes);
		}

		private static byte[] ReadByteArray(IntPtr ptr, int length)
		{
			var result = new byte[length];
			for (var i = 0; i < result.Length; ++i)
				result[i] = Marshal.ReadByte(ptr, i);
			return result;
		}

		private static void WriteByteArray(IntPtr ptr, byte[] data)
		{
			// When the key source has no key, nothing is written and the native buffer keeps its
			// contents.
			if (data == null)
				return;
			for (var i = 0; i < data.Length; ++i)
				Marshal.WriteByte(ptr, i, data[i]);
		}

        private static byte[] GetIdBytes(string idString)
        {
            // Null or empty IDs become a null array for the native packer.
            return string.IsNullOrEmpty(idString) ? 
                null : Encoding.ASCII.GetBytes(idString);
        }

        private static string GetIdString(byte[] idBytes)
        {
            return Encoding.ASCII.GetString(idBytes, 0, IdLength);
        }
    }
}
