/*
 * Turns a plain-text, unencrypted SMS packet into an SmsIncomingInfo. Split breaks the text into
 * non-empty lines, and ParseInternal then matches each line against a set of single-line regular
 * expressions. Arm and disarm lines, for the whole device or per perimeter, become events, as do
 * alarm-triggered input states. Power and battery lines also become events unless the packet
 * carries a TEST line, in which case they stay as state info. Identifiers in the text are mapped
 * to device numbers through the IDevice lookups for inputs, outputs and partitions, and a line
 * whose identifier the device does not know yields nothing. Output states, input states and the
 * balance are gathered as state info alongside the events.
 */
namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    using RalleLor.GuardTracker.Common;
    using RalleLor.GuardTracker.Common.Extensions;
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
    using RalleLor.GuardTracker.Common.Parsing;
    using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
    using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
    using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    ///     Парсер информации sms-пакетов.
    /// </summary>
    internal class SmsInfoParser : SmsParserBase
    {
        #region Constants and Fields

        /// <summary>
        ///     Регулярное выражение для разбора тревожного извещения.
        /// </summary>
        private static Regex ALARM = new Regex("^ALARM$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора тестового сообщения.
        /// </summary>
        private static Regex TEST = new Regex("^TEST", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM = new Regex("^ARM$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM_B = new Regex("^ARM B$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM_T = new Regex("^ARM T:(?<key>([0-9a-fA-F]){16})$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM_U = new Regex("^ARM T:(?<user>\\w{1,8})$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM_DTMF = new Regex("^ARM DTMF:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static Regex ARM_SMS = new Regex("^ARM SMS:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки периметра под охрану.
        /// </summary>
        private static readonly Regex PERIM_ARM = new Regex("^(?<perimeter>\\w{1,8}) ARMED$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки периметра под охрану.
        /// </summary>
        private static readonly Regex PERIM_ARM_T = new Regex("^(?<perimeter>\\w{1,8}) ARMED T:(?<key>([0-9a-fA-F]){16})$",
            RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора постановки периметра под охрану.
        /// </summary>
        private static readonly Regex PERIM_ARM_U = new Regex("^(?<perimeter>\\w{1,8}) ARMED T:(?<user>\\w{1,8})$",
            RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static readonly Regex PERIM_ARM_DTMF = new Regex("^(?<perimeter>\\w{1,8}) ARMED DTMF:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора постановки под охрану.
        /// </summary>
        private static readonly Regex PERIM_ARM_SMS = new Regex("^(?<perimeter>\\w{1,8}) ARMED SMS:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM = new Regex("^DISARM$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM_B = new Regex("^DISARM B$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM_T = new Regex("^DISARM T:(?<key>([0-9a-fA-F]){16})$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM_U = new Regex("^DISARM T:(?<user>\\w{1,8})$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM_DTMF = new Regex("^DISARM DTMF:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static Regex DISARM_SMS = new Regex("^DISARM SMS:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора снятия периметра с охраны.
        /// </summary>
        private static readonly Regex PERIM_DISARM = new Regex("^(?<perimeter>\\w{1,8}) DISARMED$", RegexOptions.Multiline);

        /// <summary>
        ///     Регулярное выражение для разбора снятия периметра с охраны.
        /// </summary>
        private static readonly Regex PERIM_DISARM_T = new Regex("^(?<perimeter>\\w{1,8}) DISARMED T:(?<key>([0-9a-fA-F]){16})$",
            RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия периметра с охраны.
        /// </summary>
        private static readonly Regex PERIM_DISARM_U = new Regex("^(?<perimeter>\\w{1,8}) DISARMED T:(?<user>\\w{1,8})$",
            RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static readonly Regex PERIM_DISARM_DTMF = new Regex("^(?<perimeter>\\w{1,8}) DISARMED DTMF:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        ///     Регулярное выражение для разбора снятия с охраны.
        /// </summary>
        private static readonly Regex PERIM_DISARM_SMS = new Regex("^(?<perimeter>\\w{1,8}) DISARMED SMS:(?<mobile>(([+0-9]){11,13}|NA))$", RegexOptions.Multiline);
        /// <summary>
        /// Mains state lines. ParsePower scans every line and keeps the state of the last one it
        /// finds, so 'POWER FAULT' after 'POWER OK' yields a fault.
        /// </summary>
        private static Regex POWER_OK = new Regex("^POWER OK$", RegexOptions.Multiline);
        private static Regex POWER_FAULT = new Regex("^POWER FAULT$", RegexOptions.Multiline);
        /// <summary>
        /// Battery charge line with a one- to three-digit percentage, e.g. 'BATTERY 45%' gives
        /// charge 45; the pattern sets no upper bound, so 'BATTERY 999%' also matches.
        /// </summary>
        private static Regex BATTERY = new Regex("^BATTERY (?<charge>\\d{1,3})%$", RegexOptions.Multiline);
        
        /// <summary>
        /// Account balance line: an integer, a decimal using either '.' or ',' as separator, or the
        /// literal NA for an unknown balance.
        /// </summary>
        private static Regex BALANS = new Regex("^BALANS (?<balans>(\\d+|\\d+(\\.|,)\\d+|NA))$", RegexOptions.Multiline);
        /// <summary>
        /// Two-token 'identifier state' line read by ParseOutput; any line of two word tokens
        /// matches, 'POWER OK' included, so only the device lookup of the identifier decides which
        /// lines are real outputs.
        /// </summary>
        private static Regex SENSOR_DIGITAL = new Regex("^(?<identifier>\\w{1,8}) (?<state>\\w+)$", RegexOptions.Multiline);

        private static Regex SENSOR_ANALOG = new Regex(
            "^(?<identifier>\\w{1,8}) (?<value>[+-]?(\\d+|\\d+(\\.|,)\\d+)) (?<state>\\w+)$",
            RegexOptions.Multiline);
        
        /// <summary>
        /// Digital input line with an optional trailing lock flag: 'D1 OPEN -' gives identifier D1,
        /// state OPEN and flag '-'. A three-token line whose third token is not + or - fails here
        /// and is left to INPUT_ANALOG.
        /// </summary>
        private static Regex INPUT_DIGITAL = new Regex("^(?<identifier>\\w{1,8}) (?<state>\\w+)(\\s(?<locked>[+-]))?$",
            RegexOptions.Multiline);
        
        /// <summary>
        /// Analog input line 'identifier value state' with an optional lock flag; the value may be
        /// signed and may use '.' or ',' as decimal separator, e.g. 'A3 -12,5 LOW'.
        /// </summary>
        private static Regex INPUT_ANALOG = new Regex(
            "^(?<identifier>\\w{1,8}) (?<value>[+-]?(\\d+|\\d+(\\.|,)\\d+)) (?<state>\\w+)(\\s(?<locked>[+-]))?$",
            RegexOptions.Multiline);

        /// <summary>
        /// Input line ending in a parenthesised list of partition numbers 1 to 4, e.g. 'D2 OPEN
        /// (1,3)'. The list may also be empty or hold doubled commas, for which GetPartitionNumbers
        /// returns null and no partitions are attached.
        /// </summary>
        private static Regex PERIM_SENSOR_DIGITAL = new Regex("^(?<identifier>\\w{1,8}) (?<state>\\w+) \\((?<perimeters>[1-4,]*)\\)$", RegexOptions.Multiline);
        /// <summary>
        /// Same as the partitioned digital line, with an analog value before the state, e.g. 'A1 40
        /// HIGH (2)'.
        /// </summary>
        private static Regex PERIM_SENSOR_ANALOG = new Regex(
            "^(?<identifier>\\w{1,8}) (?<value>[+-]?(\\d+|\\d+(\\.|,)\\d+)) (?<state>\\w+) \\((?<perimeters>[1-4,]*)\\)$",
            RegexOptions.Multiline);
        /// <summary>
        /// Конструктор.
        /// </summary>
        public SmsInfoParser()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Заголовок sms-пакета.
        /// </summary>
        public override string Header => null;

        /// <summary>
        ///     Признак, что парсер работает с зашифрованными sms-пакетами.
        /// </summary>
        protected override bool IsEncrypted => false;

        #endregion

        #region Methods

        /// <summary>
        /// Builds the events in a fixed order. Line-by-line alarm, test and whole-device arm and
        /// disarm events come first, then per-perimeter arm and disarm events, then power and
        /// battery events. parsedPower and parsedBattery come from ParsePower and ParseBattery and
        /// become events only when no TestMessage event was produced.
        /// </summary>
        private EventBase[] ParseEvents(string[] lines, IDevice device, PowerIncomingInfo parsedPower, BatteryIncomingInfo parsedBattery)
        {
            var events = new List<EventBase>();
            Match match;

            // Each line yields at most one event from this chain, because the first matching
            // branch wins. The patterns are anchored to the whole line, so 'ARM' and 'ARM B'
            // cannot both match one line.
            for (var x = 0; x < lines.Length; x++)
            {
                // An ALARM line does not name the input itself. It starts a ParseInputs pass over
                // every line of the packet, and each recognised input line becomes an
                // InputFrontEvent with its partition numbers copied over. Every ALARM line in the
                // packet repeats that pass.
                if (ALARM.IsMatch(lines[x]))
                {
                    var inputs = this.ParseInputs(lines, device);
                    if (inputs != null)
                    {
                        foreach (var inputInfo in inputs)
                        {
                            var input = InputFrontEvent.CreateInstance(inputInfo.Number, inputInfo.Active);
                            input.PartitionNumbers.AddRange(inputInfo.PartitionNumbers);
                            events.Add(input);
                        }
                    }
                }
                else if (TEST.IsMatch(lines[x]))
                {
                    // TEST has no end anchor, so any line starting with TEST, such as 'TEST 2',
                    // counts as a test message; its presence later decides whether power and
                    // battery are reported as events or as state.
                    events.Add(new TestMessageEvent());
                }
                else if ((match = ARM.Match(lines[x])).Success)
                {
                    // Plain ARM names no source, so Source keeps whatever default ArmEvent has.
                    events.Add(new ArmEvent());
                }
                else if (ARM_B.IsMatch(lines[x]))
                {
                    // 'ARM B' is attributed to the Sms source and carries no phone number.
                    var armEvent = new ArmEvent
                    {
                        Source = ArmDisarmSource.Sms
                    };
                    events.Add(armEvent);
                }
                else if ((match = ARM_DTMF.Match(lines[x])).Success)
                {
                    // The mobile group holds 11 to 13 digits or '+' signs, or the literal NA, and
                    // is stored as the phone exactly as written.
                    var armEvent = new ArmEvent()
                    {
                        Source = ArmDisarmSource.Dtmf,
                        Phone = match.Result("${mobile}")
                    };
                    events.Add(armEvent);
                }
                else if ((match = ARM_SMS.Match(lines[x])).Success)
                {
                    // 'ARM SMS:' maps to MobilePhone together with the sending number, while the
                    // Sms source is used only for 'ARM B'.
                    var armEvent = new ArmEvent()
                    {
                        Source = ArmDisarmSource.MobilePhone,
                        Phone = match.Result("${mobile}")
                    };
                    events.Add(armEvent);
                }
                else if ((match = ARM_T.Match(lines[x])).Success)
                {
                    // The key code is kept as the 16 hex digits as written, with their case
                    // unchanged.
                    var armEvent = new ArmEvent()
                    {
                        Source = ArmDisarmSource.TouchMemory,
                        TouchKeyCode = match.Result("${key}")
                    };
                    events.Add(armEvent);
                }
                else if ((match = ARM_U.Match(lines[x])).Success)
                {
                    // 'ARM T:' values of 1 to 8 word characters are too short to match the
                    // 16-digit ARM_T key, so they arrive here as a token name, e.g. 'ARM T:op1'
                    // gives TouchKeyName op1.
                    var armEvent = new ArmEvent()
                    {
                        Source = ArmDisarmSource.Token,
                        TouchKeyName = match.Result("${user}")
                    };
                    events.Add(armEvent);
                }
                else if ((match = DISARM.Match(lines[x])).Success)
                {
                    // The disarm branches mirror the arm branches one for one, with the same
                    // sources and captured fields.
                    events.Add(new DisarmEvent());
                }
                else if (DISARM_B.IsMatch(lines[x]))
                {
                    var disarmEvent = new DisarmEvent
                    {
                        Source = ArmDisarmSource.Sms
                    };
                    events.Add(disarmEvent);
                }
                else if ((match = DISARM_DTMF.Match(lines[x])).Success)
                {
                    var disarmEvent = new DisarmEvent()
                    {
                        Source = ArmDisarmSource.Dtmf,
                        Phone = match.Result("${mobile}")
                    };
                    events.Add(disarmEvent);
                }
                else if ((match = DISARM_SMS.Match(lines[x])).Success)
                {
                    var disarmEvent = new DisarmEvent()
                    {
                        Source = ArmDisarmSource.MobilePhone,
                        Phone = match.Result("${mobile}")
                    };
                    events.Add(disarmEvent);
                }
                else if ((match = DISARM_T.Match(lines[x])).Success)
                {
                    var disarmEvent = new DisarmEvent()
                    {
                        Source = ArmDisarmSource.TouchMemory,
                        TouchKeyCode = match.Result("${key}")
                    };
                    events.Add(disarmEvent);
                }
                else if ((match = DISARM_U.Match(lines[x])).Success)
                {
                    var disarmEvent = new DisarmEvent()
                    {
                        Source = ArmDisarmSource.Token,
                        TouchKeyName = match.Result("${user}")
                    };
                    events.Add(disarmEvent);
                }
            }

            // Perimeter lines such as 'P1 ARMED' need a word before ARMED or DISARMED, so they
            // never match the whole-device patterns above and one line cannot produce both kinds
            // of event.
            var partitions = this.ParsePartitions(lines, device);
            if (partitions != null)
            {
                events.AddRange(partitions);
            }

            // Power and battery lines become events only in a non-test packet. With a TEST line
            // present they stay in PowerInfo and BatteryInfo, which ParseInternal then keeps.
            if (events.FirstOrDefault(evnt => evnt.EventType == EventType.TestMessage) == null)
            {
                if (parsedPower != null)
                {
                    // True comes from a 'POWER OK' line and false from 'POWER FAULT'.
                    if (parsedPower.State)
                        events.Add(new ExternalPowerOnEvent());
                    else
                        events.Add(new ExternalPowerOffEvent());
                }

                // Any parsed BATTERY line adds a BatteryLowEvent. ParseBattery returns an instance
                // only together with a charge, and the charge is not compared here, so 'BATTERY
                // 90%' produces the event as well.
                if (parsedBattery != null && parsedBattery.Charge.HasValue)
                {
                    events.Add(new BatteryLowEvent());
                }
            }

            return events.ToArray();
        }

        /// <summary>
        /// Turns a comma-separated list into the numbers of partitions the device knows. Any token
        /// that is not an integer makes the whole result null, and that includes the empty string
        /// passed for lines without a list, since Split then yields one empty token. Numbers the
        /// device does not resolve are skipped: '1,3' with only partition 1 configured gives [1].
        /// </summary>
        private List<int> GetPartitionNumbers(string partitionsIdentifiers, IDevice device)
        {
            var identifiers = partitionsIdentifiers.Split(',');
            var partitionNumbers = new List<int>();

            foreach (var identify in identifiers)
            {
                int n;
                if (!Int32.TryParse(identify, out n))
                    return null;

                // The number added is the one on the partition the device returns, not the parsed
                // token.
                var partitionInfo = device.GetPartitionByNumber(n);
                if (partitionInfo != null)
                    partitionNumbers.Add(partitionInfo.Number);
            }
            return partitionNumbers;
        }

        /// <summary>
        /// Tries each perimeter arm and disarm pattern in turn and builds the matching event for
        /// the partition named by the line's perimeter identifier. It returns null when no pattern
        /// matches. CreatePartitionInfo also fails when the identifier is unknown, so such a line
        /// falls through every remaining pattern and yields nothing.
        /// </summary>
        private ArmModeEvent ParsePartition(string line, IDevice device)
        {
            ArmModeEvent armEvent = null;
            int? partitionNumber = null;
            Match match;

            // 'P1 ARMED' names no source, the same as the whole-device ARM line.
            if (this.CreatePartitionInfo(PERIM_ARM, line, device, out partitionNumber, out match))
            {
                armEvent = new ArmEvent();
            }
            else if (this.CreatePartitionInfo(PERIM_ARM_DTMF, line, device, out partitionNumber, out match))
            {
                armEvent = new ArmEvent
                {
                    Source = ArmDisarmSource.Dtmf,
                    Phone = match.Result("${mobile}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_ARM_SMS, line, device, out partitionNumber, out match))
            {
                armEvent = new ArmEvent
                {
                    Source = ArmDisarmSource.MobilePhone,
                    Phone = match.Result("${mobile}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_ARM_T, line, device, out partitionNumber, out match))
            {
                armEvent = new ArmEvent
                {
                    Source = ArmDisarmSource.TouchMemory,
                    TouchKeyCode = match.Result("${key}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_ARM_U, line, device, out partitionNumber, out match))
            {
                armEvent = new ArmEvent
                {
                    Source = ArmDisarmSource.Token,
                    TouchKeyName = match.Result("${user}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_DISARM, line, device, out partitionNumber, out match))
            {
                armEvent = new DisarmEvent();
            }
            else if (this.CreatePartitionInfo(PERIM_DISARM_DTMF, line, device, out partitionNumber, out match))
            {
                armEvent = new DisarmEvent
                {
                    Source = ArmDisarmSource.Dtmf,
                    Phone = match.Result("${mobile}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_DISARM_SMS, line, device, out partitionNumber, out match))
            {
                armEvent = new DisarmEvent
                {
                    Source = ArmDisarmSource.MobilePhone,
                    Phone = match.Result("${mobile}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_DISARM_T, line, device, out partitionNumber, out match))
            {
                armEvent = new DisarmEvent
                {
                    Source = ArmDisarmSource.TouchMemory,
                    TouchKeyCode = match.Result("${key}")
                };
            }
            else if (this.CreatePartitionInfo(PERIM_DISARM_U, line, device, out partitionNumber, out match))
            {
                armEvent = new DisarmEvent
                {
                    Source = ArmDisarmSource.Token,
                    TouchKeyName = match.Result("${user}")
                };
            }

            if (armEvent != null)
            {
                // partitionNumber was set by the CreatePartitionInfo call that succeeded, so every
                // returned event is tied to a partition the device knows.
                armEvent.PartitionNumber = partitionNumber;
            }

            return armEvent;
        }

        /// <summary>
        /// Succeeds only when the regex matches the line and the device resolves the captured
        /// perimeter identifier to a partition. It then returns that partition's number and the
        /// match, so the caller can read the other groups. On failure both outputs are null, so
        /// callers may read match only after a true result.
        /// </summary>
        private bool CreatePartitionInfo(Regex regex, string line, IDevice device, out int? partitionNumber,
                                         out Match match)
        {
            // Out parameters must be assigned on every path, including the early returns below.
            partitionNumber = null;
            match = null;

            var tempMatch = regex.Match(line);
            if (!tempMatch.Success)
                return false;

            var partitionInfo = device.GetPartitionBySmsIdentifier(tempMatch.Result("${perimeter}"));
            if (partitionInfo == null)
                return false;

            partitionNumber = partitionInfo.Number;
            match = tempMatch;
            return true;
        }

        /// <summary>
        /// Collects one event for each line that ParsePartition recognises, in line order; the
        /// result is an empty array rather than null when no line matches.
        /// </summary>
        private ArmModeEvent[] ParsePartitions(string[] lines, IDevice device)
        {
            var list = new List<ArmModeEvent>();
            for (var x = 0; x < lines.Length; x++)
            {
                var data = ParsePartition(lines[x], device);
                if (data != null)
                    list.Add(data);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Scales a percentage reading to a full-scale value chosen by input number: inputs
        /// numbered below 3 use 15.0 and the others 5.0. For example, 40 on input 1 gives 40 / 100
        /// * 15 = 6.0, and 40 on input 3 gives 2.0.
        /// </summary>
        private double ConvertValueToVoltage(double value, int number)
        {
            var scale = number < 3 ? 15.0 : 5.0;
            return value / 100.0 * scale;
        }

        /// <summary>
        /// Parses one line as an input report by trying the plain digital, plain analog,
        /// partitioned digital and partitioned analog patterns in that order. It returns null
        /// unless the line matches, the identifier names a device input and the state text equals
        /// that input's active or passive SMS identifier. The analog value, lock flag and partition
        /// list are filled in only when the matching pattern carries them.
        /// </summary>
        private InputIncomingInfo ParseInput(string data, IDevice device)
        {
            Match identMatch = null, analogMatch = null;
            var id = String.Empty;
            var smsState = String.Empty;
            var analogValue = String.Empty;
            var lockedIdent = String.Empty;
            var partitionsIdentifiers = String.Empty;
            // Result on a group that took no part in the match gives an empty string, so a line
            // without a lock flag leaves lockedIdent empty.
            if ((identMatch = INPUT_DIGITAL.Match(data)).Success)
            {
                id = identMatch.Result("${identifier}");
                smsState = identMatch.Result("${state}");
                lockedIdent = identMatch.Result("${locked}");
            }
            else if ((analogMatch = INPUT_ANALOG.Match(data)).Success)
            {
                id = analogMatch.Result("${identifier}");
                smsState = analogMatch.Result("${state}");
                analogValue = analogMatch.Result("${value}");
                lockedIdent = analogMatch.Result("${locked}");
            }
            else if ((identMatch = PERIM_SENSOR_DIGITAL.Match(data)).Success)
            {
                // Partitioned lines have no lock flag, so lockedIdent stays empty and locked ends
                // up null.
                id = identMatch.Result("${identifier}");
                smsState = identMatch.Result("${state}");
                partitionsIdentifiers = identMatch.Result("${perimeters}");
            }
            else if ((analogMatch = PERIM_SENSOR_ANALOG.Match(data)).Success)
            {
                id = analogMatch.Result("${identifier}");
                smsState = analogMatch.Result("${state}");
                analogValue = analogMatch.Result("${value}");
                partitionsIdentifiers = analogMatch.Result("${perimeters}");
            }
            else
                return null;

            // Inputs are looked up by the identifier text used in SMS, not by number.
            var inputInfo = device.GetInputBySmsIdentifier(id);
            if (inputInfo == null)
                return null;

            bool state;
            // The state text must equal one of the input's own identifiers exactly, since == on
            // strings is an ordinal, case-sensitive comparison; any other text drops the line.
            if (smsState == inputInfo.ActiveStateSmsIdentifier)
                state = true;
            else if (smsState == inputInfo.PassiveStateSmsIdentifier)
                state = false;
            else
                return null;

            // NaN stands for 'no analog value' until the result is built, where it becomes null.
            var analogDouble = Double.NaN;
            // analogMatch may hold a failed match rather than null. When PERIM_SENSOR_DIGITAL
            // wins, the failed INPUT_ANALOG attempt is already stored in it, so Success must be
            // checked as well.
            if (analogMatch != null && analogMatch.Success)
            {
                var v = analogMatch.Result("${value}");
                // Commas become dots so that '12,5' parses as 12.5 under the invariant culture;
                // the regex already limits the text to a signed integer or a decimal with one
                // separator.
                v = v.Replace(',', '.');
                if (Double.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out analogDouble))
                {
                    // The conversion applies only to devices whose features mark legacy SMS input
                    // values as percentages.
                    if (device.GetFeatures().SmsLegacyInputValueInPercent.Value)
                        analogDouble = ConvertValueToVoltage(analogDouble, inputInfo.Number);
                }
            }

            // '-' means locked and '+' means not locked; with no flag the lock state stays
            // unknown.
            bool? locked = null;
            if (!string.IsNullOrEmpty(lockedIdent))
                locked = (lockedIdent == "-");

            var result = new InputIncomingInfo(inputInfo.Number, state, (Double.IsNaN(analogDouble) ? (double?)null : analogDouble), locked);
            // For lines without a partition list this returns null and no partition numbers are
            // added.
            var partitionNumbers = this.GetPartitionNumbers(partitionsIdentifiers, device);
            if (partitionNumbers != null)
                result.PartitionNumbers.AddRange(partitionNumbers);

            return result;
        }

        /// <summary>
        /// Returns every recognised input line of the packet in line order, never null. ParseEvents
        /// uses it for ALARM events and ParseInternal uses it for plain input state.
        /// </summary>
        private List<InputIncomingInfo> ParseInputs(string[] lines, IDevice device)
        {
            var list = new List<InputIncomingInfo>();
            for (var x = 0; x < lines.Length; x++)
            {
                var data = ParseInput(lines[x], device);
                if (data != null)
                    list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Reads an 'identifier ON|OFF' line as the state of a device output found by its SMS
        /// identifier. It returns null for unknown identifiers and for any state text other than
        /// exactly uppercase ON or OFF.
        /// </summary>
        private OutputIncomingInfo ParseOutput(string data, IDevice device)
        {
            var match = SENSOR_DIGITAL.Match(data);
            if (match.Success)
            {
                var id = match.Result("${identifier}");
                var smsState = match.Result("${state}");

                var outputInfo = device.GetOutputBySmsIdentifier(id);
                if (outputInfo != null)
                {
                    bool state;
                    if (smsState == "ON")
                        state = true;
                    else if (smsState == "OFF")
                        state = false;
                    else
                        return null;

                    return new OutputIncomingInfo(outputInfo.Number, state);
                }
            }

            return null;
        }

        /// <summary>
        /// Never null; the list is empty when no line names a known output.
        /// </summary>
        private List<OutputIncomingInfo> ParseOutputs(string[] lines, IDevice device)
        {
            var list = new List<OutputIncomingInfo>();
            for (var x = 0; x < lines.Length; x++)
            {
                var data = ParseOutput(lines[x], device);
                if (data != null)
                    list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Returns null when the packet has no POWER line. Otherwise it returns the state of the
        /// last POWER OK or POWER FAULT line, because the loop does not stop at the first match.
        /// </summary>
        private PowerIncomingInfo ParsePower(string[] lines)
        {
            bool? state = null;
            for (var x = 0; x < lines.Length; x++)
            {
                if (POWER_OK.IsMatch(lines[x]))
                {
                    state = true;
                }
                else if (POWER_FAULT.IsMatch(lines[x]))
                {
                    state = false;
                }
            }

            return state.HasValue ? new PowerIncomingInfo(state.Value, null) : null;
        }

        /// <summary>
        /// Unlike ParsePower, this stops at the first BATTERY line, so 'BATTERY 80%' followed by
        /// 'BATTERY 20%' gives 80. A found line always produces the Valid state.
        /// </summary>
        private BatteryIncomingInfo ParseBattery(string[] lines)
        {
            int? charge = null;
            for (var x = 0; x < lines.Length; x++)
            {
                Match match;
                if ((match = BATTERY.Match(lines[x])).Success)
                {
                    // Parse cannot fail here, because the group holds one to three digits.
                    charge = Int32.Parse(match.Result("${charge}"));
                    break;
                }
            }

            return charge.HasValue ? new BatteryIncomingInfo(BatteryState.Valid, charge) : null;
        }

        /// <summary>
        /// Takes the first BALANS line that gives either a number, reported as valid with that
        /// value, or NA, reported as invalid with no value. It returns null when no such line
        /// exists, e.g. 'BALANS 12,50' yields valid true and 12.5.
        /// </summary>
        private BalanceIncomingInfo ParseBalance(string[] lines)
        {
            bool? valid = null;
            double? value = null;

            foreach (var line in lines)
            {
                var match = BALANS.Match(line);
                if (!match.Success)
                {
                    continue;
                }

                var str = match.Result("${balans}").Replace(',', '.');
                double res;
                if (Double.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out res))
                {
                    valid = true;
                    value = res;
                    break;
                }

                // NA fails TryParse above and so is checked only afterwards; with the regex
                // allowing just numbers or NA, every matching line ends the loop.
                if (str == "NA")
                {
                    valid = false;
                    value = null;
                    break;
                }
            }

            return valid.HasValue ? new BalanceIncomingInfo(valid.Value, value) : null;
        }

        /// <summary>
        /// Both kinds of line break split the packet and empty pieces are dropped, so CRLF endings
        /// leave no blank lines. These packets carry no IMEI, so it is left empty.
        /// </summary>
        protected override void Split(string packet, out string[] lines, out string imei)
        {
            lines = packet.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            imei = String.Empty;
        }

        /// <summary>
        /// Power and battery are parsed first because ParseEvents needs them to decide on power and
        /// battery events. The steps that follow then decide whether they also remain as state
        /// info.
        /// </summary>
        protected override SmsIncomingInfo ParseInternal(string packet, string[] lines, IUnit unit)
        {
            var result = new SmsIncomingInfo(packet, this.IsEncrypted);

            result.PowerInfo = this.ParsePower(lines);
            result.BatteryInfo = this.ParseBattery(lines);

            var events = this.ParseEvents(lines, unit.Device, result.PowerInfo, result.BatteryInfo);
            if (events != null)
                result.Events.AddRange(events);

            // Events without a test message mean power and battery were already turned into
            // events, so they are cleared here. With a TEST line they stay as state, and a packet
            // with no events has nothing to clear.
            if (result.Events.Count > 0)
            {
                if (result.Events.FirstOrDefault(evnt => evnt.EventType == EventType.TestMessage) == null)
                {
                    result.PowerInfo = null;
                    result.BatteryInfo = null;
                }
            }

            // Output states are reported whatever events were found.
            result.OutputsInfo.AddRange(this.ParseOutputs(lines, unit.Device));

            // Input states are added as state info only when no event has type InputActive.
            if (result.Events.Count == 0 || result.Events.FirstOrDefault(unitEvent => unitEvent.EventType == EventType.InputActive) == null)
                result.InputsInfo.AddRange(this.ParseInputs(lines, unit.Device));

            // The balance is reported independently of events.
            result.BalanceInfo = this.ParseBalance(lines);

            return result;
        }

        #endregion
    }
}
