using System;
using System.Collections.Generic;
using System.IO;

using RalleLor.GuardTracker.Common.Communications;
using RalleLor.GuardTracker.Common.Utils;

using NLog;

namespace RalleLor.GuardTracker.Server.Communications
{
	/// <summary>
	/// Builds outgoing unit messages and classifies incoming ones by their leading bytes and exact
	/// length. Multi-byte fields are little-endian.
	/// </summary>
	internal static class MessageHelper
    {
		private static readonly Logger logger = NLog.LogManager.GetCurrentClassLogger();

		public static readonly byte[] PingPeriodReq = new byte[2] { 0x01, 0x10 };

		public static readonly byte[] GetRelayConnectionState = new byte[2] { 0x01, 0x12 };

		public static readonly byte[] GetRelayAuthentication = new byte[2] { 0x01, 0x13 };

		public static readonly byte[] DeviceInfoReq = new byte[2] { 0x01, 0x01 };

    	public static readonly byte[] DeviceInfoAck = new byte[3] { 0x01, 0x0B, 0x00 };

		public static readonly byte[] Ok = new byte[2] { 0x00, 0x01 };

		public static readonly byte[] Error = new byte[2] { 0x00, 0x02 };

		public static readonly byte[] ArmUnit = new byte[3] { 0x01, 0x02, 0x01 };

		public static readonly byte[] DisarmUnit = new byte[3] { 0x01, 0x02, 0x02 };

		public static readonly byte[] SysInfoReq = new byte[2] { 0x01, 0x00 };

		public static readonly byte[] GpsPointReq = new byte[2] { 0x01, 0x04 };

		public static readonly byte[] GPSWayPointReq = new byte[3] { 0x01, 0x05, 0x00 };

		public static readonly byte[] DevRestartCmd = new byte[3] { 0x01, 0x0A, 0x00 };

		/// <summary>
		/// Two zero bytes; the array is created zero-filled.
		/// </summary>
		public static readonly byte[] EventsReq = new byte[2];

		public static readonly byte[] Pong = new byte[1] { 0x08 };

		#region Request message generation

		/// <summary>
		/// Gets the arm disarm partitions cmd.
		/// </summary>
		/// <param name="armNumbers">Array with Partition numbers for arm</param>
		/// <param name="disarmNumbers">Partition numbers for disarm</param>
		public static byte[] GetArmDisarmPartitions(int[] armNumbers, int[] disarmNumbers)
		{
			// Each partition uses two bits: bit 0 of the pair means arm, bit 1 means disarm.
			// Partition n sits at bits 2(n-1), so only partitions 1 to 4 fit in the byte. Example:
			// arm {1}, disarm {3} gives 0x01 | 0x20 = 0x21.
			byte partitions = 0;

			if (armNumbers != null)
			{
				foreach (var armNumber in armNumbers)
					partitions |= (byte)(0x01 << (armNumber - 1) * 2);
			}

			if (disarmNumbers != null)
			{
				foreach (var disarmNumber in disarmNumbers)
					partitions |= (byte)(0x02 << (disarmNumber - 1) * 2);
			}

			byte[] message = { 0x01, 0x02, partitions };

			return message;
		}

		/// <summary>
		/// Gets the outs state CMD.
		/// </summary>
		/// <param name="numbersOn">Numbers of output that must be switched on.</param>
		/// <param name="numbersOff">Numbers of output that must be switched off.</param>
		public static byte[] GetOutsStateCmd(int[] numbersOn, int[] numbersOff)
		{
			// Two header bytes plus one byte per output, so outputs 1 to 7 are addressable. Output
			// n sits at index n+1. Outputs not listed stay 0.
			byte[] message = new byte[9];

			message[0] = 0x01;
			message[1] = 3;

			Array.ForEach((numbersOn ?? new int[0]), number => { message[2 + number - 1] = 0x01; });

			// Applied after the "on" list, so an output given in both lists ends up as 0x02.
			Array.ForEach((numbersOff ?? new int[0]), number => { message[2 + number - 1] = 0x02; });

			return message;
		}

		/// <summary>
		/// Gets the GPS way cut CMD.
		/// </summary>
		/// <param name="count">Count of way points to keep</param>
		public static byte[] GetGPSWayCutCmd(uint count)
		{
			// Only the two low bytes of the little-endian value are sent, so counts above 65535
			// are truncated.
			var uintBytes = GetUintBytes(count);

			return new byte[4] { 0x01, 0x06, uintBytes[0], uintBytes[1] };
		}

		/// <summary>
		/// Gets the fw wr CMD.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="data">The data.</param>
		/// <param name="last">If true -  it is last block of data.</param>
		public static byte[] GetFwWrCmd(uint address, byte[] data, bool last)
		{
			logger.Trace("address = {0}, last = {1}", address, last);

			// Layout: 0x01, 0x09, last flag, 4-byte address, 2-byte length, then the data. Header
			// is 9 bytes.
			byte[] message = new byte[9 + data.Length];

			message[0] = 0x01;
			message[1] = 0x09;
			message[2] = last ? (byte)0x01 : (byte)0x0;

			var addressBytes = GetUintBytes(address);
			addressBytes.CopyTo(message, 3);

			// The length field is 16 bits, so a block longer than 65535 bytes would carry a
			// truncated length.
			var countBytes = GetUshortBytes((ushort)data.Length);
			countBytes.CopyTo(message, 7);

			// data
			data.CopyTo(message, 9);

			return message;
		}

		/// <summary>
		/// Gets the cfg wr CMD.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="data">The data.</param>
		/// <param name="last">If true -  it is last block of data.</param>
		public static byte[] GetCfgWrCmd(uint address, byte[] data, bool last)
		{
			logger.Trace("address = {0}, last = {1}", address, last);

			// Same 9-byte layout as the firmware write, with command byte 0x0C.
			byte[] message = new byte[9 + data.Length];

			message[0] = 0x01;
			message[1] = 0x0C;
			message[2] = last ? (byte)0x01 : (byte)0x0;

			var addressBytes = GetUintBytes(address);
			addressBytes.CopyTo(message, 3);

			var countBytes = GetUshortBytes((ushort)data.Length);
			countBytes.CopyTo(message, 7);

			// data
			data.CopyTo(message, 9);

			return message;
		}

		/// <summary>
		/// Gets the cfg rd CMD.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="count">The count.</param>
		public static byte[] GetCfgRdCmd(uint address, ushort count)
		{
			logger.Trace("address = {0}, count = {1}", address, count);

			// Layout: 0x01, 0x0D, 4-byte address, 2-byte count, with no last-flag byte.
			byte[] message = new byte[8];

			message[0] = 0x01;
			message[1] = 0x0D;

			var addressBytes = GetUintBytes(address);
			addressBytes.CopyTo(message, 2);

			var countBytes = GetUshortBytes(count);
			countBytes.CopyTo(message, 6);

			return message;
		}

		/// <summary>
		/// Gets the cfg pack data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="last">if set to <c>true</c> - this is last data block.</param>
		public static byte[] GetCfgPackData(byte[] data, out bool last)
		{
			// The last-block flag is bit 0 of the second byte. The first 8 bytes are header and
			// are stripped. A message shorter than 8 bytes makes the array size negative and
			// throws.
			last = (data[1] & 0x01) != 0;
			int headerLength = 8;

			var messageData = new byte[data.Length - headerLength];

			Array.Copy(data, headerLength, messageData, 0, messageData.Length);

			logger.Trace("length = {0}, last = {1}", data.Length, last);

			return messageData;
		}
		#endregion

		#region Response message handling

		/// <summary>
		/// Gets the GPS way cut result value.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="value">The value.</param>
		public static bool GetGPSWayCutResultValue(byte[] message, out ushort value)
		{
			value = 0;
				
			byte errCode = message[1];
			if (errCode != 0)
			{
				logger.Trace("error code = {0}", errCode);
				
				// Not allowed remove all Way points
				return false;
			}

			// Bytes 2 and 3 form a little-endian count, e.g. 0x10, 0x02 gives 0x0210 = 528.
			value = FromUnsignedInt(message[2], message[3]);

			return true;
		}

		/// <summary>
		/// Gets the ping period.
		/// </summary>
		/// <param name="message">The message.</param>
		public static TimeSpan GetPingPeriod(byte[] message)
		{
			// The unit reports the period as whole minutes in one byte, 0 to 255.
			return TimeSpan.FromMinutes(message[1]);
		}

		/// <summary>
		/// Gets the check password CMD.
		/// </summary>
		/// <param name="password">The password.</param>
		public static byte[] GetCheckPasswordCmd(byte[] password)
		{
			// Two header bytes plus a 9-byte field. Shorter passwords are zero-padded, and longer
			// ones make Array.Copy throw.
			byte[] message = new byte[11];
			
			message[0] = 0x01;
			message[1] = 0x0F;
			
			if (!MiscUtils.IsArrayNullOrEmpty(password))
				Array.Copy(password, 0, message, 2, password.Length);

			return message;
		}

		/// <summary>
		/// Gets the return code.
		/// </summary>
		/// <param name="message">The message.</param>
		public static byte GetReturnCode(byte[] message)
		{
			return message[1];
		}

		/// <summary>
		/// From the unsigned int.
		/// </summary>
		/// <param name="b1">The b1.</param>
		/// <param name="b2">The b2.</param>
		public static ushort FromUnsignedInt(byte b1, byte b2)
		{
			// Little-endian: b1 is the low byte.
			return (ushort)(b1 | (b2 << 8));
		}

		/// <summary>
		/// Gets the uint bytes.
		/// </summary>
		/// <param name="value">The value.</param>
		private static byte[] GetUintBytes(uint value)
		{
			byte[] valBytes = new byte[4];

			// BinaryWriter always writes little-endian, whatever the host byte order.
			BinaryWriter writer = new BinaryWriter(new MemoryStream(valBytes));
			writer.Write(value);

			return valBytes;
		}

		/// <summary>
		/// Gets the ushort bytes.
		/// </summary>
		/// <param name="value">The value.</param>
		private static byte[] GetUshortBytes(ushort value)
		{
			byte[] valBytes = new byte[2];

			BinaryWriter writer = new BinaryWriter(new MemoryStream(valBytes));
			writer.Write(value);

			return valBytes;
		}

		#endregion

		#region Message type checks
		/// <summary>
		/// Determines whether the specified message is ping.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if the specified data is ping; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsPing(byte[] data)
		{
			// Ping is exactly the single byte 0x07; any other length fails.
			return CheckAllBytes(data, 0x07);
		}

		/// <summary>
		/// Determines whether [is data ready] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is data ready] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDataReady(byte[] data)
		{
			// The single byte 0x08 is the same value sent back as Pong.
			return CheckAllBytes(data, 0x08);
		}

		/// <summary>
		/// Determines whether [is ping period] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is ping period] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsPingPeriod(byte[] data)
		{
			bool result = CheckLengthAndStartBytes(data, 2, 0x10);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is relay connection state] [the specified data].
		/// </summary>
		/// <param name="data">The data.</param>
		public static bool IsRelayConnectionState(byte[] data)
		{
			bool result = CheckLengthAndStartBytes(data, 36, 0x13);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is relay authentication] [the specified data].
		/// </summary>
		/// <param name="data">The data.</param>
		public static bool IsRelayAuthentication(byte[] data)
		{
			bool result = CheckLengthAndStartBytes(data, 35, 0x14);
			
			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether the specified data is unit device info.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if the specified data is device info; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDeviceInfo(byte[] data)
		{
			bool result = CheckStartBytes(data, 0x02);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is events] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is events] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsEvents(byte[] data)
		{
			// Two different leading bytes are both treated as event messages.
			bool result = CheckStartBytes(data, 0x04) || CheckStartBytes(data, 0x0D);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether code returned by unit is ok.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is return code ok] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsReturnCodeOk(byte[] data)
		{
			// IsReturnCode also matches these bytes, so callers must test this check first.
			bool result = CheckLengthAndStartBytes(data, 2, 0x01, 0x06);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is return code] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is return code] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsReturnCode(byte[] data)
		{
			bool result = CheckLengthAndStartBytes(data, 2, 0x01);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether the specified data is empty.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if the specified data is empty; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsEmpty(byte[] data)
		{
			// Matches only a single zero byte; an empty array does not count.
			bool result = CheckAllBytes(data, new byte[1]);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is status of partitions] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is status of partitions] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsPartitionState(byte[] data)
		{
			return CheckStartBytes(data, 0x05);
		}

		/// <summary>
		/// Determines whether [is status of unit] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is status of unit] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsSysInfo(byte[] data)
		{
			return CheckStartBytes(data, 0x03) || CheckStartBytes(data, 0x0C);
		}

		/// <summary>
		/// Determines whether [is status of outs] [the specified data].
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if [is status of outs] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsOutsState(byte[] data)
		{
			return CheckStartBytes(data, 0x06);
		}

		/// <summary>
		/// Determines whether the specified data is gps point.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if the specified data is GPS point; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGpsPoint(byte[] data)
		{
			return CheckLengthAndStartBytes(data, 27, 0x08);
		}

		/// <summary>
		/// Determines whether the specified data is gps way point.
		/// </summary>
		/// <param name="data">The message.</param>
		/// <returns>
		///   <c>true</c> if the specified data is GPS way point; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGpsWayPoint(byte[] data)
		{
			return CheckLengthAndStartBytes(data, 28, 0x09);
		}

		/// <summary>
		/// Determines whether the results of the GPS way cut operation.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns>
		///   <c>true</c> if [is GPS way cut result] [the specified data]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGPSWayCutResult(byte[] data)
		{
			bool result = CheckLengthAndStartBytes(data, 4, 0x0A);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Determines whether [is CFG pack].
		/// </summary>
		/// <param name="data">The data.</param>
		public static bool IsCfgPack(byte[] data)
		{
			bool result = CheckStartBytes(data, 0x0F);

			logger.Trace("result = {0}", result);

			return result;
		}

		/// <summary>
		/// Requires an exact length match. A null message gives false.
		/// </summary>
		private static bool CheckAllBytes(byte[] message, params byte[] bytes)
		{
			if (message == null || (bytes.Length != message.Length))
				return false;

			for (int i = 0; i < bytes.Length; i++)
			{
				if (bytes[i] != message[i])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Prefix match only; longer messages still pass.
		/// </summary>
		private static bool CheckStartBytes(byte[] message, params byte[] startBytes)
		{
			if (message == null || (message.Length < startBytes.Length))
				return false;

			for (int i = 0; i < startBytes.Length; i++)
			{
				if (startBytes[i] != message[i])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Unlike the other checks, a null message throws here instead of returning false.
		/// </summary>
		private static bool CheckLengthAndStartBytes(byte[] message, int length, params byte[] startBytes)
		{
			if (message.Length != length)
				return false;

			return CheckStartBytes(message, startBytes);
		}
		#endregion
	}
}
