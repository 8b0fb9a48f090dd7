/*
 * Parses legacy packets with the "07" header into a CsdIncomingInfo. ParseInternal decodes the
 * data string into a byte array once and hands it to private helpers that each read fixed offsets:
 * bytes 0–1 for events, 2 for input levels, 3–10 for input values, 11 for outputs and arm state,
 * 12 for power, 13 for battery and 14 for the arm source. Events are decoded only for
 * unit-to-server traffic, while power, battery, inputs, outputs and arm state are filled for
 * either direction. Input and event decoding skips any input number the unit's device does not
 * define.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    #region внутренний класс CsdParserImpl07

    internal class CsdInfoParser_07 : CsdParserBase
    {
        #region конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public CsdInfoParser_07()
        {
        }
        #endregion

        #region переопределяемые свойства и методы
        /// <summary>
        /// Значение заголока, для которого используется данный парсер
        /// </summary>
        public override String Header
        {
            get { return "07"; }
        }
        #endregion

        #region абстрактные методы базового класса
        /// <summary>
        /// Singleline lets '.' match newlines, and the greedy '.+' runs to the last "END\r", so the
        /// captured packet is everything from "07" up to that marker.
        /// </summary>
        private static readonly Regex primaryRegex = new Regex(@"^(?<packet>07.+)END\r", RegexOptions.Singleline);
        protected override Regex PrimaryRegex
        {
            get { return CsdInfoParser_07.primaryRegex; }
        }
        #endregion

        #region виртуальные свойства и методы базового класса
        protected override int FooterLength
        {
            get { return 15; }
        }
        protected override Boolean IsEncrypted
        {
            get { return false; }
        }
        #endregion

        #region virtual properties

        /// <summary>
        /// Derived parsers can return false so that ParsePower reports power presence but a null
        /// voltage.
        /// </summary>
        protected virtual Boolean IsPowerVoltageSupported
        {
            get { return true; }
        }
        #endregion

        #region private static методы
        /// <summary>
        /// Разобрать значения входов.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private InputIncomingInfo[] ParseInputs(Byte[] bytes, IDevice device)
        {
            // извлекглаем Input-ы из данных
            var inpsInfo = new List<InputIncomingInfo>();
            // Bit i of byte 2 is the level of input i+1, and its analog value sits at byte i+3, so
            // inputs 1–8 use bytes 3–10.
            for (Int32 i = 0; i < 8; i++)
            {
                var curInput = device.GetInputByNumber(i + 1);
                if (curInput == null)
                    continue;

                var inputValue = ScaleInputValue(bytes[i + 3], curInput.Number);
            
                var isLevelActive = (bytes[2] & (0x01 << i)) != 0;
                inpsInfo.Add(new InputIncomingInfo(curInput.Number, isLevelActive, inputValue));
            }
            
            return inpsInfo.ToArray();
        }
        private Double ScaleInputValue(Byte value, Int32 number)
        {
            // Inputs 1 and 2 span 0–15, the rest 0–5: a raw 51 gives 51/255*15 = 3.0 on input 1
            // and 1.0 on input 3.
            var maxScale = number < 3 ? 15d : 5d;
            // The cast to Double comes before the division; without it 255 would divide as an
            // integer and give 0 for every raw value below 255.
            var newScale = (Double)value / 255 * maxScale;

            return newScale;
        }
        private OutputIncomingInfo[] ParseOutputs(Byte[] bytes, IDevice device)
        {
            // Byte 11 also drives ParseArm in ParseInternal, so outputs and arm state share one
            // byte.
            return ParseOutputs(bytes[11], device);
        }
        private PowerIncomingInfo ParsePower(Byte[] bytes)
        {
            var powerStatus = bytes[12];
            var isPowered = (powerStatus & 0x01) != 0;
            // Bit 0 flags external power and bits 1–7 hold a 0–127 voltage scaled to 0–15: 0xFF
            // gives 127/127*15 = 15.0, and 0x81 gives 64/127*15 ≈ 7.56.
            var voltage = !this.IsPowerVoltageSupported || isPowered == false ? (Double?)null : ((powerStatus >> 1) / 127d) * 15d;

            return new PowerIncomingInfo(isPowered, voltage);
        }
        private BatteryIncomingInfo ParseBattery(Byte[] bytes)
        {
            Int32 batteryStatus = bytes[13];

            // The raw byte 13 is passed on as the battery level, with the state fixed at Ok.
            return new BatteryIncomingInfo(BatteryState.Ok, batteryStatus);
        }
        private EventBase[] ParseEvents(String data, Byte[] bytes, IDevice device)
        {
            // извлекаем статусы из данных
            var events = new List<EventBase>();
            var eventsStatus = bytes[0];
            for (Int32 i = 0; i < 8; i++)
            {
                var input = device.GetInputByNumber(i + 1);
                if (input == null)
                    continue;

                // Bit i of byte 0 reports a front event on input i+1.
                if ((eventsStatus & (0x01 << i)) != 0)
                    events.Add(InputFrontEvent.CreateInstance(input.Number, active: true));
            }
            eventsStatus = bytes[1];
            if ((eventsStatus & 0x01) != 0)
                events.Add(new ExternalPowerOffEvent());
            if ((eventsStatus & 0x02) != 0)
                events.Add(new ExternalPowerOnEvent());
            if ((eventsStatus & 0x04) != 0)
                events.Add(new BatteryLowEvent());
            // The arm bit wins: the disarm bit is tested only when the arm bit is clear, so at
            // most one arm or disarm event is produced.
            if ((eventsStatus & 0x08) != 0)
                events.Add(new ArmEvent());
            else if ((eventsStatus & 0x10) != 0)
                events.Add(new DisarmEvent());
            if ((eventsStatus & 0x40) != 0)
                events.Add(new TestMessageEvent());

            // The lower two bits of byte 14 pick the arm/disarm source, applied only when the
            // found event is an ArmModeEvent.
            ArmModeEvent armModeEvent = events.FirstOrDefault(evnt => evnt.EventType == EventType.Arm || evnt.EventType == EventType.Disarm) as ArmModeEvent;
            if (armModeEvent != null)
            {
                switch (bytes[14] & 0x03)
                {
                    case 0:
                        armModeEvent.Source = ArmDisarmSource.InternalComputer;
                        // The key code is cut from the data text rather than the byte array; data
                        // shorter than 46 characters makes Substring throw.
                        armModeEvent.TouchKeyCode = data.Substring(30, 16);
                        break;
                    case 1:
                        armModeEvent.Source = ArmDisarmSource.IButton;
                        break;
                    case 2:
                        armModeEvent.Source = ArmDisarmSource.Rss;
                        break;
                    case 3:
                        armModeEvent.Source = ArmDisarmSource.RfSignal;
                        break;
                }
            }

            return events.ToArray();
        }
        #endregion

        #region переопределяемые виртуальные методы базового класса
        protected override CsdIncomingInfo ParseInternal(String header, String data, String footer, String rawData, IUnit unit, Direction connectionDirection)
        {
            // Helpers index up to byte 14, so the data must decode to at least 15 bytes.
            Byte[] bytes = data.StringToArray();
            CsdIncomingInfo csdInfo = new CsdIncomingInfo(rawData, IsEncrypted);
            // если направление передачи unit-server
            if (connectionDirection == Direction.UnitToServer)
            { 
                EventBase[] eventsInfo = ParseEvents(data, bytes, unit.Device);
                if (eventsInfo != null)
                    csdInfo.Events.AddRange(eventsInfo);
            }
            csdInfo.PowerInfo = ParsePower(bytes);
            csdInfo.BatteryInfo = ParseBattery(bytes);
            csdInfo.InputsInfo.AddRange(ParseInputs(bytes, unit.Device));
            csdInfo.OutputsInfo.AddRange(ParseOutputs(bytes, unit.Device));
            // Reads the same byte 11 that ParseOutputs uses.
            csdInfo.ArmInfo = ParseArm(bytes[11]);
            return csdInfo;
        }
        #endregion
    }
    #endregion
}
