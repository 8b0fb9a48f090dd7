using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Licensing;
using System;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
    // Интерфейс задачи modbus-протокола.
    internal interface ITaskModbusNet
    {
        // Контекст modbus-сессии.
        IntPtr ModbusContext { get; }

        // Фабрика сешнов к БД.
        IDataSessionProvider DataSessionProvider { get; }

        // Менеджер лицензий.
        LicenseManager LicenseManager { get; }
    }
}
