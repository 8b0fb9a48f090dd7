namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    // Типы информационных сообщений об объекте.
    internal enum EventType
    {
        /// <summary>
        /// An event type added here also needs a Visit method in IEventVisitor.
        /// </summary>
        UnitAlarm,                          // Тревога на объекте
        InputActive,                        // Замкнулся вход
        InputPassive,                       // Разомкнулся вход
        ExternalPowerOff,                   // Отключилось внешней питание
        ExternalPowerOn,                    // Подключилось внешней питание
        BatteryLow,                         // Низкий уровень заряда аккумулятора
        /// <summary>
        /// LEVEL1 and LEVEL2 match BATTERY_LOW1 and BATTERY_LOW2 in the relay protocol.
        /// </summary>
        BatteryLowLevel1,                   // Низкий уровень заряда аккумулятора LEVEL1
        BatteryLowLevel2,                   // Низкий уровень заряда аккумулятора LEVEL2                
        /// <summary>
        /// The name "Balans" is spelled this way here and in BalansLowEvent.
        /// </summary>
        BalansLow,                          // Low balans
        PlateTemperatureLow,                // Низкая температура платы
        PlateTemperatureHigh,               // Высокая температра платы
        PlateTemperatureNorm,               // Нормальная температра платы
        CaseOpen,                           // Открыта крышка корпуса
        TestMessage,                        // Тестовое сообщение
        InfoMessage,                        // Информационное сообщение
        Arm,                                // Взят под охрану
        Disarm,                             // Снят с охраны
        /// <summary>
        /// Matches ARM_MODE PROTECT in the relay protocol.
        /// </summary>
        Protect,                            // Взят под "Вневедомственную" охрану
        ProfileActive,                      // Активация исполняемого профиля
        /// <summary>
        /// Made from the result of the test voice check.
        /// </summary>
        TestVoiceCallFail,                  // Ошибка тестовой голосовой проверки
        TestVoiceCallOk,                    // Успешная тестовая голосовая проверка
        RelayConnected,                     // Установлено RELAY-соединение с объектом.
        RelayDisconnected,                  // Разорвано RELAY-соединение с объектом.
        ConfiguratorAccessExpired,          // Окончание доступа к конфигуратору.
        FirmwareUpdated,                    // Обновление прошивки
    }
}
