/*
 * Encodes a registrator-period command only in the legacy formats. CSD text is "GPSREG=" followed
 * by one byte built from a units flag and the period. SMS text is "REG ", then the period padded
 * to two digits, then S or M. Both binary forms throw InternalException, and units other than
 * seconds or minutes throw as well.
 */
using System;
using RalleLor.GuardTracker.Common.Commands.Remote.Builders.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    /// <summary>
    /// Задача установки периода регистратора для GPS-монитора.
    /// </summary>
    internal class SetRegistratorPeriodTask : ExternalTask<SetRegistratorPeriodCommand>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="commandData">Команда.</param>
        /// <param name="modem">Модем.</param>
        public SetRegistratorPeriodTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        /// <summary>
        /// Возвращает данные для CSD.
        /// </summary>
        /// <param name="checksum">Необходимо ли использовать контрольную сумму в ответе.</param>
        /// <returns>Данные.</returns>
        protected override string GetCsdDataLegacy(out bool checksum)
        {
            // Tells the CSD wrapper that the reply is expected to carry a checksum.
            checksum = true;

            // BitArray.CopyTo packs index i into bit i of the byte, lowest first, so index 6 is
            // 0x40 and index 7 is 0x80. Bit 7 stays clear; bit 6 is set for minutes.
            var bitArray = new System.Collections.BitArray(8);
            bitArray[7] = false;
            bitArray[6] = GetCsdTimeUnitsLegacy();
            byte[] valueByte = new byte[1];
            bitArray.CopyTo(valueByte, 0);

            // The period is ORed into the low bits. For example, minutes with period 10 gives 0x40
            // | 0x0A = 0x4A, while seconds with period 10 gives 0x0A.
            var value = (byte)(valueByte[0] | (byte)Command.Period);

            return "GPSREG=" + MiscUtils.ArrayToString(new byte[] { value });
        }

        private bool GetCsdTimeUnitsLegacy()
        {
            switch (Command.TimeUnits)
            {
                case RegistratorTimeUnits.Seconds:
                    return false;

                case RegistratorTimeUnits.Minutes:
                    return true;

                default:
                    throw new GuardTracker.Common.Utils.InternalException();
            }
        }

        protected override byte[] GetCsdDataBinary()
        {
            throw new InternalException();
        }

        /// <summary>
        /// Возвращает данные для SMS.
        /// </summary>
        /// <returns>Данные.</returns>
        protected override string GetSmsDataLegacy()
        {
            string period = Command.Period.ToString("d2");
            string timeUnits = GetSmsTimeUnitsLegacy();
            // For example, period 5 in minutes gives "REG 05M", and period 30 in seconds gives
            // "REG 30S".
            return string.Format("REG {0}{1}", period, timeUnits);
        }

        private string GetSmsTimeUnitsLegacy()
        {
            switch (Command.TimeUnits)
            {
                case RegistratorTimeUnits.Seconds:
                    return "S";
                case RegistratorTimeUnits.Minutes:
                    return "M";
                default:
                    throw new InternalException();
            }
        }

        protected override byte[] GetSmsDataBinary()
        {
            throw new InternalException();
        }
    }
}
