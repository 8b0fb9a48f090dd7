using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
    // Интерфейс управления "очередью" тревожных сообщений объекта.
    internal interface IUnitAlarmManager
    {
        // Добавить тревогу.
        void AddAlarm(ObjectId unitId, string message, AlarmType alarmType);
        /// <summary>
        /// The overload that adds an input number and the partitions, with the input number allowed
        /// to be null.
        /// </summary>
        void AddAlarm(ObjectId unitId, string message, AlarmType alarmType, Int32? inputNumber, Int32[] partitionNumbers);

        // Сбросить тревогу(и) определенного типа.
        void ResetAlarms(ObjectId unitId, AlarmType alarmType);

        // Сбросить тревогу(и) определенного типа оператором.
        void ResetAlarmsByUser(string userName, ObjectId unitId, AlarmType alarmType);

        // Сбросить все тревоги по оператору.
        void ResetAllAlarmsByUser(string userName, ObjectId unitId);

        // Сбросить тревоги с выставленным флагом resetByTimer.
        void ResetAlarmsByTimer(ObjectId unitId);
    }
}
