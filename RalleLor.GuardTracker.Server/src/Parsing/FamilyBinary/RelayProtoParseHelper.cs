/*
 * Decodes Relay protocol packets, which arrive as MessagePack maps with integer keys, into a
 * RealIncomingInfo. Parse unpacks the bytes, reads the packet type from key 0 and dispatches to
 * one handler per type. Each handler fills only its own parts of info: device identity, system
 * state, inputs, outputs, arm state, login, geo data or events. Handlers that deal with
 * partitions, inputs or outputs check the unit's device configuration and skip numbers the device
 * lacks. Unknown packet types and enumeration codes throw ParseException, except unknown event
 * types and arm sources, which are silently ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;
using MsgPack;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
	/// <summary>
	/// Вспомогательный класс для разбора протокола Relay
	/// </summary>
	class RelayProtoParseHelper
	{
		/// <summary>
		/// Разбирает пакет
		/// </summary>
		/// <param name="info">Информация, извлекаемая из пакета</param>
		/// <param name="data">Данные пакета</param>
		/// <param name="unit">Информация о блоке</param>
		public static void Parse(RealIncomingInfo info, byte[] data, IUnit unit)
		{
			MessagePackObjectDictionary dict = UnpackDict(data);
			// Key 0 carries the packet type in every packet; every other key is read by the
			// selected handler.
			int packetType = ParseInt(dict, 0);

			switch (packetType)
			{
				case 0:
					ParseHello(info, dict);
					break;

				case 2:
					ParseAuthResp(info, dict);
					break;

				case 25:
					ParseSysInfo(info, dict, unit);
					break;

				case 23:
					ParseInputs(info, dict, unit);
					break;

				case 21:
					ParseOutputs(info, dict, unit);
					break;

				case 64:
					ParseFullSysInfo(info, dict, unit);
					break;

				case 30:
					ParseArmMode(info, dict, unit);
					break;

				case 34:
					ParseUserAuth(info, dict);
					break;

				// These three packet types share one top-level geo layout (keys 53–59), and each
				// replaces any GeoInfo already set.
				case 43:
				case 47:
				case 72:
					info.GeoInfo = ParseGeoInfo(dict);
					break;

				case 31:
					ParseEvents(info, dict, unit);
					break;

				default:
					throw new ParseException(String.Format("Unsupported packet type {0}.", packetType));
			}
		}

		/// <summary>
		/// Only the IMEI is taken from a hello packet; an invalid IMEI throws, so DeviceInfo is
		/// left unset.
		/// </summary>
		static void ParseHello(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			string imei = ParseImei(dict);
			info.DeviceInfo = new DeviceInfoIncomingInfo {Imei = imei};
		}

		static void ParseAuthResp(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			var field = new DeviceInfoIncomingInfo();
			field.DeviceType = ParseString(dict, 3);
			field.DeviceModification = ParseString(dict, 4);
			field.HardwareVersion = ParseVersion(dict, 5);
			field.FirmwareVersion = ParseVersion(dict, 6);
			field.BootLoaderVersion = ParseVersion(dict, 7);
			field.FirmwareBuildDate = ParseString(dict, 8);
			field.CountryCode = ParseString(dict, 9);

			// Key 10 holds the raw serial bytes; they are reordered in place before being turned
			// into text.
			byte[] sn = ParseBytes(dict, 10);
			ReverseSerialTertads(sn);

			field.SerialNumber = MiscUtils.ArrayToString(sn);
			field.Imei = ParseImei(dict);
			// Key 52 is optional, so a response without it leaves HasLocation at its default.
			ParseHasLocation(field, dict);

			info.DeviceInfo = field;
		}
		/// <summary>
		/// Делает реверс тетрад в байтах серийного номера
		/// </summary>
		public static void ReverseSerialTertads(byte[] bytes)
		{
			// Reverses each 4-byte group in the first 16 bytes (k = 0, 4, 8, 12), so bytes 00 01
			// 02 03 04 05 06 07… become 03 02 01 00 07 06 05 04…; bytes beyond 16 are untouched,
			// and an array shorter than 16 makes Array.Reverse throw.
			for (int k = 0; k < 16; k += 4)
				Array.Reverse(bytes, k, 4);
		}

		static void ParseSysInfo(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			info.SysInfo = true;
			// Arm mode is read in state mode, so it becomes ArmInfo or PartitionsInfo rather than
			// events.
			ParseArmMode(info, dict, unit, true);

			// Key 42 is a nested map holding balance (34), external power (30), battery (31),
			// temperature (32) and case (33).
			MessagePackObject @object = dict[42];
			MessagePackObjectDictionary sinfoElem = @object.AsDictionary();

			ParseBalance(info, sinfoElem);
			ParseExtPwr(info, sinfoElem);
			ParseBat(info, sinfoElem);
			ParseTemp(info, sinfoElem);
			ParseCase(info, sinfoElem);
		}

		/// <summary>
		/// Key 35 has two shapes. On devices with partitions it is a map from partition number to
		/// 0/1; otherwise it is a single code 0/1/2. stateMode picks the output: true writes state
		/// records, false writes arm or disarm events. An event object is built in both modes but
		/// only added in event mode.
		/// </summary>
		static void ParseArmMode(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit, bool stateMode)
		{
			MessagePackObject @object = dict[35];
			DeviceFeatures features = unit.Device.GetFeatures();

			if (features.Partitions)
			{
				MessagePackObjectDictionary modes = @object.AsDictionary();
				// Only partitions 1–4 are examined; higher keys are ignored, and a number the
				// device lacks or the packet omits is skipped.
				for (int i = 1; i <= 4; i++)
				{
					IPartition partition = unit.Device.GetPartitionByNumber(i);
					if (partition == null)
						continue;

					if (!modes.ContainsKey(i))
						continue;

					MessagePackObject modeValue = modes[i];
					int mode = modeValue.AsInt32();

					bool arm;
					ArmModeEvent evnt;
					switch (mode)
					{
						case 0:
							arm = false;
							evnt = new DisarmEvent();
							break;
						case 1:
							arm = true;
							evnt = new ArmEvent();
							break;
						default:
							// Partition mode accepts only 0 and 1; code 2 is valid only for
							// devices without partitions.
							throw new ParseException(String.Format("Unknown partition ARM mode {0}.", mode));
					}

					if (stateMode)
						info.PartitionsInfo.Add(new PartitionIncomingInfo(i, arm));
					else
					{
						evnt.PartitionNumber = i;
						info.Events.Add(evnt);
					}
				}
			}
			else
			{
				int amode = @object.AsInt32();
				bool arm;
				ArmModeEvent evnt;
				switch (amode)
				{
					case 0:
						arm = false;
						evnt = new DisarmEvent();
						break;
					case 1:
						arm = true;
						evnt = new ArmEvent();
						break;
					// Code 2 counts as armed in state mode but produces a ProtectEvent in event
					// mode.
					case 2:
						arm = true;
						evnt = new ProtectEvent();
						break;
					default:
						throw new ParseException(String.Format("Unknown device ARM mode {0}.", amode));
				}

				if (stateMode)
					info.ArmInfo = new ArmIncomingInfo(arm);
				else
					info.Events.Add(evnt);
			}
		}

		static void ParseBalance(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object = dict[34];
			// A nil balance means the value is absent: the record is built with present = false
			// and a null amount.
			bool present = !@object.IsNil;
			double? balance = @present ? @object.AsDouble() : (double?)null;
			info.BalanceInfo = new BalanceIncomingInfo(@present, @balance);
		}
		static void ParseExtPwr(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object = dict[30];
			bool present = !@object.IsNil;
			double? value = @present ? @object.AsDouble() : (double?)null;
			info.PowerInfo = new PowerIncomingInfo(@present, @value);
		}
		/// <summary>
		/// Battery is a list [state, level]. A level is read from index 1 only for states 2–4, so
		/// for states 0 and 1 a one-element list is enough. For example, [2, 15] gives LowLevel2
		/// with level 15, and [0] gives Norm with a null level.
		/// </summary>
		static void ParseBat(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object = dict[31];
			IList<MessagePackObject> data = @object.AsList();
			int bstate = data[0].AsInt32();
			BatteryState state;
			switch (bstate)
			{
				case 0:
					state = BatteryState.Norm;
					break;
				case 1:
					state = BatteryState.LowLevel1;
					break;
				case 2:
					state = BatteryState.LowLevel2;
					break;
				case 3:
					state = BatteryState.Missing;
					break;
				case 4:
					state = BatteryState.ChargeError;
					break;
				default:
					throw new ParseException(String.Format("Unknown battery status {0}.", bstate));
			}
			int? level = state == BatteryState.Norm || state == BatteryState.LowLevel1 ? (int?)null : data[1].AsInt32();
			info.BatteryInfo = new BatteryIncomingInfo(state, level);
		}
		static void ParseTemp(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object = dict[32];
			bool present = !@object.IsNil;
			int? value = @present ? @object.AsInt32() : (int?)null;
			info.PlateTemperatureInfo = new TemperatureIncomingInfo(@present, @value);
		}
		static void ParseCase(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object = dict[33];
			// Nil leaves the case state unknown (null); otherwise the boolean is taken as given.
			info.CaseState = @object.IsNil ? (bool?)null : @object.AsBoolean();
		}

		static void ParseInputs(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			// Key 24 maps input number to value; only inputs 1–16 that exist on the device and
			// appear in the map are reported.
			info.SysInfo = true;

			MessagePackObject @object = dict[24];
			MessagePackObjectDictionary inputs = @object.AsDictionary();

			for (int i = 1; i <= 16; i++)
			{
				IInput input = unit.Device.GetInputByNumber(i);
				if (input == null)
					continue;

				if (!inputs.ContainsKey(i))
					continue;

				MessagePackObject inputValue = inputs[i];
				bool on;
				double? value;
				ParseInputValue(inputValue, out on, out value);

				info.InputsInfo.Add(new InputIncomingInfo(i, on, value));
			}
		}
		/// <summary>
		/// An input value is either a list [active, measurement-or-nil] or a bare boolean. For
		/// example, [true, 12.5] gives active = true and value = 12.5, while false gives active =
		/// false and value = null.
		/// </summary>
		static void ParseInputValue(MessagePackObject mpo, out bool active, out double? value)
		{
			if (mpo.IsList)
			{
				IList<MessagePackObject> list = mpo.AsList();
				active = list[0].AsBoolean();
				value = list[1].IsNil ? (double?)null : list[1].AsDouble();
			}
			else
			{
				active = mpo.AsBoolean();
				value = null;
			}
		}

		static void ParseOutputs(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			// Key 25 maps output number to 0/1 for outputs 1–7; any other state code throws.
			info.SysInfo = true;

			MessagePackObject @object = dict[25];
			MessagePackObjectDictionary outputs = @object.AsDictionary();

			for (int i = 1; i <= 7; i++)
			{
				IOutput output = unit.Device.GetOutputByNumber(i);
				if (output == null)
					continue;

				if (!outputs.ContainsKey(i))
					continue;

				MessagePackObject outputValue = outputs[i];
				int value = outputValue.AsInt32();
				bool on;
				switch (value)
				{
					case 0:
						on = false;
						break;
					case 1:
						on = true;
						break;
					default:
						throw new ParseException(String.Format("Unknown output state {0}.", value));
				}
				info.OutputsInfo.Add(new OutputIncomingInfo(i, on));
			}
		}

		/// <summary>
		/// A full snapshot carries keys 35, 42, 24 and 25 in one map. If an earlier step throws,
		/// the later parts are not parsed.
		/// </summary>
		static void ParseFullSysInfo(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			ParseSysInfo(info, dict, unit);
			ParseInputs(info, dict, unit);
			ParseOutputs(info, dict, unit);
		}

		/// <summary>
		/// Packet type 30 reports an arm change, so this overload uses event mode.
		/// </summary>
		static void ParseArmMode(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			ParseArmMode(info, dict, unit, false);
		}

		static void ParseUserAuth(RealIncomingInfo info, MessagePackObjectDictionary dict)
		{
			// Key 43 is nil or a list [phone, password] of binary strings; nil yields two empty
			// strings rather than null.
			MessagePackObject @object = dict[43];
			
			string phone;
			string pass;
			if(@object.IsNil)
			{
				phone = string.Empty;
				pass = string.Empty;
			}
			else
			{
				IList<MessagePackObject> list = @object.AsList();
				phone = ParseString(list[0]);
				pass = ParseString(list[1]);
			}

			info.RelayLoginInfo = new LoginIncomingInfo(phone, pass);

			MessagePackObject connectedObject;
			// Key 76 is optional; when it is absent, RelayConnected keeps whatever value it
			// already had.
			if (dict.TryGetValue(76, out connectedObject))
				info.RelayConnected = connectedObject.AsBoolean();
		}

		static void ParseEvents(RealIncomingInfo info, MessagePackObjectDictionary dict, IUnit unit)
		{
			// Key 37 is a list of event maps, each with its type at key 38. Types 16, 17, 19 and
			// any unknown type create no event and do not throw.
			MessagePackObject @object = dict[37];
			IList<MessagePackObject> eventsList = @object.AsList();

			for (int i = 0; i < eventsList.Count; i++)
			{
				MessagePackObjectDictionary ed = eventsList[i].AsDictionary();
				int type = ParseInt(ed, 38);
				EventBase evnt = null;
				switch (type)
				{
					case 0:
						evnt = new ExternalPowerOnEvent();
						break;
					case 1:
						evnt = new ExternalPowerOffEvent();
						break;
					case 2:
						evnt = new BatteryLowLevel1Event();
						break;
					case 3:
						evnt = new BatteryLowLevel2Event();
						break;
					case 4:
						evnt = new BalansLowEvent();
						break;
					case 5:
						evnt = new PlateTemperatureLowEvent();
						break;
					case 6:
						evnt = new PlateTemperatureNormEvent();
						break;
					case 7:
						evnt = new PlateTemperatureHighEvent();
						break;
					case 8:
						evnt = new CaseOpenEvent();
						break;
					case 9:
						evnt = new TestMessageEvent();
						break;
					case 10:
						evnt = new InfoMessageEvent();
						break;
					case 11:
						evnt = ParseArmDisarmEvent(false, ed, unit);
						break;
					case 12:
						evnt = ParseArmDisarmEvent(true, ed, unit);
						break;
					case 13:
						{
							// A protect event is recorded only for devices without partitions; on
							// partitioned devices it is dropped.
							if (!unit.Device.GetFeatures().Partitions)
							{
								var pe = new ProtectEvent();
								ParseArmDisarmProtectSource(pe, ed);
								evnt = pe;
							}
						}
						break;
					case 14:
						{
							// Key 27 is the input number and key 43 the input value, in the same
							// shapes ParseInputValue accepts; an input the device lacks leaves
							// evnt null.
							int inum = ParseInt(ed, 27);
							IInput input = unit.Device.GetInputByNumber(inum);
							if (input != null)
							{
								MessagePackObject sv = ed[43];
								bool on;
								double? value;
								ParseInputValue(sv, out on, out value);

								evnt = InputFrontEvent.CreateInstance(inum, on);
							}
						}
						break;
					case 15:
						{
							// For this event type key 27 holds the profile number.
							int tnum = ParseInt(ed, 27);
							evnt = new ProfileActiveEvent(tnum);
						}
						break;
					case 16:
						break;
					case 17:
						break;
					case 18:
						evnt = new FirmwareUpdatedEvent();
						break;
					case 19:
						break;
					case 20:
						// A geo event updates GeoInfo instead of adding an event; with several geo
						// events in one list, the last one wins.
						info.GeoInfo = ParseGeoInfo(ed);
						break;
					case 24:
						evnt = new RelayConnectedEvent();
						break;
					case 25:
						evnt = new RelayDisconnectedEvent();
						break;
					case 26:
						evnt = new ConfiguratorAccessExpiredEvent();
						break;
				}

				// evnt stays null for skipped types and for arm or disarm events aimed at a
				// partition the device lacks.
				if (evnt != null)
					info.Events.Add(evnt);
			}
		}

		static ArmModeEvent ParseArmDisarmEvent(bool arm, MessagePackObjectDictionary dict, IUnit unit)
		{
			// The source is filled first. On partitioned devices key 40 then selects the
			// partition, and the event is discarded (null) if that partition does not exist.
			var evt = arm ? (ArmModeEvent) new ArmEvent() : new DisarmEvent();
			ParseArmDisarmProtectSource(evt, dict);

			if (unit.Device.GetFeatures().Partitions)
			{
				int pnum = ParseInt(dict, 40);
				if (unit.Device.GetPartitionByNumber(pnum) == null)
					return null;
				evt.PartitionNumber = pnum;
			}
			return evt;
		}
		static void ParseArmDisarmProtectSource(ArmModeEvent evnt, MessagePackObjectDictionary dict)
		{
			// Key 41 is either a bare source code or a list [source, detail]. Sources 1 and 4–7
			// read their detail (key name or phone) from list index 1, and nil there means no
			// detail.
			MessagePackObject object2 = dict[41];
			IList<MessagePackObject> list;
			int source;
			if (object2.IsList)
			{
				list = object2.AsList();
				source = list[0].AsInt32();
			}
			else
			{
				list = null;
				source = object2.AsInt32();
			}

			switch (source)
			{
				case 0:
					evnt.Source = ArmDisarmSource.Command;
					break;
				case 1:
					evnt.Source = ArmDisarmSource.Touchpad;
					if (!list[1].IsNil)
						evnt.TouchKeyName = ParseString(list[1]);
					break;
				// Codes 2 and 8–13 other than 8, and any unlisted code, leave Source at its
				// default; code 8 alone sets Ign.
				case 2:
					break;
				case 3:
					evnt.Source = ArmDisarmSource.Call;
					break;
				case 4:
					evnt.Source = ArmDisarmSource.CallRequest;
					if (!list[1].IsNil)
						evnt.Phone = ParseString(list[1]);
					break;
				case 5:
					evnt.Source = ArmDisarmSource.Pult;
					if (!list[1].IsNil)
						evnt.Phone = ParseString(list[1]);
					break;
				case 6:
					evnt.Source = ArmDisarmSource.Application;
					if (!list[1].IsNil)
						evnt.Phone = ParseString(list[1]);
					break;
				case 7:
					evnt.Source = ArmDisarmSource.Schedule;
					if (!list[1].IsNil)
						evnt.Phone = ParseString(list[1]);
					break;
				case 8:
					evnt.Source = ArmDisarmSource.Ign;
					break;
				case 9:
					break;
				case 10:
					break;
				case 11:
					break;
				case 12:
					break;
				case 13:
					break;
			}
		}
		static string ParseImei(MessagePackObjectDictionary dict)
		{
			// Key 11 carries the IMEI in hello and auth packets; it must pass DataValidator or
			// parsing stops.
			string imei = ParseString(dict, 11);
			if (!DataValidator.IsImeiValid(imei))
				throw new ParseException(String.Format("Invalid IMEI {0}.", imei));
			return imei;
		}

		static string ParseVersion(MessagePackObjectDictionary dict, int property)
		{
			// A 16-bit version is split into its high and low bytes before formatting, so 0x0102
			// becomes the bytes {0x01, 0x02}.
			MessagePackObject @object = dict[property];
			short ver = @object.AsInt16();
			byte[] data = new byte[] { (byte)(ver >> 8), (byte)(ver & 0xff) };
			return MiscUtils.ArrayToString(data);
		}

		static void ParseHasLocation(DeviceInfoIncomingInfo info, MessagePackObjectDictionary dict)
		{
			MessagePackObject @object;
			if (dict.TryGetValue(52, out @object))
				info.HasLocation = @object.AsBoolean();
		}

		/// <summary>
		/// Обрабатывает данные позиционирования, извлекает нужные поля и заполняет их соответственно
		/// </summary>
		private static GeoIncomingInfo ParseGeoInfo(MessagePackObjectDictionary dict)
		{
			// Key 53 is the combined receiver/data status. Statuses 0, 1 and 5 mean no data, and
			// the result then has DateTime.MinValue and null coordinates without reading keys
			// 54–59.
			GeoReceiverStatus receiverStatus;
			GeoDataStatus dataStatus;
			int status = ParseInt(dict, 53);
			GetGeoReceiverStatus(status, out receiverStatus, out dataStatus);

			if (dataStatus == GeoDataStatus.Off)
				return new GeoIncomingInfo(receiverStatus, dataStatus, DateTime.MinValue, null, null, null, null, null);

			// Key 54 is a seconds count; keys 55–59 are latitude, longitude, altitude, course and
			// speed, and all of them are required when data is present.
			int ts = ParseInt(dict, 54);
			DateTime timeStamp = GetTimeStamp(ts);
			double lat = ParseDouble(dict, 55);
			double lon = ParseDouble(dict, 56);
			double alt = ParseDouble(dict, 57);
			double course = ParseDouble(dict, 58);
			double speed = ParseDouble(dict, 59);
			return new GeoIncomingInfo(receiverStatus, dataStatus, timeStamp, lat, lon, alt, course, speed);
		}

		private static void GetGeoReceiverStatus(int status, out GeoReceiverStatus receiverStatus, out GeoDataStatus dataStatus)
		{
			// One status code encodes both receiver state and data validity; for example, 4 means
			// low signal with invalid data.
			switch (status)
			{
				case 0:
					receiverStatus = GeoReceiverStatus.Off;
					dataStatus = GeoDataStatus.Off;
					break;

				case 1:
					receiverStatus = GeoReceiverStatus.On;
					dataStatus = GeoDataStatus.Off;
					break;

				case 2:
					receiverStatus = GeoReceiverStatus.On;
					dataStatus = GeoDataStatus.Valid;
					break;

				case 3:
					receiverStatus = GeoReceiverStatus.On;
					dataStatus = GeoDataStatus.Invalid;
					break;

				case 4:
					receiverStatus = GeoReceiverStatus.LowSignal;
					dataStatus = GeoDataStatus.Invalid;
					break;

				case 5:
					receiverStatus = GeoReceiverStatus.Shutdown;
					dataStatus = GeoDataStatus.Off;
					break;

				case 6:
					receiverStatus = GeoReceiverStatus.Shutdown;
					dataStatus = GeoDataStatus.Invalid;
					break;

				default:
					throw new ParseException(String.Format("Unknown GNSS receiver status {0}.", status));
			}
		}

		private static DateTime GetTimeStamp(int seconds)
		{
			// Seconds are counted from the fixed epoch built here, with DateTimeKind Unspecified,
			// so 86400 gives exactly one day after it.
			DateTime timestampStart = new DateTime(2000, 1, 1, 0, 0, 0);
			return timestampStart + TimeSpan.FromSeconds(seconds);
		}

		/// <summary>
		/// Распаковывает данные протокола Relay из заданного массива
		/// </summary>
		/// <param name="data">Массив данных</param>
		/// <returns>Распакованные данные</returns>
		public static MessagePackObjectDictionary UnpackDict(byte[] data)
		{
			// The packet must be a MessagePack map at the top level; the unpacking result is
			// unwrapped to the dictionary itself.
			return Unpacking.UnpackDictionary(data).Value;
		}

		/// <summary>
		/// Выделяет строку из указанного свойства массива и конвертирует ее в UTF8
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Строка</returns>
		public static string ParseString(MessagePackObjectDictionary dict, int property)
		{
			MessagePackObject obj = dict[property];
			return ParseString(obj);
		}
		private static string ParseString(MessagePackObject mpo)
		{
			// Strings travel as MessagePack binary values and are decoded here as UTF-8.
			byte[] strBytes = mpo.AsBinary();
			return Encoding.UTF8.GetString(strBytes);
		}

		/// <summary>
		/// Выделяет целое число из указанного свойства массива
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Целое число</returns>
		public static int ParseInt(MessagePackObjectDictionary dict, int property)
		{
			return dict[property].AsInt32();
		}

		/// <summary>
		/// Выделяет nullable целое число из указанного свойства массива
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Целое число</returns>
		public static int? ParseNilInt(MessagePackObjectDictionary dict, int property)
		{
			MessagePackObject obj = dict[property];

			// A nil entry becomes null rather than an error; the key itself must still be present.
			return obj.IsNil ? (int?) null : obj.AsInt32();
		}

		/// <summary>
		/// Выделяет дробное число из указанного свойства массива
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Дробное число</returns>
		public static double ParseDouble(MessagePackObjectDictionary dict, int property)
		{
			return dict[property].AsDouble();
		}

		/// <summary>
		/// Выделяет массив байт из указанного свойства массива
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Массив байт</returns>
		public static byte[] ParseBytes(MessagePackObjectDictionary dict, int property)
		{
			return dict[property].AsBinary();
		}

		/// <summary>
		/// Выделяет логическое значение из указанного свойства массива
		/// </summary>
		/// <param name="dict">Словарь пакета</param>
		/// <param name="property">Свойство</param>
		/// <returns>Логическое значение</returns>
		public static bool ParseBoolean(MessagePackObjectDictionary dict, int property)
		{
			return dict[property].AsBoolean();
		}
	}
}
