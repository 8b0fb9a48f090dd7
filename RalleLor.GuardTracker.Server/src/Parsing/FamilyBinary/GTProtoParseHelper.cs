/*
 * Decodes binary packets from a tracker device into a RealIncomingInfo. Parse reads the type byte
 * at offset 0 and hands the whole array to one handler, which checks the length expected for that
 * type and then fills fields, lists and events on the shared info object. Most handlers look up
 * the unit's device so that only inputs, outputs and partitions the device has are reported, and
 * the device's Partitions feature switches between per-partition and single-state decoding. Event
 * packets first decode their leading system-info bytes, then read a count and a run of one-byte
 * event ids, each offered to a chain of matchers until one claims it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// All members are static and share no mutable state, so the only state a call changes is the
    /// RealIncomingInfo passed in and the lists it owns.
    /// </summary>
    static class GTProtoParseHelper
    {
        /// <summary>
        /// Accepts only ASCII letters and digits; because of the star quantifier an empty login
        /// string also matches.
        /// </summary>
        private static readonly Regex relayLoginRegex = new Regex("^[0-9a-zA-Z]*$");
        
        /// <summary>
        /// Results are added to info rather than replacing it, so calling this twice on the same
        /// info appends inputs, outputs and events again. A type byte that matches no PacketType
        /// member falls through the switch and leaves info unchanged.
        /// </summary>
        public static void Parse(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            // The cast never fails for unknown values; it just yields an enum value that no case
            // below matches.
            var packetType = (PacketType)packet[0];
            switch (packetType)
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

        #region DeviceInfo

        /// <summary>
        /// Exactly 77 bytes are required, since the last field read (the two-byte code at 73) and
        /// the fixed offsets below are laid out for that size; any other length sets nothing and
        /// returns false.
        /// </summary>
        private static bool ParseDeviceInfo(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length == 77)
            {
                info.DeviceInfo = ParseDeviceInfoCore(packet);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fields sit at fixed offsets: text fields start at 1, 10, 25, 37 and 57, two-byte
        /// versions at 19, 21 and 23, a 16-byte serial number at 41 to 56, and a big-endian
        /// two-byte code at 73.
        /// </summary>
        private static DeviceInfoIncomingInfo ParseDeviceInfoCore(byte[] packet)
        {
            DeviceInfoIncomingInfo result = new DeviceInfoIncomingInfo();
            // GetNullTerminatedString stops at the first zero byte, so each text field must be
            // zero-terminated within the packet or the next field's bytes would be read as part of
            // it.
            result.DeviceType = GetNullTerminatedString(packet, 1);
            result.DeviceModification = GetNullTerminatedString(packet, 10);
            result.HardwareVersion = GetVersionString(packet, 19);
            result.FirmwareVersion = GetVersionString(packet, 21);
            result.BootLoaderVersion = GetVersionString(packet, 23);
            result.FirmwareBuildDate = GetNullTerminatedString(packet, 25);
            result.CountryCode = GetNullTerminatedString(packet, 37);

            // The serial number is copied as raw bytes rather than read as text, so zero bytes
            // inside it are kept.
            var serialNumberData = new byte[16];
            Array.Copy(packet, 41, serialNumberData, 0, serialNumberData.Length);
            result.SerialNumber = MiscUtils.ArrayToString(serialNumberData);

            result.Imei = GetNullTerminatedString(packet, 57);
            result.GTVersionCode = GetTwoByteVersion(packet, 73);

            return result;
        }

        /// <summary>
        /// Returns an empty string both when the first byte is already zero and when no zero byte
        /// exists before the end of the packet, because the length helper then returns 0 or -1.
        /// </summary>
        private static string GetNullTerminatedString(byte[] packet, int startIndex)
        {
            var nullTerminatedLength = GetNullTerminatedStringLength(packet, startIndex);
            return nullTerminatedLength > 0 ? Encoding.ASCII.GetString(packet, startIndex, nullTerminatedLength) : string.Empty;
        }

        /// <summary>
        /// The scan is not bounded by the field width: it searches to the end of the packet. For
        /// bytes 'A','B',0 starting at startIndex it returns 2; with no zero byte it returns -1.
        /// </summary>
        private static int GetNullTerminatedStringLength(byte[] packet, int startIndex)
        {
            for (var i = startIndex; i < packet.Length; i++)
            {
                if (packet[i] == 0) return i - startIndex;
            }
            return -1;
        }

        /// <summary>
        /// Hands exactly two bytes to MiscUtils.ArrayToString; the formatting of the pair is up to
        /// that helper.
        /// </summary>
        private static string GetVersionString(byte[] packet, int startIndex)
        {
            return MiscUtils.ArrayToString(new[] {packet[startIndex], packet[startIndex + 1]});
        }

        /// <summary>
        /// Big-endian combination: bytes 0x01 then 0x02 give (1 &lt;&lt; 8) | 2 = 258.
        /// </summary>
        private static int GetTwoByteVersion(byte[] packet, int startIndex)
        {
            return (packet[startIndex] << 8) | packet[startIndex + 1];
        }

        #endregion

        #region SysInfo

        /// <summary>
        /// The 28-byte layout ends with a four-byte float at 24 to 27; the SysInfo flag is set only
        /// for this packet type, not when the same core runs for event packets.
        /// </summary>
        private static bool ParseSysInfo(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length == 28)
            {
                ParseSysInfoCore(info, packet, unit);
                info.SysInfo = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by plain system-info and plain event packets, which carry the same bytes 1 to 27.
        /// Byte 19 is a flag byte read by five of the helpers below, each taking its own bits.
        /// </summary>
        private static void ParseSysInfoCore(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            info.ArmInfo = ParseArm(packet);
            info.BalanceInfo = ParseBalance(packet);
            info.PowerInfo = ParsePower(packet);
            info.BatteryInfo = ParseBattery(packet);
            info.PlateTemperatureInfo = ParsePlateTemperature(packet);
            info.CaseState = ParseCaseState(packet);

            // AddRange appends, so inputs and outputs already in info are kept alongside the new
            // ones.
            var inputs = ParseInputs(packet, unit.Device);
            info.InputsInfo.AddRange(inputs);

            var outputs = ParseOutputs(packet, unit.Device);
            info.OutputsInfo.AddRange(outputs);
        }

        /// <summary>
        /// Bits 0 and 1 of byte 19 hold the arm state; any non-zero two-bit value (1, 2 or 3) is
        /// reported as armed.
        /// </summary>
        private static ArmIncomingInfo ParseArm(byte[] packet)
        {
            var armState = packet[19] & 0x03;
            return new ArmIncomingInfo(armState != 0);
        }


        /// <summary>
        /// The float at 24 to 27 is read only when bit 2 of byte 19 is clear; when the bit is set
        /// the state is null.
        /// </summary>
        private static BalanceIncomingInfo ParseBalance(byte[] packet)
        {
            // Bit 2 clear means isBackUp is true; for example byte 19 = 0x04 gives isBackUp false
            // and no float is read.
            var isBackUp = ((packet[19] >> 2) & 0x01) == 0;

            var state = isBackUp
                ? (double?)BitConverter.ToSingle(packet, 24)
                : null;

            return new BalanceIncomingInfo(isBackUp, state);
        }

        /// <summary>
        /// Bit 3 of byte 19 set means the voltage byte is read. Byte 21 holds tenths of a volt, so
        /// 123 gives 12.3.
        /// </summary>
        private static PowerIncomingInfo ParsePower(byte[] packet)
        {
            var isNotPowered = ((packet[19] >> 3) & 0x01) != 0;

            var voltageValue = isNotPowered
                ? (double?)packet[21] / 10
                : null;

            return new PowerIncomingInfo(isNotPowered, voltageValue);
        }

        /// <summary>
        /// Bits 4 to 6 of byte 19 give a three-bit state; 0x20 in byte 19 gives state 2, which maps
        /// to Ok.
        /// </summary>
        private static BatteryIncomingInfo ParseBattery(byte[] packet)
        {
            // Shift binds tighter than &, so this is (packet[19] >> 4) & 0x07, a value from 0 to
            // 7.
            var batteryState = packet[19] >> 4 & 0x07;
            var state = ParseBatteryState(batteryState);
            
            // The charge byte 22 is read for every state except Absent and Error, which report no
            // charge.
            int? charge;
            switch (state)
            {
                case BatteryState.Absent:
                case BatteryState.Error:
                    charge = null;
                    break;
                default:
                    charge = (int?)packet[22];
                    break;
            }

            return new BatteryIncomingInfo(state, charge);
        }

        /// <summary>
        /// Only codes 0 to 4 are defined; codes 5, 6 and 7 throw ArgumentOutOfRangeException, which
        /// propagates out of Parse because nothing here catches it.
        /// </summary>
        private static BatteryState ParseBatteryState(int state)
        {
            switch (state)
            {
                case 0: return BatteryState.Absent;
                case 1: return BatteryState.Error;
                case 2: return BatteryState.Ok;
                case 3: return BatteryState.LowCharge;
                case 4: return BatteryState.Charging;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Bit 7 of byte 19 set marks the reading invalid. Byte 23 is a signed value, so 0xF6 is
        /// cast through sbyte to -10.
        /// </summary>
        private static TemperatureIncomingInfo ParsePlateTemperature(byte[] packet)
        {
            var isValid = ((packet[19] >> 7) & 0x01) == 0;

            int? value = isValid
                ? (int?)(sbyte)packet[23]
                : null;

            return new TemperatureIncomingInfo(isValid, value);
        }

        /// <summary>
        /// Only bit 0 of byte 20 is used for the case state; the other bits of that byte are
        /// ignored.
        /// </summary>
        private static bool ParseCaseState(byte[] packet)
        {
            return (packet[20] & 0x01) != 0;
        }

        /// <summary>
        /// Eight inputs are probed, numbered 1 to 8; inputs the device lacks are skipped, so the
        /// array may be shorter than eight or empty.
        /// </summary>
        private static InputIncomingInfo[] ParseInputs(byte[] packet, IDevice device)
        {
            var result = new List<InputIncomingInfo>();
            for (var i = 0; i < 8; i++)
            {
                var inputInfo = ParseInput(packet, device, i);
                if (inputInfo != null) result.Add(inputInfo);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The digital level is bit index of byte 1, and the analog value is a two-byte word at
        /// offset (1 + index) * 2, so input 1 reads bytes 2 to 3 and input 8 reads bytes 16 to 17.
        /// </summary>
        private static InputIncomingInfo ParseInput(byte[] packet, IDevice device, int index)
        {
            var input = device.GetInputByNumber(index + 1);
            if (input == null) return null;

            var level = GetLevel(packet[1], index);
            // BitConverter uses the host byte order, which on little-endian machines takes the
            // first byte as the low byte.
            var value = ScaleInputValue(BitConverter.ToUInt16(packet, (1 + index) * 2));
            return new InputIncomingInfo(input.Number, level, value);
        }

        /// <summary>
        /// Seven outputs, numbered 1 to 7, are read from bits 0 to 6 of byte 18; bit 7 is not
        /// examined.
        /// </summary>
        private static OutputIncomingInfo[] ParseOutputs(byte[] packet, IDevice device)
        {
            var result = new List<OutputIncomingInfo>();
            for (var i = 0; i < 7; i++)
            {
                var outputInfo = ParseOutput(packet, device, i);
                if (outputInfo != null) result.Add(outputInfo);
            }
            return result.ToArray();
        }

        private static OutputIncomingInfo ParseOutput(byte[] packet, IDevice device, int index)
        {
            var output = device.GetOutputByNumber(index + 1);
            if (output == null) return null;

            var level = GetLevel(packet[18], index);
            return new OutputIncomingInfo(output.Number, level);
        }

        /// <summary>
        /// Tests one bit: states 0x05 gives true for index 0 and 2 and false for index 1.
        /// </summary>
        private static bool GetLevel(byte states, int index)
        {
            return (states & (1 << index)) != 0;
        }

        /// <summary>
        /// Keeps the low 12 bits and maps 0 to 4095 onto 0 to 10; a raw 2048 gives about 5.001, and
        /// the top four bits of the word never change the result.
        /// </summary>
        private static double ScaleInputValue(ushort value)
        {
            return (value & 0xfff) / 4095d * 10d;
        }
        #endregion

        #region Event

        /// <summary>
        /// Packets shorter than 80 bytes are rejected before anything is written. Bytes 1 to 27 are
        /// decoded as system info first, so if the event count then proves wrong, info already
        /// holds that state when the exception leaves.
        /// </summary>
        private static bool ParseEvents(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length < 80)
            {
                return false;
            }

            ParseSysInfoCore(info, packet, unit);

            var events = ParseEventsCore(packet, unit.Device);
            if (events != null) info.Events.AddRange(events);
            return true;
        }

        /// <summary>
        /// The layout is 79 bytes of header, a count at 79, and one id byte per event from offset
        /// 80; a count of 3 therefore needs a length of exactly 83, and any mismatch throws
        /// ArgumentException.
        /// </summary>
        private static EventBase[] ParseEventsCore(byte[] packet, IDevice device)
        {
            var events = new List<EventBase>();

            var eventsCount = packet[79];
            if (packet.Length != eventsCount + 80)
                throw new ArgumentException("ParseEvents: wrong packet length");

            // Each id goes through the matchers in a fixed order and the first that returns true
            // claims it. An id no matcher claims produces no event and no error.
            for (var i = 0; i < eventsCount; i++)
            {
                var eventId = packet[80 + i];

                // Ids 0 to 15 for an input the device lacks return false here, and since no later
                // matcher covers those ids they are dropped.
                if (ParseInputs(events, eventId, device))
                {
                    continue;
                }

                if (ParseArmDisarmProtect(events, eventId, packet))
                {
                    continue;
                }

                if (ParseExternalPower(events, eventId))
                {
                    continue;
                }

                if (ParseBattery(events, eventId))
                {
                    continue;
                }

                if (ParsePlateTemperature(events, eventId))
                {
                    continue;
                }

                if (ParseBalansLow(events, eventId))
                {
                    continue;
                }

                if (ParseProfile(events, eventId))
                {
                    continue;
                }

                if (ParseTest(events, eventId))
                {
                    continue;
                }

                if (ParseInfo(events, eventId))
                {
                    continue;
                }

                if (ParseCaseOpen(events, eventId))
                {
                    continue;
                }
            }

            return events.ToArray();
        }

        /// <summary>
        /// Ids 0 to 7 are active edges for inputs 1 to 8 and ids 8 to 15 are passive edges for the
        /// same inputs.
        /// </summary>
        private static bool ParseInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            return (ParseActiveInputs(events, eventId, device) ||
                    ParsePassiveInputs(events, eventId, device));
        }

        private static bool ParseActiveInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            // The eventId < 0 test can never be true for a byte; only the upper bound limits this
            // range.
            if (eventId < 0 || eventId > 7) return false;

            // Id 0 maps to input 1 and id 7 to input 8.
            var inputNumber = eventId + 1;
            return ParseInputsCore(events, device, inputNumber, true);
        }

        private static bool ParsePassiveInputs(List<EventBase> events, byte eventId, IDevice device)
        {
            if (eventId < 8 || eventId > 15) return false;

            // Id 8 maps to input 1 and id 15 to input 8.
            var inputNumber = eventId - 8 + 1;
            return ParseInputsCore(events, device, inputNumber, false);
        }

        /// <summary>
        /// Returns false when the device has no such input, so the id stays unclaimed and produces
        /// no event.
        /// </summary>
        private static bool ParseInputsCore(List<EventBase> events, IDevice device, int number, bool active)
        {
            var input = device.GetInputByNumber(number);
            if (input == null) return false;

            var eventInstance = InputFrontEvent.CreateInstance(number, active);
            events.Add(eventInstance);
            return true;
        }

        /// <summary>
        /// Ids 16, 17 and 18 each read a 17-byte source record: arm at 28, disarm at 45 and protect
        /// at 62, so the last record ends at byte 78, just before the count at 79.
        /// </summary>
        private static bool ParseArmDisarmProtect(List<EventBase> events, byte eventId, byte[] packet)
        {
            switch (eventId)
            {
                case 16:
                    var armEvent = new ArmEvent();
                    ParseSource(armEvent, packet, 28);
                    events.Add(armEvent);
                    return true;

                case 17:
                    var disarmEvent = new DisarmEvent();
                    ParseSource(disarmEvent, packet, 45);
                    events.Add(disarmEvent);
                    return true;

                case 18:
                    var protectEvent = new ProtectEvent();
                    ParseSource(protectEvent, packet, 62);
                    events.Add(protectEvent);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The low four bits of the first record byte select the source; the following bytes hold
        /// either an 8-byte key code or a phone number of up to 16 characters. Source ids 8 to 15
        /// match no case and leave Source as the event created it.
        /// </summary>
        private static void ParseSource(ArmModeEvent evnt, byte[] packet, int idIndex)
        {
            var sourceId = (byte)(packet[idIndex] & 0x0f);
            var sourceDataIndex = idIndex + 1;

            switch (sourceId)
            {
                case 0:
                    evnt.Source = ArmDisarmSource.Logic;
                    break;
                case 1:
                    evnt.Source = ArmDisarmSource.USBStick;
                    evnt.TouchKeyCode = ParseTouchKeyCode(packet, sourceDataIndex);
                    break;
                case 2:
                    evnt.Source = ArmDisarmSource.SMSAlchemy;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 3:
                    evnt.Source = ArmDisarmSource.SMSGuardTracker;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 4:
                    evnt.Source = ArmDisarmSource.Keypad;
                    break;
                case 5:
                    evnt.Source = ArmDisarmSource.Voice;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 6:
                    evnt.Source = ArmDisarmSource.Phone;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 7:
                    evnt.Source = ArmDisarmSource.Key;
                    break;
            }
        }

        /// <summary>
        /// Reads at most 16 bytes and stops earlier at a zero byte, so a phone field filling all 16
        /// bytes needs no terminator; 16 bytes plus the id byte make up the 17-byte source record.
        /// </summary>
        private static string ParsePhone(byte[] packet, int index)
        {
            var length = 0;
            while (length < 16 && packet[index + length] != 0) length++;
            return Encoding.ASCII.GetString(packet, index, length);
        } 

        /// <summary>
        /// Hands 8 bytes starting at index to MiscUtils.ArrayToString; the text format comes from
        /// that helper.
        /// </summary>
        private static string ParseTouchKeyCode(byte[] packet, int index)
        {
            return MiscUtils.ArrayToString(packet, index, 8);
        }

        /// <summary>
        /// Id 19 adds a power-off event and id 20 a power-on event.
        /// </summary>
        private static bool ParseExternalPower(List<EventBase> events, byte eventId)
        {
            if (eventId == 19)
            {
                events.Add(new ExternalPowerOffEvent());
                return true;
            }
            else if (eventId == 20)
            {
                events.Add(new ExternalPowerOnEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id 21 adds the first low-battery level and id 22 the second.
        /// </summary>
        private static bool ParseBattery(List<EventBase> events, byte eventId)
        {
            if (eventId == 21)
            {
                events.Add(new BatteryLowLevel1Event());
                return true;
            }
            else if (eventId == 22)
            {
                events.Add(new BatteryLowLevel2Event());
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Ids 24, 25 and 26 map to low, normal and high plate temperature.
        /// </summary>
        private static bool ParsePlateTemperature(List<EventBase> events, byte eventId)
        {
            if (eventId == 24)
            {
                events.Add(new PlateTemperatureLowEvent());
                return true;
            }
            else if (eventId == 25)
            {
                events.Add(new PlateTemperatureNormEvent());
                return true;
            }
            else if (eventId == 26)
            {
                events.Add(new PlateTemperatureHighEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id 23 is the only low-balance id.
        /// </summary>
        private static bool ParseBalansLow(List<EventBase> events, byte eventId)
        {
            if (eventId == 23)
            {
                events.Add(new BalansLowEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ids 74 to 81 map to profiles 1 to 8; id 76, for example, gives profile 76 - 73 = 3.
        /// </summary>
        private static bool ParseProfile(List<EventBase> events, byte eventId)
        {
            if (eventId >= 74 && eventId <= 81)
            {
                events.Add(new ProfileActiveEvent(eventId - 73));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id 28 is the test message.
        /// </summary>
        private static bool ParseTest(List<EventBase> events, byte eventId)
        {
            if (eventId == 28)
            {
                events.Add(new TestMessageEvent());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any number of ids in 29 to 43 within one packet still yield a single InfoMessageEvent,
        /// but each of them is claimed, so none reaches a later matcher.
        /// </summary>
        private static bool ParseInfo(List<EventBase> events, byte eventId)
        {
            // we have only one event in info group - limited by its ids bounds
            if (eventId >= 29 && eventId <= 43)
            {
                // Searches the whole list built so far for this packet, not only the previous
                // entry.
                if (events.FirstOrDefault(evnt => evnt.EventType == EventType.InfoMessage) == null)
                    events.Add(new InfoMessageEvent());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Id 27 is the case-open event.
        /// </summary>
        private static bool ParseCaseOpen(List<EventBase> events, byte eventId)
        {
            if (eventId == 27)
            {
                events.Add(new CaseOpenEvent());
                return true;
            }
            return false;
        }

        #endregion

        #region ShortState

        /// <summary>
        /// A two-byte packet holds only the type and one state byte. ArmInfo is cleared here so
        /// that the arm state is reported through the events built below instead.
        /// </summary>
        private static bool ParseShortState(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 2) return false;  
            info.ArmInfo = null;
            var events = ParseShortStateCore(packet[1], unit);
            if (events != null) info.Events.AddRange(events);
            return true;
        }
        
        /// <summary>
        /// Reads the device's features for every call; with partitions each partition gets its own
        /// arm or disarm event, otherwise one event describes the whole device.
        /// </summary>
        private static EventBase[] ParseShortStateCore(byte data, IUnit unit)
        {
            var events = new List<EventBase>();
            var features = unit.Device.GetFeatures();

            if (features.Partitions) ParsePartitionsStates(events, data, unit.Device);
            else ParseSinglePartitionState(events, data);

            return events.ToArray();
        }

        /// <summary>
        /// 0 is disarm, 1 arm and 2 protect; any other value adds no event.
        /// </summary>
        private static void ParseSinglePartitionState(List<EventBase> events, byte data)
        {
            if (data == 0) events.Add(new DisarmEvent());
            else if (data == 1) events.Add(new ArmEvent());
            else if (data == 2) events.Add(new ProtectEvent());
        }

        /// <summary>
        /// Each partition takes two bits, partition n at bits (n - 1) * 2. For data 0x06, partition
        /// 1 reads 2 and partition 2 reads 1, both giving ArmEvent, and partition 3 reads 0, giving
        /// DisarmEvent.
        /// </summary>
        private static void ParsePartitionsStates(List<EventBase> events, byte data, IDevice device)
        {
            foreach (var partition in device.Partitions)
            {
                var partitionStateId = (byte)((data >> ((partition.Number - 1) * 2)) & 0x03);
                // Every non-zero two-bit state, including 2, becomes ArmEvent here; ProtectEvent
                // is never produced in partition mode.
                var eventInstance = partitionStateId != 0 ? (ArmModeEvent)new ArmEvent() : new DisarmEvent();
                eventInstance.PartitionNumber = partition.Number;
                events.Add(eventInstance);
            }
        }

        #endregion

        #region OutptusState

        /// <summary>
        /// An 8-byte packet holds the type and one byte per output for outputs 1 to 7.
        /// </summary>
        private static bool ParseOutputsState(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 8)
                return false;

            var outputsInfo = ParseOutputsStateCore(packet, unit.Device);
            info.OutputsInfo.AddRange(outputsInfo);
            return true;
        }

        /// <summary>
        /// Unlike the system-info packets, each output has a whole byte: any non-zero byte counts
        /// as on, so 0x01 and 0xFF both give true.
        /// </summary>
        private static OutputIncomingInfo[] ParseOutputsStateCore(byte[] packet, IDevice device)
        {
            var info = new List<OutputIncomingInfo>();

            for (var i = 0; i < 7; i++)
            {
                var output = device.GetOutputByNumber(i + 1);
                if (output == null) continue;

                var level = packet[i + 1];
                var state = level != 0;
                info.Add(new OutputIncomingInfo(output.Number, state));
            }

            return info.ToArray();
        }

        #endregion

        #region GPS

        /// <summary>
        /// A 27-byte packet carries the geo record starting at offset 1.
        /// </summary>
        private static bool ParseGPSInfo(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 27) return false;
            info.GeoInfo = ParseGeoInfo(packet, 1);
            return true;
        }

        /// <summary>
        /// Byte 1 must be zero for the geo record at offset 2 to be read; any other value still
        /// returns true but sets GeoInfo to null.
        /// </summary>
        private static bool ParseGPSWayPoint(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 28) return false;     
            info.GeoInfo = packet[1] == (byte)0 ? ParseGeoInfo(packet, 2) : null;
            return true;
        }

        /// <summary>
        /// The record is 24 bytes of data followed by a status byte at index + 24. The status is
        /// decoded first, and when no data is available the timestamp and all five floats are left
        /// unread.
        /// </summary>
        private static GeoIncomingInfo ParseGeoInfo(byte[] packet, int index)
        {
            GeoReceiverStatus receiverStatus;
            GeoDataStatus dataStatus;
            var status = packet[index + 24];
            GetStatus(status, out receiverStatus, out dataStatus);

            if (dataStatus == GeoDataStatus.unavailable)
            {
                // DateTime.MinValue and nulls stand for no data; callers must test dataStatus
                // rather than the timestamp.
                return new GeoIncomingInfo(receiverStatus, dataStatus, DateTime.MinValue, null, null, null, null, null);
            }

            // Bytes index to index + 3 hold seconds, then five four-byte floats follow in order:
            // latitude, longitude, altitude, speed and course.
            var seconds = BitConverter.ToUInt32(packet, index);
            var dateTime = GetTimeStamp(seconds);
            var latitude = BitConverter.ToSingle(packet, index + 4);
            var longitude = BitConverter.ToSingle(packet, index + 8);
            var altitude = BitConverter.ToSingle(packet, index + 12);
            var speed = BitConverter.ToSingle(packet, index + 16);
            var course = BitConverter.ToSingle(packet, index + 20);

            return new GeoIncomingInfo(receiverStatus, dataStatus, dateTime, latitude, longitude, altitude, speed, course);
        }

        /// <summary>
        /// Maps status codes 0 to 6 to receiver and data states; every code above 6 is treated like
        /// 0, receiver off with no data.
        /// </summary>
        private static void GetStatus(byte status, out GeoReceiverStatus receiverStatus, out GeoDataStatus dataStatus)
        {
            switch (status)
            {
                case 0:
                    receiverStatus = GeoReceiverStatus.off;
                    dataStatus = GeoDataStatus.unavailable;
                    break;
                case 1:
                    receiverStatus = GeoReceiverStatus.on;
                    dataStatus = GeoDataStatus.unavailable;
                    break;
                case 2:
                    receiverStatus = GeoReceiverStatus.on;
                    dataStatus = GeoDataStatus.actual;
                    break;
                case 3:
                    receiverStatus = GeoReceiverStatus.on;
                    dataStatus = GeoDataStatus.old;
                    break;
                case 4:
                    receiverStatus = GeoReceiverStatus.StartupError;
                    dataStatus = GeoDataStatus.old;
                    break;
                case 5:
                    receiverStatus = GeoReceiverStatus.StartupInProgress;
                    dataStatus = GeoDataStatus.unavailable;
                    break;
                case 6:
                    receiverStatus = GeoReceiverStatus.StartupInProgress;
                    dataStatus = GeoDataStatus.old;
                    break;
                default:
                    receiverStatus = GeoReceiverStatus.off;
                    dataStatus = GeoDataStatus.unavailable;
                    break;
            }
        }

        /// <summary>
        /// Seconds are counted from midnight on 1 January 2000, with a DateTime of unspecified
        /// kind; 86400 gives midnight on 2 January 2000.
        /// </summary>
        private static DateTime GetTimeStamp(uint seconds)
        {
            var dateTime = new DateTime(2000, 1, 1, 0, 0, 0);
            return dateTime + TimeSpan.FromSeconds(seconds);
        }
        #endregion

        #region RelayInfo

        /// <summary>
        /// A 36-byte packet has a flag byte at 1 and 34 login bytes from 2. The flag is applied
        /// only after the login parses, so a bad login leaves both RelayConnected and
        /// RelayLoginInfo unchanged.
        /// </summary>
        private static bool ParseRelayConnectionState(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 36) return false;
            if (!ParseRelayLogin(packet.Skip(2), out string username, out string password)) return false;

            // Only bit 0 of byte 1 decides the connected flag.
            info.RelayConnected = (packet[1] & 1) == 1;
            info.RelayLoginInfo = new LoginIncomingInfo(username, password);
            return true;
        }

        /// <summary>
        /// A 35-byte packet has 34 login bytes from offset 1 and no flag byte.
        /// </summary>
        private static bool ParseRelayAuthentication(RealIncomingInfo info, byte[] packet)
        {
            if (packet.Length != 35) return false;
            if (!ParseRelayLogin(packet.Skip(1), out string username, out string password)) return false;

            info.RelayLoginInfo = new LoginIncomingInfo(username, password);
            return true;
        }

        /// <summary>
        /// Splits 34 bytes into two 17-byte fields, username first. The out values stay empty
        /// unless both fields pass, so one bad field rejects the whole login.
        /// </summary>
        private static bool ParseRelayLogin(IEnumerable<byte> data, out string username, out string password)
        {
            username = string.Empty;
            password = string.Empty;

            if (data.Count() != 34) return false;
            if (!ParseRelayLoginString(data.Take(17), out string u)) return false;
            if (!ParseRelayLoginString(data.Skip(17).Take(17), out string p)) return false;

            username = u;
            password = p;

            return true;
        }

        /// <summary>
        /// The field must contain a zero byte somewhere, so a 17-byte field holds at most 16
        /// characters. Only the bytes before the first zero are decoded and they must be letters or
        /// digits; a field that starts with zero gives an empty string and still passes.
        /// </summary>
        private static bool ParseRelayLoginString(IEnumerable<byte> data, out string result)
        {
            result = string.Empty;

            if (!data.Contains((byte)0)) return false;
            
            var str = Encoding.ASCII.GetString(data.TakeWhile(b => b != 0).ToArray());
            if (!relayLoginRegex.IsMatch(str)) return false;

            result = str;

            return true;
        }

        #endregion

        #region SysInfoEx

        /// <summary>
        /// The extended system-info packet is exactly 45 bytes, ending with a four-byte float at 41
        /// to 44.
        /// </summary>
        private static bool ParseSysInfoEx(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length != 45)
            {
                return false;
            }

            ParseSysInfoExCore(info, packet, unit);
            info.SysInfo = true;
            return true;
        }

        /// <summary>
        /// Shared by extended system-info and extended event packets. Devices with partitions get
        /// one entry per partition in PartitionsInfo and ArmInfo is not set; other devices get
        /// ArmInfo instead. Byte 37 is a flag byte split among the helpers below.
        /// </summary>
        private static void ParseSysInfoExCore(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            var features = unit.Device.GetFeatures();
            if (features.Partitions) ParsePartitionsState(packet, unit.Device, info.PartitionsInfo);
            else info.ArmInfo = ParseArmEx(packet);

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

        /// <summary>
        /// Bits 0 to 3 of byte 36 hold the armed state of partitions 1 to 4; byte 36 = 0x05 marks
        /// partitions 1 and 3 armed, and bits for partitions the device lacks are ignored.
        /// </summary>
        private static void ParsePartitionsState(byte[] packet, IDevice device, List<PartitionIncomingInfo> info)
        {
            for (var i = 0; i < 4; i++)
            {
                var partition = device.GetPartitionByNumber(i + 1);
                if (partition == null) continue;
                var state = (packet[36] & (1 << i)) != 0;
                info.Add(new PartitionIncomingInfo(partition.Number, state));
            }
        }

        /// <summary>
        /// Byte 36 is tested with mask 0x11, so bits 0 and 4 decide the armed flag.
        /// </summary>
        private static ArmIncomingInfo ParseArmEx(byte[] packet)
        {
            var armState = (packet[36] & 0x11);
            return new ArmIncomingInfo(armState != 0);
        }

        /// <summary>
        /// Same rule as the plain packet, with the flag in bit 2 of byte 37 and the float at 41 to
        /// 44.
        /// </summary>
        private static BalanceIncomingInfo ParseBalanceEx(byte[] packet)
        {
            var isBackup = ((packet[37] >> 2) & 0x01) == 0;
            var state = isBackup
                ? (double?)BitConverter.ToSingle(packet, 41)
                : null;

            return new BalanceIncomingInfo(isBackup, state);
        }

        /// <summary>
        /// Bit 3 of byte 37 set means byte 38 is read as tenths of a volt.
        /// </summary>
        private static PowerIncomingInfo ParsePowerEx(byte[] packet)
        {
            var isNotPowered = ((packet[37] >> 3) & 0x1) != 0;
            var voltageValue = isNotPowered
                ? (double?)packet[38] / 10
                : null;

            return new PowerIncomingInfo(isNotPowered, voltageValue);
        }

        /// <summary>
        /// Bits 4 to 6 of byte 37 give the state; codes 5 to 7 throw from ParseBatteryState. The
        /// charge comes from byte 39.
        /// </summary>
        private static BatteryIncomingInfo ParseBatteryEx(byte[] packet)
        {
            var batteryState = ParseBatteryState(packet[37] >> 4 & 0x7);

            int? charge;
            switch (batteryState)
            {
                case BatteryState.Absent:
                case BatteryState.Error:
                    charge = null;
                    break;
                default:
                    charge = (int?)packet[39];
                    break;
            }

            return new BatteryIncomingInfo(batteryState, charge);
        }

        /// <summary>
        /// Bit 7 of byte 37 set marks the reading invalid; byte 40 is read as signed.
        /// </summary>
        private static TemperatureIncomingInfo ParsePlateTemperatureEx(byte[] packet)
        {
            var isValid = (packet[37] >> 7 & 0x1) == 0;
            int? value = isValid
                ? (int?)(sbyte)packet[40]
                : null;

            return new TemperatureIncomingInfo(isValid, value);
        }

        /// <summary>
        /// Case state is bit 1 of byte 37 here, not bit 0 as in the plain packet.
        /// </summary>
        private static bool ParseCaseStateEx(byte[] packet)
        {
            return (packet[37] & 0x02) != 0;
        }

        /// <summary>
        /// Sixteen inputs, numbered 1 to 16, are probed; missing inputs are skipped.
        /// </summary>
        private static InputIncomingInfo[] ParseInputsEx(byte[] packet, IDevice device)
        {
            var result = new List<InputIncomingInfo>();
            for (var i = 0; i < 16; i++)
            {
                var inputInfo = ParseInputEx(packet, device, i);
                if (inputInfo != null) result.Add(inputInfo);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The analog word sits at (1 + index) * 2 + 1, one byte later than in the plain layout
        /// because the level flags take two bytes: input 1 reads bytes 3 to 4 and input 16 reads
        /// bytes 33 to 34.
        /// </summary>
        private static InputIncomingInfo ParseInputEx(byte[] packet, IDevice device, int index)
        {
            var input = device.GetInputByNumber(index + 1);
            if (input == null) return null;

            var level = GetLevelEx(packet, index);
            var value = ScaleInputValue(BitConverter.ToUInt16(packet, (1 + index) * 2 + 1));
            return new InputIncomingInfo(input.Number, level, value);
        }

        /// <summary>
        /// Bytes 1 and 2 form a little-endian 16-bit mask, so input 9 (index 8) is bit 0 of byte 2.
        /// </summary>
        private static bool GetLevelEx(byte[] packet, int index)
        {
            var flags = (ushort)(packet[1] | (packet[2] << 8));

            return (flags & (1 << index)) != 0;
        }

        /// <summary>
        /// Outputs 1 to 7 come from bits 0 to 6 of byte 35.
        /// </summary>
        private static OutputIncomingInfo[] ParseOutputsEx(byte[] packet, IDevice device)
        {
            var result = new List<OutputIncomingInfo>();
            for (var i = 0; i < 7; i++)
            {
                var outputInfo = ParseOutputEx(packet, device, i);
                if (outputInfo != null) result.Add(outputInfo);
            }
            return result.ToArray();
        }

        private static OutputIncomingInfo ParseOutputEx(byte[] packet, IDevice device, int index)
        {
            var output = device.GetOutputByNumber(index + 1);
            if (output == null) return null;

            var level = GetLevel(packet[35], index);
            return new OutputIncomingInfo(output.Number, level);
        }

        #endregion

        #region EventsEx

        /// <summary>
        /// Packets shorter than 190 bytes are rejected. As with the plain events, the header is
        /// decoded before the count is checked, so a length mismatch throws after info already
        /// holds that state.
        /// </summary>
        private static bool ParseEventsEx(RealIncomingInfo info, byte[] packet, IUnit unit)
        {
            if (packet.Length < 190)
            {
                return false;
            }

            ParseSysInfoExCore(info, packet, unit);

            var events = ParseEventsExCore(packet, unit);
            if (events != null) info.Events.AddRange(events);
            return true;
        }

        /// <summary>
        /// The header is 189 bytes, the count sits at 189, and ids run from 190; a count of 2 needs
        /// exactly 192 bytes, and any other length throws ArgumentException.
        /// </summary>
        private static EventBase[] ParseEventsExCore(byte[] packet, IUnit unit)
        {
            var events = new List<EventBase>();

            var eventsCount = packet[189];
            if (packet.Length != eventsCount + 190)
                throw new ArgumentException("ParseEvents: wrong packet length");

            for (var i = 0; i < eventsCount; i++)
            {
                var eventId = packet[190 + i];

                // Input ids are tried first, so they cannot be claimed by any later matcher.
                if (ParseInputsEx(events, eventId, packet, unit.Device))
                {
                    continue;
                }

                // The Partitions feature chooses the matcher: partition devices accept
                // per-partition arm and disarm ids, others accept the plain arm, disarm and
                // protect ids. On a partition device id 18 is claimed by no matcher and produces
                // no event.
                if (unit.Device.GetFeatures().Partitions
                    ? ParsePartitions(events, eventId, packet, unit.Device)
                    : ParseArmDisarmProtectEx(events, eventId, packet))
                {
                    continue;
                }

                if (ParseExternalPower(events, eventId))
                {
                    continue;
                }

                if (ParseBattery(events, eventId))
                {
                    continue;
                }

                if (ParsePlateTemperature(events, eventId))
                {
                    continue;
                }

                if (ParseBalansLow(events, eventId))
                {
                    continue;
                }

                if (ParseProfile(events, eventId))
                {
                    continue;
                }

                if (ParseTest(events, eventId))
                {
                    continue;
                }

                if (ParseInfoEx(events, eventId))
                {
                    continue;
                }

                if (ParseCaseOpen(events, eventId))
                {
                    continue;
                }

                if (ParseRelayConnected(events, eventId))
                {
                    continue;
                }

                if (ParseRelayDisconnected(events, eventId))
                {
                    continue;
                }

                if (ParseConfiguratorAccessExpired(events, eventId))
                {
                    continue;
                }

                if (ParseFirmwareUpdated(events, eventId))
                {
                    continue;
                }
            }

            return events.ToArray();
        }

        /// <summary>
        /// Extends the plain mapping to 16 inputs using a second id range for inputs 9 to 16.
        /// </summary>
        private static bool ParseInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            return (ParseActiveInputsEx(events, eventId, packet, device) ||
                    ParsePassiveInputsEx(events, eventId, packet, device));
        }

        private static bool ParseActiveInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            int inputNumber;

            // Ids 0 to 7 give inputs 1 to 8 and ids 44 to 51 give inputs 9 to 16; id 46, for
            // example, gives 46 - 44 + 9 = 11.
            if (eventId >= 0 && eventId <= 7) inputNumber = eventId + 1;
            else if (eventId >= 44 && eventId <= 51) inputNumber = eventId - 44 + 9;
            else return false;

            return ParseInputsExCore(events, packet, device, inputNumber, true);
        }

        private static bool ParsePassiveInputsEx(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            int inputNumber;

            // Ids 8 to 15 give inputs 1 to 8 and ids 52 to 59 give inputs 9 to 16.
            if (eventId >= 8 && eventId <= 15) inputNumber = eventId - 8 + 1;
            else if (eventId >= 52 && eventId <= 59) inputNumber = eventId - 52 + 9;
            else return false;

            return ParseInputsExCore(events, packet, device, inputNumber, false);
        }

        /// <summary>
        /// Returns false, leaving the id unclaimed, when the device lacks the input; otherwise the
        /// event also gets the partitions that input belongs to.
        /// </summary>
        private static bool ParseInputsExCore(List<EventBase> events, byte[] packet, IDevice device, int number, bool active)
        {
            var input = device.GetInputByNumber(number);
            if (input == null) return false;

            var eventInstance = InputFrontEvent.CreateInstance(number, active);

            // find partition numbers
            AddInputToPartitionsLinks(eventInstance, packet, device);

            events.Add(eventInstance);
            return true;
        }

        /// <summary>
        /// Each byte from 0xB5 (181) holds two inputs: odd inputs use the low nibble and even
        /// inputs the high nibble. Input 1 uses byte 181 low nibble and input 16 uses byte 188 high
        /// nibble, just before the count at 189. Bit i of the nibble links partition i + 1, if the
        /// device has it.
        /// </summary>
        private static void AddInputToPartitionsLinks(InputFrontEvent inputEvent, byte[] packet, IDevice device)
        {
            var inputNumber = inputEvent.Number;
            var partitionsData = packet[0xB5 + ((inputNumber - 1) >> 1)];
            // Only the high nibble survives the shift; the four high bits left behind are zero, so
            // the mask below sees bits 0 to 3 only.
            if ((inputNumber % 2) == 0) partitionsData >>= 4;

            for (var i = 0; i < 4; i++)
            {
                var partition = device.GetPartitionByNumber(i + 1);
                if (partition == null) continue;
                if ((partitionsData & (1 << i)) != 0)
                    inputEvent.PartitionNumbers.Add(partition.Number);
            }
        }

        /// <summary>
        /// Ids 16/17 and 68 to 73 give arm and disarm for partitions 1 to 4. The 17-byte source
        /// records run from 45 to 180, two per partition, so they end right where the partition
        /// links at 181 begin.
        /// </summary>
        private static bool ParsePartitions(List<EventBase> events, byte eventId, byte[] packet, IDevice device)
        {
            ArmModeEvent eventInstance;
            int idIndex;

            switch (eventId)
            {
                case 16:
                    eventInstance = new ArmEvent {PartitionNumber = 1}; 
                    idIndex = 45;
                    break;
                case 17:
                    eventInstance = new DisarmEvent {PartitionNumber = 1};
                    idIndex = 62;
                    break;
                case 68:
                    eventInstance = new ArmEvent {PartitionNumber = 2};
                    idIndex = 79;
                    break;
                case 69:
                    eventInstance = new DisarmEvent {PartitionNumber = 2};
                    idIndex = 96;
                    break;
                case 70:
                    eventInstance = new ArmEvent {PartitionNumber = 3};
                    idIndex = 113;
                    break;
                case 71:
                    eventInstance = new DisarmEvent {PartitionNumber = 3};
                    idIndex = 130;
                    break;
                case 72:
                    eventInstance = new ArmEvent {PartitionNumber = 4};
                    idIndex = 147;
                    break;
                case 73:
                    eventInstance = new DisarmEvent {PartitionNumber = 4};
                    idIndex = 164;
                    break;
                default:
                    return false;
            }

            // An id for a partition the device lacks is still claimed, returning true, but no
            // event is added, so it reaches no other matcher.
            if (device.GetPartitionByNumber(eventInstance.PartitionNumber.Value) != null)
            {
                ParseSourceEx(eventInstance, packet, idIndex);
                events.Add(eventInstance);
            }

            return true;
        }

        /// <summary>
        /// Decodes the same 17-byte source record as ParseSource: a source id in the low four bits,
        /// then an 8-byte key code or a phone number of up to 16 characters. Source ids 8 to 15
        /// leave Source unset.
        /// </summary>
        private static void ParseSourceEx(ArmModeEvent evnt, byte[] packet, int idIndex)
        {
            var sourceId = (byte)(packet[idIndex] & 0x0f);
            var sourceDataIndex = idIndex + 1;

            switch (sourceId)
            {
                case 0:
                    evnt.Source = ArmDisarmSource.Logic;
                    break;
                case 1:
                    evnt.Source = ArmDisarmSource.USBStick;
                    evnt.TouchKeyCode = ParseTouchKeyCode(packet, sourceDataIndex);
                    break;
                case 2:
                    evnt.Source = ArmDisarmSource.SMSAlchemy;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 3:
                    evnt.Source = ArmDisarmSource.SMSGuardTracker;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 4:
                    evnt.Source = ArmDisarmSource.Keypad;
                    break;
                case 5:
                    evnt.Source = ArmDisarmSource.Voice;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 6:
                    evnt.Source = ArmDisarmSource.Phone;
                    evnt.Phone = ParsePhone(packet, sourceDataIndex);
                    break;
                case 7:
                    evnt.Source = ArmDisarmSource.Key;
                    break;
            }
        }

        /// <summary>
        /// Non-partition devices use the same ids as the plain layout, but the records sit 17 bytes
        /// later, at 45, 62 and 79, since the extended header is longer.
        /// </summary>
        private static bool ParseArmDisarmProtectEx(List<EventBase> events, byte eventId, byte[] packet)
        {
            switch (eventId)
            {
                case 16:
                    var armEvent = new ArmEvent();
                    ParseSource(armEvent, packet, 45);
                    events.Add(armEvent);
                    return true;

                case 17:
                    var disarmEvent = new DisarmEvent();
                    ParseSource(disarmEvent, packet, 62);
                    events.Add(disarmEvent);
                    return true;

                case 18:
                    var protectEvent = new ProtectEvent();
                    ParseSource(protectEvent, packet, 79);
                    events.Add(protectEvent);
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Ids 29 to 43 and 60 to 67 all collapse into at most one InfoMessageEvent per packet; the
        /// first range is checked by ParseInfo, so a message already added there stops a second one
        /// here.
        /// </summary>
        private static bool ParseInfoEx(List<EventBase> events, byte eventId)
        {
            if (ParseInfo(events, eventId)) return true;

            if (eventId >= 60 && eventId <= 67)
            {
                if (events.FirstOrDefault(evnt => evnt.EventType == EventType.InfoMessage) == null)
                    events.Add(new InfoMessageEvent());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Id 89 is relay connected.
        /// </summary>
        private static bool ParseRelayConnected(List<EventBase> events, byte eventId)
        {
            if (eventId == 89)
            {
                events.Add(new RelayConnectedEvent());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Id 90 is relay disconnected.
        /// </summary>
        private static bool ParseRelayDisconnected(List<EventBase> events, byte eventId)
        {
            if (eventId == 90)
            {
                events.Add(new RelayDisconnectedEvent());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Id 91 is configurator access expired.
        /// </summary>
        private static bool ParseConfiguratorAccessExpired(List<EventBase> events, byte eventId)
        {
            if (eventId == 91)
            {
                events.Add(new ConfiguratorAccessExpiredEvent());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Id 82 is firmware updated; this matcher runs last in the chain.
        /// </summary>
        private static bool ParseFirmwareUpdated(List<EventBase> events, byte eventId)
        {
            if (eventId == 82)
            {
                events.Add(new FirmwareUpdatedEvent());
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Values are the type codes carried in byte 0 of each packet; the extended system-info and
        /// event types use 0x0C and 0x0D, and codes not listed here are ignored by Parse.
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
        };
     }
}
