using System;

namespace RalleLor.GuardTracker.Server.Units
{
    // Интерфейс, изменяющий информацию об объекте.
    internal interface IUnitDataMutable
    {
        // Устройство установило RELAY-соединение.
        bool RelayConnected { get; set; }

        // Имя пользователя для RELAY-соединения.
        string? RelayUsername { get; set; }

        // Пароль пользователя для RELAY-соединения.
        string? RelayPassword { get; set; }

        // Признак включения функции автопроверуи состояния объекта.
        bool AutopollEnabled { get; set; }

        // Время последней автоматической проверки состояния объекта.
        DateTime AutopollTime { get; set; }
    }
}
