using System;
using System.Collections.Generic;
using System.Linq;
using MsgPack;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
	/// <summary>
	/// Framing of relay messages and the messages the server sends or recognises. A message is a
	/// MessagePack map with integer keys (RelayProtoPacketProperties); key 0 holds the packet type
	/// (RelayProtoPacketTypes), key 17 the request id of a server request, which the answer
	/// carries back. Messages a device starts carry no request id.
	/// </summary>
	internal static class RelayProtoHelper
	{
		/// <summary>
		/// A frame is a 2-byte big-endian header, whose top bit flags the last frame of a message
		/// and whose other bits give the payload length (1 to 1050), followed by the payload.
		/// </summary>
		private const int LastFrameFlag = 0x8000;
		private const int MaxFrameDataLength = 1050;
		private const int MaxMessageLength = 16800;

		#region Framing

		public static void UnpackFrameHeader(byte[] data, int start, out bool lastFrame, out int length)
		{
			int header = (data[start] << 8) | data[start + 1];
			lastFrame = (header & LastFrameFlag) != 0;
			length = header & ~LastFrameFlag;
		}

		/// <summary>
		/// Splits the message into frames of at most 1050 bytes; null for an empty message or one
		/// longer than 16800 bytes.
		/// </summary>
		public static byte[] PackFrame(byte[] message)
		{
			if (message.IsArrayNullOrEmpty() || message.Length > MaxMessageLength)
				return null;

			var packet = new List<byte>();
			for (int start = 0; start < message.Length; start += MaxFrameDataLength)
			{
				int length = Math.Min(MaxFrameDataLength, message.Length - start);
				int header = start + length == message.Length ? length | LastFrameFlag : length;
				packet.Add((byte)(header >> 8));
				packet.Add((byte)header);
				packet.AddRange(message.SliceArray(start, length));
			}
			return packet.ToArray();
		}

		#endregion

		#region Received messages

		/// <summary>
		/// A map with an integer packet type and, if present, a request id of 0 to 255.
		/// </summary>
		public static bool IsMessageValid(byte[] message)
		{
			var dict = TryUnpack(message);
			if (dict == null || TryGetInt(dict, RelayProtoPacketProperties.I_PACKET_TYPE) == null)
				return false;
			if (!dict.ContainsKey(RelayProtoPacketProperties.I_REQ_ID))
				return true;
			int? reqId = TryGetInt(dict, RelayProtoPacketProperties.I_REQ_ID);
			return reqId >= byte.MinValue && reqId <= byte.MaxValue;
		}

		/// <summary>
		/// Null when the message has no request id. Expects a message IsMessageValid accepted.
		/// </summary>
		public static byte? GetReqId(byte[] message)
		{
			return (byte?)TryGetInt(TryUnpack(message), RelayProtoPacketProperties.I_REQ_ID);
		}

		public static bool IsHelloMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_HELLO);

		public static bool IsAuthRespMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_AUTH_RESP);

		public static bool IsPingMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_PING);

		public static bool IsEventsMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_EVENTS);

		public static bool IsLiveLocationMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_LIVE_LOCATION);

		public static bool IsLocationMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_LOCATION);

		public static bool IsFullSysInfoMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_FULL_SYSINFO);

		public static bool IsArmModeMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_ARM_MODE);

		public static bool IsOutputsMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_OUTPUTS);

		public static bool IsUserAuthMessage(byte[] message) => IsPacketType(message, RelayProtoPacketTypes.T_USER_AUTH);

		/// <summary>
		/// An events message that holds a power-on or restart event: the device's state is then
		/// unknown and is read anew. (The parser makes no event of these two types.)
		/// </summary>
		public static bool IsDoGetStateOnEventsMessage(byte[] message)
		{
			var dict = TryUnpack(message);
			if (TryGetInt(dict, RelayProtoPacketProperties.I_PACKET_TYPE) != RelayProtoPacketTypes.T_EVENTS
				|| !dict.TryGetValue(RelayProtoPacketProperties.I_EVENTS, out MessagePackObject events)
				|| !events.IsList)
				return false;

			try
			{
				return events.AsList().Any(e =>
				{
					int? type = TryGetInt(e.AsDictionary(), RelayProtoPacketProperties.I_EVENT_TYPE);
					return type == RelayProtoEventTypes.EVENT_DEVICE_ON || type == RelayProtoEventTypes.EVENT_DEVICE_RESTART;
				});
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The ids an events message asks to acknowledge: the integer list under I_EVENT_ACK. Null
		/// when it is missing or not such a list.
		/// </summary>
		public static int[] GetEventAckIds(byte[] message)
		{
			var dict = TryUnpack(message);
			if (dict == null || !dict.TryGetValue(RelayProtoPacketProperties.I_EVENT_ACK, out MessagePackObject ids) || !ids.IsList)
				return null;
			try
			{
				return ids.AsList().Select(id => id.AsInt32()).ToArray();
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// A track-log answer; hasData tells whether it holds a position (I_STATUS and the keys
		/// after it), false when the log is used up.
		/// </summary>
		public static bool IsLogLocationMessage(byte[] message, out bool hasData)
		{
			var dict = TryUnpack(message);
			hasData = false;
			if (TryGetInt(dict, RelayProtoPacketProperties.I_PACKET_TYPE) != RelayProtoPacketTypes.T_LOG_LOCATION)
				return false;
			hasData = dict.ContainsKey(RelayProtoPacketProperties.I_STATUS);
			return true;
		}

		/// <summary>
		/// The answer to the cut-log request; count is the number of track points left (I_VALUE).
		/// </summary>
		public static bool IsLocationLogDepthMessage(byte[] message, out int count)
		{
			var dict = TryUnpack(message);
			count = 0;
			if (TryGetInt(dict, RelayProtoPacketProperties.I_PACKET_TYPE) != RelayProtoPacketTypes.T_LOCATION_LOG_DEPTH)
				return false;
			int? value = TryGetInt(dict, RelayProtoPacketProperties.I_VALUE);
			if (value == null)
				return false;
			count = value.Value;
			return true;
		}

		#endregion

		#region Sent messages

		/// <summary>
		/// timeout is the connection timeout in seconds the device is to keep.
		/// </summary>
		public static byte[] GetAuthReqMessage(int timeout, byte[] challenge)
		{
			return PackMessage(RelayProtoPacketTypes.T_AUTH_REQ, null, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_CONN_TIMEOUT, timeout },
				{ RelayProtoPacketProperties.I_CHALLENGE, challenge },
			});
		}

		public static byte[] GetAuthAcceptMessage()
		{
			return PackMessage(RelayProtoPacketTypes.T_AUTH_ACCEPT, null);
		}

		/// <summary>
		/// Carries the reference time: UTC seconds since 2000-01-01, the device's time scale.
		/// </summary>
		public static byte[] GetPongMessage()
		{
			long seconds = (long)(DateTime.UtcNow - new DateTime(2000, 1, 1)).TotalSeconds;
			return PackMessage(RelayProtoPacketTypes.T_PONG, null, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_DATETIME, seconds },
			});
		}

		public static byte[] GetAckEventsMessage(int[] eventAckIds)
		{
			return PackMessage(RelayProtoPacketTypes.T_ACK_EVENTS, null, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_EVENT_ACK, eventAckIds },
			});
		}

		public static byte[] GetGetLocationMessage(byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_GET_LOCATION, dialogId);
		}

		public static byte[] GetGetLogLocationMessage(byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_GET_LOG_LOCATION, dialogId);
		}

		public static byte[] GetGetFullSysInfoMessage(byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_GET_FULL_SYSINFO, dialogId);
		}

		public static byte[] GetGetRelayConnectionStateMessage(byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_GET_RELAY_CONNECTION_STATE, dialogId);
		}

		public static byte[] GetRequestConfiguratorAccessMessage(byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_REQUEST_CONFIGURATOR_ACCESS, dialogId);
		}

		/// <summary>
		/// Asks the device to keep only the last trackLimit points of its track log.
		/// </summary>
		public static byte[] GetCutLocationLogMessage(ushort trackLimit, byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_CUT_LOCATION_LOG, dialogId, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_VALUE, (int)trackLimit },
			});
		}

		/// <summary>
		/// The mode of the whole device, as a single integer (RelayProtoArmModes).
		/// </summary>
		public static byte[] GetSetArmModeMessage(bool arm, byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_SET_ARM_MODE, dialogId, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_ARM_MODE, arm ? RelayProtoArmModes.ARM : RelayProtoArmModes.DISARM },
			});
		}

		/// <summary>
		/// The modes of partitions, as a map of partition number to mode, as the device reports
		/// them; partitions in neither list are left out.
		/// </summary>
		public static byte[] GetSetArmModeMessage(int[] arm, int[] disarm, byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_SET_ARM_MODE, dialogId, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_ARM_MODE, GetNumberStates(arm, RelayProtoArmModes.ARM, disarm, RelayProtoArmModes.DISARM) },
			});
		}

		/// <summary>
		/// A map of output number to state (RelayProtoOutputStates); outputs in neither list are
		/// left out.
		/// </summary>
		public static byte[] GetSetOutputsMessage(int[] on, int[] off, byte dialogId)
		{
			return PackMessage(RelayProtoPacketTypes.T_SET_OUTPUTS, dialogId, new Dictionary<int, object>
			{
				{ RelayProtoPacketProperties.I_OUTPUTS, GetNumberStates(on, RelayProtoOutputStates.ACTIVE, off, RelayProtoOutputStates.PASSIVE) },
			});
		}

		#endregion

		#region MessagePack

		private static MessagePackObjectDictionary TryUnpack(byte[] message)
		{
			if (message.IsArrayNullOrEmpty())
				return null;
			try
			{
				return RelayProtoParseHelper.UnpackDict(message);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static int? TryGetInt(MessagePackObjectDictionary dict, int property)
		{
			if (dict == null || !dict.TryGetValue(property, out MessagePackObject value))
				return null;
			try
			{
				return value.AsInt32();
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static bool IsPacketType(byte[] message, int packetType)
		{
			return TryGetInt(TryUnpack(message), RelayProtoPacketProperties.I_PACKET_TYPE) == packetType;
		}

		private static Dictionary<int, int> GetNumberStates(int[] numbers1, int state1, int[] numbers2, int state2)
		{
			var states = new Dictionary<int, int>();
			foreach (int number in numbers1 ?? new int[0])
				states[number] = state1;
			foreach (int number in numbers2 ?? new int[0])
				states[number] = state2;
			return states;
		}

		/// <summary>
		/// The map: packet type, the given properties, then the request id if any.
		/// </summary>
		private static byte[] PackMessage(int packetType, byte? reqId, Dictionary<int, object> properties = null)
		{
			var map = new Dictionary<int, object> { { RelayProtoPacketProperties.I_PACKET_TYPE, packetType } };
			if (properties != null)
			{
				foreach (var property in properties)
					map.Add(property.Key, property.Value);
			}
			if (reqId.HasValue)
				map.Add(RelayProtoPacketProperties.I_REQ_ID, (int)reqId.Value);

			var buffer = new List<byte>();
			WriteValue(buffer, map);
			return buffer.ToArray();
		}

		/// <summary>
		/// Writes the MessagePack form of the few value kinds the messages hold: integers, binary,
		/// integer lists and maps with integer keys.
		/// </summary>
		private static void WriteValue(List<byte> buffer, object value)
		{
			switch (value)
			{
				case int intValue:
					WriteInt(buffer, intValue);
					break;
				case long longValue:
					WriteInt(buffer, longValue);
					break;
				case byte[] binary:
					WriteHeader(buffer, binary.Length, -1, 0xc4, 0xc5, 0xc6);
					buffer.AddRange(binary);
					break;
				case int[] list:
					WriteHeader(buffer, list.Length, 0x90, -1, 0xdc, 0xdd);
					foreach (int item in list)
						WriteInt(buffer, item);
					break;
				case Dictionary<int, int> intMap:
					WriteHeader(buffer, intMap.Count, 0x80, -1, 0xde, 0xdf);
					foreach (var item in intMap)
					{
						WriteInt(buffer, item.Key);
						WriteInt(buffer, item.Value);
					}
					break;
				case Dictionary<int, object> map:
					WriteHeader(buffer, map.Count, 0x80, -1, 0xde, 0xdf);
					foreach (var item in map)
					{
						WriteInt(buffer, item.Key);
						WriteValue(buffer, item.Value);
					}
					break;
				default:
					throw new InternalException();
			}
		}

		/// <summary>
		/// The shortest form: fixint, uint 8/16/32, else int 64.
		/// </summary>
		private static void WriteInt(List<byte> buffer, long value)
		{
			if (value >= 0 && value <= 0x7f)
				buffer.Add((byte)value);
			else if (value >= 0 && value <= byte.MaxValue)
				WriteBigEndian(buffer, 0xcc, value, 1);
			else if (value >= 0 && value <= ushort.MaxValue)
				WriteBigEndian(buffer, 0xcd, value, 2);
			else if (value >= 0 && value <= uint.MaxValue)
				WriteBigEndian(buffer, 0xce, value, 4);
			else
				WriteBigEndian(buffer, 0xd3, value, 8);
		}

		/// <summary>
		/// A length header: the fix form (fixCode | count, below 16) if the kind has one, else the
		/// 8-bit form if it has one, else the 16- or 32-bit form. -1 marks a form the kind lacks.
		/// </summary>
		private static void WriteHeader(List<byte> buffer, int count, int fixCode, int code8, int code16, int code32)
		{
			if (fixCode >= 0 && count < 16)
				buffer.Add((byte)(fixCode | count));
			else if (code8 >= 0 && count <= byte.MaxValue)
				WriteBigEndian(buffer, code8, count, 1);
			else if (count <= ushort.MaxValue)
				WriteBigEndian(buffer, code16, count, 2);
			else
				WriteBigEndian(buffer, code32, count, 4);
		}

		private static void WriteBigEndian(List<byte> buffer, int code, long value, int size)
		{
			buffer.Add((byte)code);
			for (int i = size - 1; i >= 0; i--)
				buffer.Add((byte)(value >> (8 * i)));
		}

		#endregion
	}
}
