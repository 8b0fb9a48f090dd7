using System;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    /// <summary>
    /// Валидация состояния входящей информации
    /// </summary>
    internal static class ParseDataValidator
    {
        /// <summary>
        /// Проверяет соответствие состояния и заряда аккумулятора
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="charge">Заряд</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Состояние и заряд не соответствуют</exception>
        public static void ValidateBatteryState(BatteryState state, Int32? charge)
        {
            // A charge must lie between 0 and 100 inclusive.
            if (charge != null && (charge < 0 || charge > 100))
            {
                throw new ArgumentOutOfRangeException();
            }

            // A Corrupted or NotInstalled battery must have no charge. Any other state may leave it
            // out (the relay protocol sends none for Norm and LowLevel1).
            if ((state == BatteryState.Corrupted
                || state == BatteryState.NotInstalled) && charge != null)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Проверяет соответствие состояния и напряжения основного питания
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="voltage">Напряжение</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Состояние и напряжение не соответствуют</exception>
        public static void ValidatePowerState(Boolean state, double? voltage)
        {
            // With power off, no voltage may be given. With power on, the voltage may still be
            // null.
            if (state == false && voltage != null)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Проверяет соответствие состояния и температуры
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="temperature">Температура</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Состояние и температура не соответствуют</exception>
        public static void ValidateTemperatureState(Boolean state, Int32? temperature)
        {
            // Temperature must be present exactly when the state is true.
            if (state == true && temperature == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (state == false && temperature != null)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Проверяет соответствие состояния и баланса
        /// </summary>
        /// <param name="state">Состояние</param>
        /// <param name="value">Баланс</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Состояние и баланс не соответствуют</exception>
        public static void ValidateBalanceState(Boolean state, double? value)
        {
            // Balance must be present exactly when the state is true.
            if (state == true && value == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (state == false && value != null)
            {
                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
