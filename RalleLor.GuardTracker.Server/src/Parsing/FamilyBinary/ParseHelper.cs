/*
 * Decodes binary packets from a security device into a RealIncomingInfo. Parse reads the type byte
 * at offset 0 and passes the whole packet to one decoder, which checks the exact or minimum length
 * and then fills device info, system state, inputs, outputs, partitions, events, GPS data or relay
 * login fields. The classic and extended (Ex) layouts share small helpers for bit tests, input
 * scaling, battery state, arm source and event matching, but they read their fields at different
 * offsets. Event packets first decode the system-state block, then walk a counted list of one-byte
 * event ids, and the first check that claims an id wins. Lists on the info object are appended to
 * while single-valued properties are overwritten, and the unit's device configuration decides
 * which numbered inputs, outputs and partitions are reported.
 */
namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Common.Extensions;
    using Common.ObjectModel;
    using Common.ObjectModel.Interfaces;
    using Common.Parsing;
    using Common.Utils;
    using IncomingInfo;
    using IncomingInfo.Events;
    using IncomingInfo.State;

    /// <summary>
    /// Stateless static class; its only field is the read-only login pattern, so its methods hold
    /// no data between calls.
    /// </summary>
    internal static class ParseHelper
    {
        /// <summary>
        /// Accepts only ASCII letters and digits, and also accepts the empty string; it checks each
        /// relay username and password field.
        /// </summary>
        private static readonly Regex relayLoginRegex = new Regex("^[0-9a-zA-Z]*$");

        /// <summary>
        /// Each value is the first byte of a packet. Parse casts that byte to this enum, and a byte
        /// that is not listed here matches no case and leaves the info object untouched.
        /// </summary>
        private enum PacketType
        {
            DeviceInfoPack = 0x02,
            SysInfoPack = 0x03,
            EventsListPack = 0x04,
            ShortStatePack = 0x05,
            OutsStatePack = 0x06,
            GPSPack = 0x08,
            GPSWayPointPack = 0x09,
            RelayConnectionState = 0x13,
            RelayAuthentication = 0x14,
            SysInfoPackEx = 0x0C,
            EventsListPackEx = 0x0D,
        }

        /// <summary>
        /// Dispatches on packet[0], so an empty packet throws IndexOutOfRangeException on that
        /// read. The boolean results of the decoders are discarded, which means a packet of the
        /// wrong length is silently ignored. Exceptions from event-count or battery-state decoding
        /// reach the caller.
        /// </summary>
        public static void Parse(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            var command = (PacketType)packet[0];
            
            switch (command)
            {
                case PacketType.DeviceInfoPack:
                    ParseDeviceInfo(info, packet);
                    break;

                case PacketType.SysInfoPack:
                    ParseSysInfo(info, packet, unit);
                    break;

                case PacketType.EventsListPack:
                    ParseEvents(info, packet, unit);
                    break;

                case PacketType.ShortStatePack:
                    ParseShortState(info, packet, unit);
                    break;

                case PacketType.OutsStatePack:
                    ParseOutputsState(info, packet, unit);
                    break;

                case PacketType.GPSPack:
                    ParseGPSInfo(info, packet);
                    break;

                case PacketType.GPSWayPointPack:
                    ParseGPSWayPoint(info, packet);
                    break;

                case PacketType.RelayConnectionState:
                    ParseRelayConnectionState(info, packet);
                    break;

                case PacketType.RelayAuthentication:
                    ParseRelayAuthentication(info, packet);
                    break;

                case PacketType.SysInfoPackEx:
                    ParseSysInfoEx(info, packet, unit);
                    break;

                case PacketType.EventsListPackEx:
                    ParseEventsEx(info, packet, unit);
                    break;
            }
        }

        /// <summary>
        /// Requires exactly 77 bytes. The fixed fields read below end at offset 74.
        /// </summary>
        private static bool ParseDeviceInfo(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 77)
                return false;

            info.DeviceInfo = ParseDeviceInfoCore(packet);
            return true;
        }

        /// <summary>
        /// Fixed-offset layout: text fields at 1, 10, 25, 37 and 57, two-byte versions at 19, 21
        /// and 23, a 16-byte serial at 41 to 56, and a big-endian version code at 73 to 74.
        /// </summary>
        private static DeviceInfoIncomingInfo ParseDeviceInfoCore(byte[] packet)
        {
            var value = new DeviceInfoIncomingInfo();
            // Each text field is read from its start offset up to the first zero byte anywhere
            // later in the packet, so a field without its own terminator runs into the next field.
            value.DeviceType = GetNullTerminatedString(packet, 1);
            value.DeviceModification = GetNullTerminatedString(packet, 10);
            value.HardwareVersion = GetVersionString(packet, 19);
            value.FirmwareVersion = GetVersionString(packet, 21);
            value.BootLoaderVersion = GetVersionString(packet, 23);
            value.FirmwareBuildDate = GetNullTerminatedString(packet, 25);
            value.CountryCode = GetNullTerminatedString(packet, 37);
            // The serial is copied as 16 raw bytes and formatted by MiscUtils.ArrayToString
            // instead of being decoded as text.
            var serial = new byte[16];
            Array.Copy(packet, 41, serial, 0, serial.Length);
            value.SerialNumber = MiscUtils.ArrayToString(serial);
            value.Imei = GetNullTerminatedString(packet, 57);
            value.GTVersionCode = GetTwoByteVersion(packet, 73);

            return value;
        }

        /// <summary>
        /// Returns an empty string both when the field starts with a zero byte (length 0) and when
        /// no zero byte follows at all (length -1).
        /// </summary>
        private static string GetNullTerminatedString(byte[] packet, int startIndex)
        {
            var length = GetNullTerminatedStringLength(packet, startIndex);
            if (length <= 0)
                return string.Empty;

            return Encoding.ASCII.GetString(packet, startIndex, length);
        }

        /// <summary>
        /// Counts bytes from startIndex up to the first 0x00. For example, 'A', 'B', 0x00 at the
        /// start gives 2. A startIndex at or past the end gives -1.
        /// </summary>
        private static int GetNullTerminatedStringLength(byte[] packet, int startIndex)
        {
            for (var i = startIndex; i < packet.Length; i++)
            {
                if (packet[i] == 0x00)
                    return (i - startIndex);
            }

            return -1;
        }

        /// <summary>
        /// Hands both version bytes to MiscUtils.ArrayToString as a two-byte array, so the text
        /// format of the result is decided there.
        /// </summary>
        private static string GetVersionString(byte[] packet, int startIndex)
        {
            return MiscUtils.ArrayToString(new[] { packet[startIndex], packet[startIndex + 1] });
        }

        /// <summary>
        /// Big-endian: the first byte is the high byte, so 0x01, 0x02 gives 258.
        /// </summary>
        private static int GetTwoByteVersion(byte[] packet, int startIndex)
        {
            return (packet[startIndex] << 8) | packet[startIndex + 1];
        }

        /// <summary>
        /// An exact length of 28 covers the status bytes up to the balance float at 24 to 27.
        /// SysInfo is flagged only after a packet of that length has been decoded.
        /// </summary>
        private static bool ParseSysInfo(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 28)
                return false;

            ParseSysInfoCore(info, packet, unit);
            info.SysInfo = true;
            return true;
        }

        /// <summary>
        /// Shared by the 28-byte system-info packet and the classic event packet, whose leading
        /// bytes use the same offsets. Scalar properties are overwritten, but inputs and outputs
        /// are appended, so decoding twice into one info object duplicates those entries.
        /// </summary>
        private static void ParseSysInfoCore(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            info.ArmInfo = ParseArm(packet);
            info.BalanceInfo = ParseBalance(packet);
            info.PowerInfo = ParsePower(packet);
            info.BatteryInfo = ParseBattery(packet);
            info.PlateTemperatureInfo = ParsePlateTemperature(packet);
            info.CaseState = ParseCaseState(packet);

            var inputs = ParseInputs(packet, unit.Device);
            info.InputsInfo.AddRange(inputs);

            var outputs = ParseOutputs(packet, unit.Device);
            info.OutputsInfo.AddRange(outputs);
        }

        private static ArmIncomingInfo ParseArm(byte[] packet)
        {
            // Byte 19 is the status byte. Its two low bits hold the arm mode, and any nonzero
            // value, such as 2, counts as armed.
            var value = (packet[19] & 0x03);
            var armed = (value != 0x00);
            return new ArmIncomingInfo(armed);
        }

        private static BalanceIncomingInfo ParseBalance(byte[] packet)
        {
            // Bit 2 of the status byte decides whether the balance is read. When the bit is clear,
            // the flag is true and the float at bytes 24 to 27 is read in the host's byte order.
            // When the bit is set, the balance is null.
            var incorrect = ((packet[19] & 0x04) == 0x00);
            var balance = (!incorrect ? (double?)null : BitConverter.ToSingle(packet, 24));

            return new BalanceIncomingInfo(incorrect, balance);
        }

        private static PowerIncomingInfo ParsePower(byte[] packet)
        {
            // Bit 3 controls the voltage. When it is set, byte 21 is read in tenths, so 125 gives
            // 12.5. When it is clear, the voltage is null.
            var incorrect = ((packet[19] & 0x08) != 0x00);
            var voltage = (!incorrect ? (double?)null : packet[21] / 10.0);

            return new PowerIncomingInfo(incorrect, voltage);
        }

        private static BatteryIncomingInfo ParseBattery(byte[] packet)
        {
            // Bits 4 to 6 of the status byte give the battery state, and codes 5 to 7 make
            // ParseBatteryState throw. The charge level at byte 22 stays null when no battery is
            // connected or the battery is discharged.
            var state = ParseBatteryState((packet[19] >> 4) & 0x07);
            var level = (state == BatteryState.NotConnected || state == BatteryState.Discharged) ? 
                                (int?)null : packet[22];

            return new BatteryIncomingInfo(state, level);
        }

        /// <summary>
        /// Only codes 0 to 4 are mapped. Any other value throws ArgumentOutOfRangeException, which
        /// is not caught before it leaves Parse.
        /// </summary>
        private static BatteryState ParseBatteryState(int state)
        {
            switch (state)
            {
                case 0x00:
                    return BatteryState.NotConnected;

                case 0x01:
                    return BatteryState.Discharged;

                case 0x02:
                    return BatteryState.Recharging;

                case 0x03:
                    return BatteryState.Charged;

                case 0x04:
                    return BatteryState.Fault;
            }

            throw new ArgumentOutOfRangeException();
        }

        private static TemperatureIncomingInfo ParsePlateTemperature(byte[] packet)
        {
            // When bit 7 is clear, the flag is set and byte 23 is read as an unsigned value from 0
            // to 255. When bit 7 is set, the temperature is null.
            var incorrect = ((packet[19] & 0x80) == 0x00);
            var temperature = !incorrect ? (int?)null : packet[23];
            
            return new TemperatureIncomingInfo(incorrect, temperature);
        }

        private static bool ParseCaseState(byte[] packet)
        {
            // The case state is bit 0 of byte 20, a separate byte from the status flags.
            return ((packet[20] & 0x01) != 0x00);
        }

        /// <summary>
        /// Checks input numbers 1 to 8 and skips inputs the device does not define, so the result
        /// can hold fewer than eight entries or none.
        /// </summary>
        private static InputIncomingInfo[] ParseInputs(byte[] packet, IDevice device)
        {
            var inputs = new List<InputIncomingInfo>();

            for (var i = 0; i < 8; i++)
            {
                var input = ParseInput(packet, device, i);
                if (input != null)
                    inputs.Add(input);
            }

            return inputs.ToArray();
        }

        private static InputIncomingInfo ParseInput(byte[] packet, IDevice device, int index)
        {
            var input = device.GetInputByNumber(index + 1);
            if (input == null)
                return null;

            // The digital level is bit index of byte 1. The analog reading is the 16-bit word at
            // (1 + index) * 2, so input 1 uses bytes 2 and 3 and input 8 uses bytes 16 and 17.
            var level = GetLevel(packet[1], index);
            var value = ScaleInputValue(BitConverter.ToUInt16(packet, (1 + index) * 2));
            return new InputIncomingInfo(input.Number, level, value);
        }

        /// <summary>
        /// Output numbers 1 to 7 map to bits 0 to 6 of byte 18. Bit 7 is not examined.
        /// </summary>
        private static OutputIncomingInfo[] ParseOutputs(byte[] packet, IDevice device)
        {
            var outputs = new List<OutputIncomingInfo>();

            for (var i = 0; i < 7; i++)
            {
                var output = ParseOutput(packet, device, i);
                if (output != null)
                    outputs.Add(output);
            }

            return outputs.ToArray();
        }

        private static OutputIncomingInfo ParseOutput(byte[] packet, IDevice device, int index)
        {
            var output = device.GetOutputByNumber(index + 1);
            if (output == null)
                return null;

            var value = GetLevel(packet[18], index);
            return new OutputIncomingInfo(output.Number, value);
        }

        /// <summary>
        /// True when bit index of states is set. For example, states 0x05 gives true for indexes 0
        /// and 2 and false for the rest.
        /// </summary>
        private static bool GetLevel(byte states, int index)
        {
            return ((states & (1 << index)) == 0x00 ? false : true);
        }

        /// <summary>
        /// Keeps only the low 12 bits and maps 0 to 4095 onto 0 to 10. For example, a raw 0xF800 is
        /// masked to 0x800 (2048) and yields about 5.001.
        /// </summary>
        private static double ScaleInputValue(ushort value)
        {
            return ((value & 0x0FFF)/4095.0)*10;
        }

        /// <summary>
        /// Needs at least 80 bytes: the state block decoded with the system-info offsets, then the
        /// event count at byte 79. A count that disagrees with the length throws ArgumentException
        /// here after the state fields were already written. Unlike ParseSysInfo, this method does
        /// not flag SysInfo.
        /// </summary>
        private static bool ParseEvents(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length < 80)
                return false;

            ParseSysInfoCore(info, packet, unit);
            var events = ParseEventsCore(packet, unit.Device);
            if (events != null)
                info.Events.AddRange(events);

            return true;
        }

        private static EventBase[] ParseEventsCore(byte[] packet, IDevice device)
        {
            var events = new List<EventBase>();

            // Byte 79 is the number of one-byte event ids that follow from offset 80. For example,
            // a count of 3 requires a packet of exactly 83 bytes.
            var length = packet[79];
            if (packet.Length != length + 80)
                throw new ArgumentException("ParseEvents: wrong packet length");

            // Each id runs through the chain in order and stops at the first parser that claims
            // it. An id that no parser claims adds nothing, and that includes an input id for an
            // input the device lacks.
            for (int i = 0; i < length; i++)
            {
                var eventId = packet[80 + i];

                if (ParseInputs(events, eventId, device))
                    continue;
                if (ParseArmDisarmProtect(events, eventId, packet))
                    continue;
                if (ParseExternalPower(events, eventId))
                    continue;
                if (ParseBattery(events, eventId))
                    continue;
                if (ParsePlateTemperature(events, eventId))
                    continue;
                if (ParseBalansLow(events, eventId))
                    continue;
                if (ParseProfile(events, eventId))
                    continue;
                if (ParseTest(events, eventId))
                    continue;
                if (ParseInfo(events, eventId))
                    continue;
                if (ParseCaseOpen(events, eventId))
                    continue;
            }

            return events.ToArray();
        }

        /// <summary>
        /// Active ids are checked before passive ones. The two id ranges do not overlap.
        /// </summary>
        private static bool ParseInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            if (ParseActiveInputs(events, eventId, device))
                return true;
            if (ParsePassiveInputs(events, eventId, device))
                return true;

            return false;
        }

        private static bool ParseActiveInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            // Ids 0x00 to 0x07 become active edges on inputs 1 to 8; for example, 0x03 gives input
            // 4.
            if (eventId < 0x00 || eventId > 0x07)
                return false;

            var number = eventId + 1;
            return ParseInputsCore(events, device, number, true);
        }

        private static bool ParsePassiveInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            if (eventId < 0x08 || eventId > 0x0F)
                return false;
    
            // Ids 0x08 to 0x0F become passive edges on inputs 1 to 8; for example, 0x0A gives
            // input 3.
            var number = eventId - 0x08 + 1;
            return ParseInputsCore(events, device, number, false);
        }

        /// <summary>
        /// Returns false when the device has no input with this number, which lets the id fall
        /// through to the remaining checks. Otherwise the event is built from the number and the
        /// active flag.
        /// </summary>
        private static bool ParseInputsCore(List<EventBase> events, IDevice device, int number, bool active)
        {
            var input = device.GetInputByNumber(number);
            if (input == null)
                return false;

            var inputEvent = InputFrontEvent.CreateInstance(number, active);
            events.Add(inputEvent);

            return true;
        }

        /// <summary>
        /// Each arm-mode event has its own 17-byte source block: arm at 28, disarm at 45 and
        /// protect at 62. Each block is one id byte followed by 16 data bytes.
        /// </summary>
        private static bool ParseArmDisarmProtect(List<EventBase> events, byte eventId, byte[] packet)
        {
            switch (eventId)
            {
                case 0x10:
                    var arm = new ArmEvent();
                    ParseSource(arm, packet, 28);
                    events.Add(arm);
                    return true;

                case 0x11:
                    var disarm = new DisarmEvent();
                    ParseSource(disarm, packet, 45);
                    events.Add(disarm);
                    return true;

                case 0x12:
                    var protect = new ProtectEvent();
                    ParseSource(protect, packet, 62);
                    events.Add(protect);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The low nibble of the byte at idIndex selects the source, and only the touch-key and
        /// phone sources read the data that starts at the next byte. Nibble values 8 to 15 leave
        /// Source and the other fields as they were when the event was created.
        /// </summary>
        private static void ParseSource(ArmModeEvent evnt, byte[] packet, int idIndex)
        {
            var input = (byte) (packet[idIndex] & 0x0F);
            var dataIndex = idIndex + 1;

            switch (input)
            {
                case 0x00:
                    evnt.Source = ArmDisarmSource.Remote;
                    break;

                case 0x01:
                    evnt.Source = ArmDisarmSource.TouchKey;
                    evnt.TouchKey = ParseTouchKey(packet, dataIndex);
                    break;

                case 0x02:
                    evnt.Source = ArmDisarmSource.CallIncoming;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x03:
                    evnt.Source = ArmDisarmSource.SmsIncoming;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x04:
                    evnt.Source = ArmDisarmSource.Timer;
                    break;

                case 0x05:
                    evnt.Source = ArmDisarmSource.CallOutgoing;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x06:
                    evnt.Source = ArmDisarmSource.SmsOutgoing;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x07:
                    evnt.Source = ArmDisarmSource.Reset;
                    break;
            }
        }

        /// <summary>
        /// Reads at most 16 ASCII bytes and stops at the first zero, so a number that fills all 16
        /// data bytes without a terminator stays inside its block.
        /// </summary>
        private static string ParsePhone(byte[] packet, int index)
        {
            var phoneLength = 0;
            while (phoneLength < 16 && packet[index + phoneLength] != 0x00)
                phoneLength++;

            return Encoding.ASCII.GetString(packet, index, phoneLength);
        }

        private static string ParseTouchKey(byte[] packet, int index)
        {
            // The touch key is the first 8 of the 16 data bytes, formatted by
            // MiscUtils.ArrayToString.
            return MiscUtils.ArrayToString(packet, index, 8);
        }

        /// <summary>
        /// 0x13 is external power off and 0x14 is power on. This check and the small ones below are
        /// shared by both event layouts.
        /// </summary>
        private static bool ParseExternalPower(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x13)
            {
                events.Add(new ExternalPowerOffEvent());
                return true;
            }

            if (eventId == 0x14)
            {
                events.Add(new ExternalPowerOnEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x15 and 0x16 are the two low-battery levels.
        /// </summary>
        private static bool ParseBattery(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x15)
            {
                events.Add(new BatteryLowLevel1Event());
                return true;
            }

            if (eventId == 0x16)
            {
                events.Add(new BatteryLowLevel2Event());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x18 is low, 0x19 normal and 0x1A high plate temperature.
        /// </summary>
        private static bool ParsePlateTemperature(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x18)
            {
                events.Add(new PlateTemperatureLowEvent());
                return true;
            }

            if (eventId == 0x19)
            {
                events.Add(new PlateTemperatureNormEvent());
                return true;
            }

            if (eventId == 0x1A)
            {
                events.Add(new PlateTemperatureHighEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x17 is low balance. Its position in the chain has no effect, because each of these ids
        /// is claimed by one check only.
        /// </summary>
        private static bool ParseBalansLow(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x17)
            {
                events.Add(new BalansLowEvent());
                return true;
            }

            return false;
        }

        private static bool ParseProfile(List<EventBase> events, byte eventId)
        {
            // Decimal 74 to 81 (0x4A to 0x51) map to profiles 1 to 8; for example, 76 gives
            // profile 3.
            if (eventId >= 74 && eventId <= 81)
            {
                events.Add(new ProfileActiveEvent(eventId - 73));
                return true;
            }

            return false;
        }

        private static bool ParseTest(List<EventBase> events, byte eventId)
        {
            // 0x1C is a test message.
            if (eventId == 0x1C)
            {
                events.Add(new TestMessageEvent());
                return true;
            }

            return false;
        }

        private static bool ParseInfo(List<EventBase> events, byte eventId)
        {
            // Any id from 0x1D to 0x2B is claimed, but each event list gets at most one
            // InfoMessageEvent. An event already present whose EventType is InfoMessage suppresses
            // a new one.
            if (eventId >= 0x1D && eventId <= 0x2B)
            {
                if (!events.Any(evnt => evnt.EventType == EventType.InfoMessage))
                    events.Add(new InfoMessageEvent());

                return true;
            }

            return false;
        }

        private static bool ParseCaseOpen(List<EventBase> events, byte eventId)
        {
            // 0x1B reports that the case was opened.
            if (eventId == 0x1B)
            {
                events.Add(new CaseOpenEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires exactly 2 bytes. ArmInfo is set to null, and the arm state is carried instead
        /// by the events built from byte 1.
        /// </summary>
        private static bool ParseShortState(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 2)
                return false;

            info.ArmInfo = null;
            var events = ParseShortStateCore(packet[1], unit);
            if (events != null)
                info.Events.AddRange(events);

            return true;
        }

        private static EventBase[] ParseShortStateCore(byte data, IUnit unit)
        {
            var events = new List<EventBase>();
            var features = unit.Device.Features;

            // The device's Features decide whether byte 1 is one overall mode or two bits per
            // partition.
            if (features.Partitions)
                ParsePartitionsStates(events, data, unit.Device);
            else
                ParseSinglePartitionState(events, data);

            return events.ToArray();
        }

        private static void ParseSinglePartitionState(List<EventBase> events, byte data)
        {
            // 0 is disarmed, 1 armed and 2 protect mode. Any other byte adds no event.
            if (data == 0x00)
            {
                events.Add(new DisarmEvent());
            }
            else if (data == 0x01)
            {
                events.Add(new ArmEvent());
            }
            else if (data == 0x02)
            {
                events.Add(new ProtectEvent());
            }
        }

        private static void ParsePartitionsStates(List<EventBase> events, byte data, IDevice device)
        {
            var partitions = device.Partitions;
            foreach (var partition in partitions)
            {
                // Partition n occupies bits 2(n-1) and 2(n-1)+1. For example, data 0x04 gives 0
                // for partition 1 (disarm) and 1 for partition 2 (arm). Any nonzero pair, 1 to 3,
                // becomes an ArmEvent.
                var state = (byte)((data >> ((partition.Number - 1) * 2)) & 0x03);
                var evnt = (state == 0x00) ? (ArmModeEvent)new DisarmEvent() : new ArmEvent();
                evnt.PartitionNumber = partition.Number;

                events.Add(evnt);
            }
        }

        /// <summary>
        /// Requires exactly 8 bytes: byte 0 is the type and bytes 1 to 7 hold one whole byte per
        /// output.
        /// </summary>
        private static bool ParseOutputsState(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 8)
                return false;

            var outputs = ParseOutputsStateCore(packet, unit.Device);
            info.OutputsInfo.AddRange(outputs);

            return true;
        }

        private static OutputIncomingInfo[] ParseOutputsStateCore(byte[] packet, IDevice device)
        {
            var outputs = new List<OutputIncomingInfo>();

            for (var i = 0; i < 7; i++)
            {
                var output = device.GetOutputByNumber(i + 1);
                if (output == null) continue;

                var data = (int) packet[i + 1];
                // Any nonzero byte means the output is on. Outputs the device lacks are skipped,
                // but the others still read from their fixed positions.
                var value = (data != 0x00);

                outputs.Add(new OutputIncomingInfo(output.Number, value));
            }

            return outputs.ToArray();
        }

        /// <summary>
        /// Requires exactly 27 bytes. The 25-byte geo block starts at offset 1, and its status byte
        /// is at offset 25.
        /// </summary>
        private static bool ParseGPSInfo(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 27)
                return false;

            info.GeoInfo = ParseGeoInfo(packet, 1);

            return true;
        }

        private static bool ParseGPSWayPoint(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 28)
                return false;

            // Byte 1 must be zero for the geo block at offset 2 to be decoded. Any other value
            // sets GeoInfo to null, which replaces earlier data.
            info.GeoInfo = (packet[1] == 0x00) ? ParseGeoInfo(packet, 2) : null;

            return true;
        }

        /// <summary>
        /// Geo block layout relative to index: uint32 seconds at 0, single-precision latitude,
        /// longitude, altitude, speed and course at 4, 8, 12, 16 and 20, and a status byte at 24.
        /// BitConverter reads the multi-byte fields in the host's byte order.
        /// </summary>
        private static GeoIncomingInfo ParseGeoInfo(byte[] packet, int index)
        {
            GeoReceiverStatus receiverStatus;
            GeoDataStatus dataStatus;

            var rawStatus = packet[index + 24];
            GetStatus(rawStatus, out receiverStatus, out dataStatus);
            // Without data the remaining fields are not read: the time is DateTime.MinValue and
            // all five values are null.
            if (dataStatus == GeoDataStatus.None)
                return new GeoIncomingInfo(receiverStatus, dataStatus, DateTime.MinValue, null, null, null, null, null);

            var seconds = BitConverter.ToUInt32(packet, index);
            var timeStamp = GetTimeStamp(seconds);
            var latitude = BitConverter.ToSingle(packet, index + 4);
            var longitude = BitConverter.ToSingle(packet, index + 8);
            var altitude = BitConverter.ToSingle(packet, index + 12);
            var speed = BitConverter.ToSingle(packet, index + 16);
            var course = BitConverter.ToSingle(packet, index + 20);

            return new GeoIncomingInfo(receiverStatus, dataStatus,
                timeStamp, latitude, longitude, altitude, speed, course);
        }

        /// <summary>
        /// Splits status codes 0 to 6 into a receiver state and a data state.
        /// </summary>
        private static void GetStatus(byte status, out GeoReceiverStatus receiverStatus, out GeoDataStatus dataStatus)
        {
            switch (status)
            {
                case 0:
                    // 0: ПЗС – отключен, данных нет
                    receiverStatus = GeoReceiverStatus.Disabled;
                    dataStatus = GeoDataStatus.None;
                    break;
                
                case 1:
                    // 1: ПЗС включен, данных нет
                    receiverStatus = GeoReceiverStatus.Enabled;
                    dataStatus = GeoDataStatus.None;
                    break;

                case 2:
                    // 2: ПЗС включен, данные актуальны
                    receiverStatus = GeoReceiverStatus.Enabled;
                    dataStatus = GeoDataStatus.Actual;
                    break;

                case 3:
                    // 3: ПЗС включен, данные неактуальны
                    receiverStatus = GeoReceiverStatus.Enabled;
                    dataStatus = GeoDataStatus.NotActual;
                    break;
                
                case 4:
                    // 4: ПЗС выключен, данные неактуальны
                    receiverStatus = GeoReceiverStatus.Off;
                    dataStatus = GeoDataStatus.NotActual;
                    break;

                case 5:
                    // 5: ПЗС включен по расписанию, данных нет
                    receiverStatus = GeoReceiverStatus.ByTimetable;
                    dataStatus = GeoDataStatus.None;
                    break;

                case 6:
                    // 6: ПЗС включен по расписанию, данные неактуальны
                    receiverStatus = GeoReceiverStatus.ByTimetable;
                    dataStatus = GeoDataStatus.NotActual;
                    break;

                // Unknown codes give the same result as code 0, so they also yield a geo record
                // without data.
                default:
                    receiverStatus = GeoReceiverStatus.Disabled;
                    dataStatus = GeoDataStatus.None;
                    break;
            }
        }

        /// <summary>
        /// Adds the seconds to the fixed epoch built below; for example, 86400 gives one day after
        /// it. The result has DateTimeKind.Unspecified.
        /// </summary>
        private static DateTime GetTimeStamp(uint seconds)
        {
            var zeroTime = new DateTime(2000, 01, 01, 00, 00, 00);
            return zeroTime + TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Requires exactly 36 bytes: bit 0 of byte 1 is the connection flag and bytes 2 to 35 hold
        /// the 34-byte login. The login is validated first, so on failure neither RelayConnected
        /// nor RelayLoginInfo changes.
        /// </summary>
        private static bool ParseRelayConnectionState(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 36)
                return false;

            string username, password;
            if (!ParseRelayLogin(packet.Skip(2), out username, out password))
                return false;

            info.RelayConnected = (packet[1] & 0x01) == 0x01;
            info.RelayLoginInfo = new LoginIncomingInfo(username, password);

            return true;
        }

        /// <summary>
        /// Requires exactly 35 bytes, with the 34-byte login at 1 to 34. A rejected login leaves
        /// RelayLoginInfo unchanged.
        /// </summary>
        private static bool ParseRelayAuthentication(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 35)
                return false;

            string username, password;
            if (!ParseRelayLogin(packet.Skip(1), out username, out password))
                return false;

            info.RelayLoginInfo = new LoginIncomingInfo(username, password);

            return true;
        }

        /// <summary>
        /// The 34 bytes are two 17-byte fields, username first and password second. Both outputs
        /// stay empty unless both fields are accepted.
        /// </summary>
        private static bool ParseRelayLogin(IEnumerable<byte> data, out string username, out string password)
        {
            username = string.Empty;
            password = string.Empty;

            if (data.Count() != 34)
                return false;

            string uname;
            if (!ParseRelayLoginString(data.Take(17), out uname))
                return false;

            string upassword;
            if (!ParseRelayLoginString(data.Skip(17).Take(17), out upassword))
                return false;

            username = uname;
            password = upassword;
            return true;
        }

        /// <summary>
        /// A field is accepted only if it contains a zero byte, and the text before the first zero
        /// must be letters and digits only; an empty text passes. ASCII decoding turns bytes above
        /// 0x7F into '?', which the pattern rejects.
        /// </summary>
        private static bool ParseRelayLoginString(IEnumerable<byte> data, out string result)
        {
            result = string.Empty;

            if (!data.Contains((byte)0x00))
                return false;

            var text = Encoding.ASCII.GetString(data.TakeWhile(b => b != 0x00).ToArray());
            if (!relayLoginRegex.IsMatch(text))
                return false;

            result = text;
            return true;
        }

        /// <summary>
        /// Requires exactly 45 bytes for the extended layout, which has room for 16 inputs and a
        /// partition byte.
        /// </summary>
        private static bool ParseSysInfoEx(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 45)
                return false;

            ParseSysInfoExCore(info, packet, unit);
            info.SysInfo = true;
            return true;
        }

        /// <summary>
        /// Extended layout: input levels at 1 to 2, analog words at 3 to 34, outputs at 35, arm or
        /// partition bits at 36, status flags at 37, voltage at 38, battery level at 39,
        /// temperature at 40 and the balance float at 41 to 44. In partition mode ArmInfo is not
        /// assigned, and per-partition entries are appended instead.
        /// </summary>
        private static void ParseSysInfoExCore(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            var features = unit.Device.Features; 
            if (features.Partitions)
                ParsePartitionsState(packet, unit.Device, info.PartitionsInfo);
            else
                info.ArmInfo = ParseArmEx(packet);

            info.BalanceInfo = ParseBalanceEx(packet);
            info.PowerInfo = ParsePowerEx(packet);
            info.BatteryInfo = ParseBatteryEx(packet);
            info.PlateTemperatureInfo = ParsePlateTemperatureEx(packet);
            info.CaseState = ParseCaseStateEx(packet);

            var inputs = ParseInputsEx(packet, unit.Device);
            info.InputsInfo.AddRange(inputs);

            var outputs = ParseOutputsEx(packet, unit.Device);
            info.OutputsInfo.AddRange(outputs);
        }

        private static void ParsePartitionsState(byte[] packet, IDevice device, List<PartitionIncomingInfo> info)
        {
            // Partitions 1 to 4 map to bits 0 to 3 of byte 36. Partitions the device lacks are
            // skipped.
            for (int i = 0; i < 4; i++)
            {
                var partition = device.GetPartitionByNumber(i + 1);
                if (partition == null)
                    continue;

                var armed = ((packet[36] & (1 << i)) != 0x00);
                info.Add(new PartitionIncomingInfo(partition.Number, armed));
            }
        }

        private static ArmIncomingInfo ParseArmEx(byte[] packet)
        {
            // Mask 0x11 tests bits 0 and 4 of byte 36, and either one being set counts as armed.
            var value = (packet[36] & 0x11);
            var armed = (value != 0x00);
            return new ArmIncomingInfo(armed);
        }

        private static BalanceIncomingInfo ParseBalanceEx(byte[] packet)
        {
            // Uses the same flag rule as the classic layout but reads status byte 37 and takes the
            // balance float from 41 to 44.
            var incorrect = ((packet[37] & 0x04) == 0x00);
            var balance = (!incorrect ? (double?)null : BitConverter.ToSingle(packet, 41));

            return new BalanceIncomingInfo(incorrect, balance);
        }

        private static PowerIncomingInfo ParsePowerEx(byte[] packet)
        {
            // Bit 3 of byte 37 gates the voltage, which is read in tenths from byte 38.
            var incorrect = ((packet[37] & 0x08) != 0x00);
            var voltage = (!incorrect ? (double?)null : packet[38] / 10.0);

            return new PowerIncomingInfo(incorrect, voltage);
        }

        private static BatteryIncomingInfo ParseBatteryEx(byte[] packet)
        {
            // Battery state comes from bits 4 to 6 of byte 37, where codes 5 to 7 throw. The level
            // is read from byte 39.
            var state = ParseBatteryState((packet[37] >> 4) & 0x07);
            var level = (state == BatteryState.Discharged || state == BatteryState.NotConnected) ? 
                (int?)null : packet[39];

            return new BatteryIncomingInfo(state, level);
        }

        private static TemperatureIncomingInfo ParsePlateTemperatureEx(byte[] packet)
        {
            // Bit 7 of byte 37 gates the temperature, which is read from byte 40.
            var incorrect = ((packet[37] & 0x80) == 0x00);
            var temperature = !incorrect ? (int?)null : packet[40];

            return new TemperatureIncomingInfo(incorrect, temperature);
        }

        private static bool ParseCaseStateEx(byte[] packet)
        {
            // Unlike the classic layout, the case state is bit 1 of the status byte itself.
            return ((packet[37] & 0x02) != 0x00);
        }

        /// <summary>
        /// Checks input numbers 1 to 16 and skips those the device does not define.
        /// </summary>
        private static InputIncomingInfo[] ParseInputsEx(byte[] packet, IDevice device)
        {
            var inputs = new List<InputIncomingInfo>();

            for (int i = 0; i < 16; i++)
            {
                var input = ParseInputEx(packet, device, i);
                if (input != null)
                    inputs.Add(input);
            }

            return inputs.ToArray();
        }

        private static InputIncomingInfo ParseInputEx(byte[] packet, IDevice device, int index)
        {
            var input = device.GetInputByNumber(index + 1);
            if (input == null)
                return null;

            var level = GetLevelEx(packet, index);
            // The analog words start at odd offsets: input 1 reads bytes 3 and 4 and input 16
            // reads bytes 33 and 34, which leaves byte 35 for the outputs.
            var value = ScaleInputValue(BitConverter.ToUInt16(packet, (1 + index)*2 + 1));
            return new InputIncomingInfo(input.Number, level, value);
        }

        private static bool GetLevelEx(byte[] packet, int index)
        {
            // Bytes 1 and 2 form a little-endian 16-bit mask. For example, 0x00 followed by 0x01
            // gives 0x0100, so only index 8 (input 9) is high.
            var value = (ushort)(packet[1] | (packet[2] << 8));
            return ((value & (1 << index)) == 0x00 ? false : true);
        }

        private static OutputIncomingInfo[] ParseOutputsEx(byte[] packet, IDevice device)
        {
            var outputs = new List<OutputIncomingInfo>();

            for (var i = 0; i < 7; i++)
            {
                var output = ParseOutputEx(packet, device, i);
                if (output != null)
                    outputs.Add(output);
            }

            return outputs.ToArray();
        }

        private static OutputIncomingInfo ParseOutputEx(byte[] packet, IDevice device, int index)
        {
            var output = device.GetOutputByNumber(index + 1);
            if (output == null)
                return null;

            // Output bits are taken from byte 35.
            var value = GetLevel(packet[35], index);
            return new OutputIncomingInfo(output.Number, value);
        }

        /// <summary>
        /// Needs at least 190 bytes: the 45-byte state layout, then the source blocks and
        /// input-partition links, then the count at 189 and the ids from 190. A count mismatch
        /// throws ArgumentException after the state fields were written.
        /// </summary>
        private static bool ParseEventsEx(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length < 190)
                return false;

            ParseSysInfoExCore(info, packet, unit);
            var events = ParseEventsExCore(packet, unit);
            if (events != null)
                info.Events.AddRange(events);

            return true;
        }

        private static EventBase[] ParseEventsExCore(byte[] packet, IUnit unit)
        {
            var events = new List<EventBase>();

            // Uses the same counted-list rule as the classic events, moved to offset 189; for
            // example, a count of 2 needs exactly 192 bytes.
            var length = packet[189];
            if (packet.Length != length + 190)
                throw new ArgumentException("ParseEvents: wrong packet length");

            for (int i = 0; i < length; i++)
            {
                var eventId = packet[190 + i];

                if (ParseInputsEx(events, eventId, packet, unit.Device))
                    continue;
                var features = unit.Device.Features; 
                // In partition mode, arm and disarm ids are decoded per partition, and id 0x12
                // matches no check and is dropped. Otherwise 0x10 to 0x12 use the single-mode
                // source blocks.
                if (features.Partitions ? ParsePartitions(events, eventId, packet, unit.Device) : ParseArmDisarmProtectEx(events, eventId, packet))
                    continue;
                if (ParseExternalPower(events, eventId))
                    continue;
                if (ParseBattery(events, eventId))
                    continue;
                if (ParsePlateTemperature(events, eventId))
                    continue;
                if (ParseBalansLow(events, eventId))
                    continue;
                if (ParseProfile(events, eventId))
                    continue;
                if (ParseTest(events, eventId))
                    continue;
                if (ParseInfoEx(events, eventId))
                    continue;
                if (ParseCaseOpen(events, eventId))
                    continue;
                if (ParseRelayConnected(events, eventId))
                    continue;
                if (ParseRelayDisconnected(events, eventId))
                    continue;
                if (ParseConfiguratorAccessExpired(events, eventId))
                    continue;
                if (ParseFirmwareUpdated(events, eventId))
                    continue;
            }

            return events.ToArray();
        }

        private static bool ParseInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            if (ParseActiveInputsEx(events, eventId, packet, device))
                return true;
            if (ParsePassiveInputsEx(events, eventId, packet, device))
                return true;

            return false;
        }

        private static bool ParseActiveInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            int number;
            // Active ids 0x00 to 0x07 cover inputs 1 to 8, and 0x2C to 0x33 cover inputs 9 to 16.
            // For example, 0x2E gives 0x2E - 0x2C + 9 = 11.
            if (eventId >= 0x00 && eventId <= 0x07)
                number = eventId + 1;
            else if (eventId >= 0x2C && eventId <= 0x33)
                number = eventId - 0x2C + 0x09;
            else
                return false;

            return ParseInputsExCore(events, packet, device, number, true);
        }

        private static bool ParsePassiveInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            int number;
            // Passive ids 0x08 to 0x0F map to inputs 1 to 8 and 0x34 to 0x3B to inputs 9 to 16;
            // for example, 0x3B gives 16.
            if (eventId >= 0x08 && eventId <= 0x0F)
                number = eventId - 0x08 + 1;
            else if (eventId >= 0x34 && eventId <= 0x3B)
                number = eventId - 0x34 + 0x09;
            else
                return false;

            return ParseInputsExCore(events, packet, device, number, false);
        }

        private static bool ParseInputsExCore(List<EventBase> events, byte[] packet, IDevice device, int number, bool active)
        {
            var input = device.GetInputByNumber(number);
            if (input == null)
                return false;

            var inputEvent = InputFrontEvent.CreateInstance(number, active);

            // Adding Partition links
            AddInputToPartitionsLinks(inputEvent, packet, device);

            events.Add(inputEvent);

            return true;
        }

        /// <summary>
        /// Bytes 181 to 188 hold one nibble per input: odd inputs use the low nibble and even
        /// inputs the high nibble. For example, input 3 uses the low nibble of byte 182 and input
        /// 16 the high nibble of byte 188. Bit i of the nibble links partition i + 1, which is
        /// added only when the device defines it.
        /// </summary>
        private static void AddInputToPartitionsLinks(InputFrontEvent inputEvent, byte[] packet, IDevice device)
        {
            var inputNumber = inputEvent.Number;
            var partitionsByte = packet[181 + ((inputNumber - 1) >> 1)];
            if (inputNumber % 2 == 0)
                partitionsByte = (byte)(partitionsByte >> 4);

            for (int i = 0; i < 4; i++)
            {
                var partition = device.GetPartitionByNumber(i + 1);
                if (partition == null)
                    continue;

                if ((partitionsByte & (1 << i)) != 0x00)
                    inputEvent.PartitionNumbers.Add(partition.Number);
            }
        }

        /// <summary>
        /// Arm and disarm ids for partitions 1 to 4 each come with their own 17-byte source block,
        /// from 45 up to 164. A known id is always claimed, but no event is added when the device
        /// lacks that partition.
        /// </summary>
        private static bool ParsePartitions(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            ArmModeEvent evnt;
            int source;
            switch (eventId)
            {
                case 0x10:
                    evnt = new ArmEvent();
                    evnt.PartitionNumber = 1;
                    source = 45;
                    break;

                case 0x11:
                    evnt = new DisarmEvent();
                    evnt.PartitionNumber = 1;
                    source = 62;
                    break;

                case 0x44:
                    evnt = new ArmEvent();
                    evnt.PartitionNumber = 2;
                    source = 79;
                    break;

                case 0x45:
                    evnt = new DisarmEvent();
                    evnt.PartitionNumber = 2;
                    source = 96;
                    break;

                case 0x46:
                    evnt = new ArmEvent();
                    evnt.PartitionNumber = 3;
                    source = 113;
                    break;

                case 0x47:
                    evnt = new DisarmEvent();
                    evnt.PartitionNumber = 3;
                    source = 130;
                    break;

                case 0x48:
                    evnt = new ArmEvent();
                    evnt.PartitionNumber = 4;
                    source = 147;
                    break;

                case 0x49:
                    evnt = new DisarmEvent();
                    evnt.PartitionNumber = 4;
                    source = 164;
                    break;

                default:
                    return false;
            }

            // Every case that reaches this line has set PartitionNumber, so Value is present.
            var partition = device.GetPartitionByNumber(evnt.PartitionNumber.Value);
            if (partition != null)
            {
                ParseSourceEx(evnt, packet, source);
                events.Add(evnt);
            }

            return true;
        }

        /// <summary>
        /// Decodes the source the same way as ParseSource, at the extended-layout offsets passed in
        /// by ParsePartitions.
        /// </summary>
        private static void ParseSourceEx(ArmModeEvent evnt, byte[] packet, int idIndex)
        {
            var input = (byte)(packet[idIndex] & 0x0F);
            var dataIndex = idIndex + 1;

            switch (input)
            {
                case 0x00:
                    evnt.Source = ArmDisarmSource.Remote;
                    break;

                case 0x01:
                    evnt.Source = ArmDisarmSource.TouchKey;
                    evnt.TouchKey = ParseTouchKey(packet, dataIndex);
                    break;

                case 0x02:
                    evnt.Source = ArmDisarmSource.CallIncoming;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x03:
                    evnt.Source = ArmDisarmSource.SmsIncoming;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x04:
                    evnt.Source = ArmDisarmSource.Timer;
                    break;

                case 0x05:
                    evnt.Source = ArmDisarmSource.CallOutgoing;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x06:
                    evnt.Source = ArmDisarmSource.SmsOutgoing;
                    evnt.Phone = ParsePhone(packet, dataIndex);
                    break;

                case 0x07:
                    evnt.Source = ArmDisarmSource.Reset;
                    break;
            }
        }

        /// <summary>
        /// Without partitions, the three source blocks sit at 45, 62 and 79 and are decoded with
        /// ParseSource.
        /// </summary>
        private static bool ParseArmDisarmProtectEx(List<EventBase> events, byte eventId, byte[] packet)
        {
            switch (eventId)
            {
                case 0x10:
                    var arm = new ArmEvent();
                    ParseSource(arm, packet, 45);
                    events.Add(arm);
                    return true;

                case 0x11:
                    var disarm = new DisarmEvent();
                    ParseSource(disarm, packet, 62);
                    events.Add(disarm);
                    return true;

                case 0x12:
                    var protect = new ProtectEvent();
                    ParseSource(protect, packet, 79);
                    events.Add(protect);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds the range 0x3C to 0x43 to the info ids. The classic check runs first, and both
        /// ranges follow the one-per-list InfoMessageEvent rule.
        /// </summary>
        private static bool ParseInfoEx(List<EventBase> events, byte eventId)
        {
            if (ParseInfo(events, eventId))
                return true;

            if (eventId >= 0x3C && eventId <= 0x43)
            {
                if (!events.Any(evnt => evnt.EventType == EventType.InfoMessage))
                    events.Add(new InfoMessageEvent());

                return true;
            }
            return false;
        }

        /// <summary>
        /// 0x59 reports that the relay connected.
        /// </summary>
        private static bool ParseRelayConnected(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x59)
            {
                events.Add(new RelayConnectedEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x5A reports that the relay disconnected.
        /// </summary>
        private static bool ParseRelayDisconnected(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x5A)
            {
                events.Add(new RelayDisconnectedEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x5B reports that configurator access expired.
        /// </summary>
        private static bool ParseConfiguratorAccessExpired(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x5B)
            {
                events.Add(new ConfiguratorAccessExpiredEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// 0x52 reports a firmware update. It is checked last in the chain, and no earlier check
        /// claims this id.
        /// </summary>
        private static bool ParseFirmwareUpdated(List<EventBase> events, byte eventId)
        {
            if (eventId == 0x52)
            {
                events.Add(new FirmwareUpdatedEvent());
                return true;
            }

            return false;
        }
    }
}
