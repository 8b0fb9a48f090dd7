/*
 * Base class for Modbus device tasks. DoActionAsync opens a server data session and loads the
 * device element, runs the subclass's DoActionCoreAsync, then releases both. Subclasses exchange
 * data through WriteReadMessageAsync, which packs a message with RawPacket1 and the session state,
 * or through WriteReadPacketAsync for raw packets. A packet travels as 16-bit registers in one
 * write-and-read-registers call at address 0, with up to five attempts. The reply registers are
 * turned back into bytes and trimmed to the packet their header describes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
	internal abstract class TaskBase
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private const int MaxWriteWords = 121;
		/// <summary>
		/// Every read asks for 125 registers (250 bytes) whatever the expected reply length, and
		/// ExtractPacket cuts the real packet out of them.
		/// </summary>
		private const int MaxReadWords = 125;
		/// <summary>
		/// Windows socket timeout error code. Together with ETIMEDOUT, it lets a timeout be
		/// reported as TimeoutExpired instead of a generic register error.
		/// </summary>
		private const int WSAETIMEDOUT = 10060;
		/// <summary>
		/// The same for libmodbus on Linux.
		/// </summary>
		private const int ETIMEDOUT = 110;
		/// <summary>
		/// Total attempts per packet, counting the first one, so at most five calls.
		/// </summary>
		private const int readWriteRetriesCount = 5;

		private readonly ITaskModbusNet modbusNet;
		private readonly ModbusDeviceState deviceState;
		/// <summary>
		/// Accessed only through Cancelling, which takes stateLock for each read and write.
		/// </summary>
		private bool cancelling;

		private readonly object stateLock = new object();

		public TaskBase(ITaskModbusNet modbusNet, ModbusDeviceState deviceState)
		{
			this.modbusNet = modbusNet;
			this.deviceState = deviceState;
		}

		protected ITaskModbusNet ModbusNet => modbusNet;

		public ModbusDeviceState DeviceState => deviceState;

		protected IElementSession Session { get; private set; }
		protected IDevice Device { get; private set; }

		protected bool Cancelling
		{
			get
			{
				lock (stateLock)
				{
					return cancelling;
				}
			}
			set
			{
				lock (stateLock)
				{
					cancelling = value;
				}
			}
		}

		/// <summary>
		/// Begin runs outside the try, so if it fails, End is skipped. End runs in finally, so the
		/// session is disposed even when DoActionCoreAsync throws.
		/// </summary>
		public async Task<TaskResult> DoActionAsync(CancellationToken ct)
		{
			Begin();
			try
			{
				return await DoActionCoreAsync(ct);
			}
			finally
			{
				End();
			}
		}

		/// <summary>
		/// Opens a fresh server session for each run and loads the device by DeviceState.DeviceId.
		/// Session and Device are set only between Begin and End.
		/// </summary>
		protected virtual void Begin()
		{
			this.Session = modbusNet.DataSessionProvider.CreateServerSession();
			this.Device = Session.GetElement<IDevice>(deviceState.DeviceId);
		}

		protected virtual void End()
		{
			this.Device = null;
			Session.Dispose();
			Session = null;
		}

		protected abstract Task<TaskResult> DoActionCoreAsync(CancellationToken ct);

		/// <summary>
		/// Returns the result, the unpacked message and the encryption flag; the message and flag
		/// are null unless RC is Ok. Cancelling is checked once, before sending. The same key packs
		/// the request and unpacks the reply.
		/// </summary>
		protected async Task<Tuple<WriteReadResult, byte[], bool?>> WriteReadMessageAsync(byte[] message, byte[] key, CancellationToken ct)
		{
			logger.Trace(ByteArrayFormatter.Instance, $"{nameof(message)} = {{0}}", message);

			if (Cancelling)
			{
				logger.Trace("Cancelling detected");
				return Tuple.Create(WriteReadResult.GetError(WriteReadRC.Cancelled, null, null), (byte[])null, (bool?)null);
			}

			//Упаковать данные пакета
			int length = RawPacket1.PackData(message, key, ref deviceState.SessionState, out byte[] packet);
			// A zero or negative length from PackData throws instead of returning an error result.
			if (!(length > 0))
				throw new InternalException();

			var wrPacketTuple = await WriteReadPacketAsync(packet, ct);
			if (wrPacketTuple.Item1.RC != WriteReadRC.Ok)
				return Tuple.Create(wrPacketTuple.Item1, (byte[])null, (bool?)null);

			//Распаковать данные пакета
			length = RawPacket1.UnpackData(wrPacketTuple.Item2, key, ref deviceState.SessionState, out byte[] response);
			// A failed unpack keeps the negative length as ErrorCode.
			if (length < 0)
			{
				return Tuple.Create(WriteReadResult.GetError(WriteReadRC.UnpackDataError, length, null), (byte[])null, (bool?)null);
			}

			return Tuple.Create(WriteReadResult.GetOk(), response, wrPacketTuple.Item3);
		}

		protected async Task<Tuple<WriteReadResult, byte[], bool?>> WriteReadPacketAsync(byte[] packet, CancellationToken ct)
		{
			logger.Trace(ByteArrayFormatter.Instance, $"{nameof(packet)} = {{0}}", packet);

			// Sets the slave address from DeviceState on the net's Modbus context before sending,
			// so the request goes to this device.
			int result = ModbusWrapper.SetSlave(modbusNet.ModbusContext, deviceState.Address);
			if (result != 0)
			{
				string errorText = ModbusWrapper.GetErrorText();
				logger.Warn("ModbusWrapper.SetSlave error = {0}", errorText);
				return Tuple.Create(WriteReadResult.GetError(WriteReadRC.ModbusNetError, null, errorText), (byte[])null, (bool?)null);
			}

			ushort[] writeWords = PackToUshort(packet);

			Tuple<WriteReadResult, ushort[]> wrPacketTuple = null;
			// Retries only after failed calls. The result of the last attempt, error or not, is
			// what gets reported.
			for (int i = 0; i < readWriteRetriesCount; i++)
			{
				wrPacketTuple = await WriteReadPacketCoreAsync(writeWords, i, ct);
				if (wrPacketTuple.Item1.RC == WriteReadRC.Ok)
				{
					break;
				}
			}
			if (wrPacketTuple.Item1.RC != WriteReadRC.Ok)
				return Tuple.Create(wrPacketTuple.Item1, (byte[])null, (bool?)null);

			byte[] responseData = UnpackFromUshort(wrPacketTuple.Item2);
			byte[] response = ExtractPacket(responseData, out bool? encrypted);
			// ExtractPacket returns null for a bad header length, a bad data length or a failed
			// packet check, and that is reported as InvalidData.
			if (response == null)
			{
				return Tuple.Create(WriteReadResult.GetError(WriteReadRC.InvalidData, null, null), (byte[])null, (bool?)null);
			}

			return Tuple.Create(WriteReadResult.GetOk(), response, encrypted);
		}

		private async Task<Tuple<WriteReadResult, ushort[]>> WriteReadPacketCoreAsync(ushort[] writeWords, int tryno, CancellationToken ct)
		{
			// Each attempt starts by flushing the context, and a flush error ends that attempt as
			// ModbusNetError.
			int result = ModbusWrapper.Flush(modbusNet.ModbusContext);
			if (result == -1)
			{
				string errorText = ModbusWrapper.GetErrorText();
				logger.Warn("ModbusWrapper.Flush error = {0}", errorText);
				return Tuple.Create(WriteReadResult.GetError(WriteReadRC.ModbusNetError, null, errorText), (ushort[])null);
			}

			ushort[] readWords = new ushort[TaskBase.MaxReadWords];
			result = await ModbusWrapper.WriteAndReadRegistersAsync(modbusNet.ModbusContext, 0, writeWords.Length, writeWords, 0, readWords.Length, readWords, ct);
			if (result == -1)
			{
				int logErrorCode = ModbusWrapper.GetErrorCode();
				string errorText = null;
				WriteReadRC rc;
				string logErrorText;
				// A timeout leaves errorText null and logs only the name. Other errors carry the
				// library's error text into the result.
				if (logErrorCode == WSAETIMEDOUT || logErrorCode == ETIMEDOUT)
				{
					logErrorText = nameof(WriteReadRC.TimeoutExpired);
					rc = WriteReadRC.TimeoutExpired;
				}
				else
				{
					logErrorText = errorText = ModbusWrapper.GetErrorText();
					rc = WriteReadRC.WriteAndReadRegistersError;
				}
				logger.Warn("ModbusWrapper.WriteAndReadRegisters error = {0}, errno = {1}, tryno = {2}", logErrorText, logErrorCode, tryno);
				return Tuple.Create(WriteReadResult.GetError(rc, null, errorText), (ushort[])null);
			}
			return Tuple.Create(WriteReadResult.GetOk(), readWords);
		}

		/// <summary>
		/// Key from the device state for the current license. SyncTask first uses it in the
		/// acknowledgement step.
		/// </summary>
		protected byte[] GetKey()
		{
			return DeviceState.GetKey(modbusNet.LicenseManager.License);
		}

		/// <summary>
		/// Packs bytes two per register with the high byte first, padding an odd tail with zero.
		/// For example, [0x12, 0x34, 0x56] gives length 2 and the words 0x1234 and 0x5600.
		/// </summary>
		private static ushort[] PackToUshort(byte[] packet)
		{
			int length = packet.Length % 2 == 0 ? packet.Length / 2 : packet.Length / 2 + 1;
			var data = new ushort[length];
			for (int i = 0; i < packet.Length; i += 2)
			{
				byte x = packet[i];
				byte y = i == packet.Length - 1 ? (byte)0 : packet[i + 1];
				data[i / 2] = unchecked((ushort)(x << 8 | y));
			}
			return data;
		}

		/// <summary>
		/// Reverses PackToUshort, high byte first. The 125 read words give 250 bytes, padding
		/// included.
		/// </summary>
		private static byte[] UnpackFromUshort(ushort[] data)
		{
			var packet = new byte[data.Length * 2];
			for (int i = 0; i < data.Length; i++)
			{
				ushort us = data[i];
				int j = i * 2;
				packet[j] = unchecked((byte)(us >> 8));
				packet[j + 1] = unchecked((byte)(us));
			}
			return packet;
		}

		/// <summary>
		/// Reads the header length from the first byte, copies the header to get the data length,
		/// then keeps header plus data and drops the rest. For example, a 4-byte header and 10 data
		/// bytes out of 250 yield a 14-byte packet. ValidatePacket sets encrypted: 1 means
		/// encrypted, any other non-negative value means plain, and a negative value rejects the
		/// packet.
		/// </summary>
		private static byte[] ExtractPacket(byte[] data, out bool? encrypted)
		{
			logger.Trace(ByteArrayFormatter.Instance, $"{nameof(data)} = {{0}}", data);

			encrypted = null;

			int headerLength = RawPacket1.GetHeaderLength(data[0]);
			if (headerLength <= 0 || headerLength > data.Length)
			{
				logger.Warn("Wrong headerLength = {0}", headerLength);
				return null;
			}
			byte[] header = new byte[headerLength];
			Array.Copy(data, header, header.Length);

			int dataLength = RawPacket1.GetDataLength(header);
			if (dataLength < 0 || dataLength + headerLength > data.Length)
			{
				logger.Warn("Wrong dataLength = {0}", dataLength);
				return null;
			}

			byte[] packet = new byte[headerLength + dataLength];
			Array.Copy(data, packet, packet.Length);

			int enc = RawPacket1.ValidatePacket(packet);
			if (enc < 0)
				return null;
			encrypted = enc == 1;
			return packet;
		}
	}
}
