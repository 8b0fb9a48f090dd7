using System;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    // Типы событий.
    internal struct RelayProtoEventTypes
    {
        /// <summary>
        /// The protocol gives these numbers, so they must not change.
        /// </summary>
        public const Int32 EVENT_POWER_ON = 0;                   // Наличие внешнего питания
        public const Int32 EVENT_POWER_OFF = 1;                  // Отсутствие внешнего питания
        /// <summary>
        /// BATTERY_LOW1 marks the normal low level and BATTERY_LOW2 the emergency level.
        /// </summary>
        public const Int32 EVENT_BATTERY_LOW1 = 2;               // Нормальный уровень Battery_L1
        public const Int32 EVENT_BATTERY_LOW2 = 3;               // Экстренный уровень Battery_L2
        public const Int32 EVENT_BALANCE_LOW = 4;                // Заряд счета низкий
        public const Int32 EVENT_TEMP_LOW = 5;                   // Низкий уровень температуры
        public const Int32 EVENT_TEMP_NORMAL = 6;                // Норма температуры
        public const Int32 EVENT_TEMP_HIGH = 7;                  // Высокий уровень температуры
        public const Int32 EVENT_CASE_OPEN = 8;                  // Датчик вскрытия корпуса
        public const Int32 EVENT_TEST = 9;                       // Тестовое сообщение
        public const Int32 EVENT_INFO = 10;                      // Информационное сообщение
        public const Int32 EVENT_DISARM = 11;                    // Снят с охраны
        public const Int32 EVENT_ARM = 12;                       // Взят под охрану
        public const Int32 EVENT_PROTECT = 13;                   // Взят под охрану c правом на сдачу под ВО
        public const Int32 EVENT_INPUTS = 14;                    // Сообщение от входов/выходов
        public const Int32 EVENT_PROFILE_APPLIED = 15;           // Заморожена конфигурация
        public const Int32 EVENT_DEVICE_ON = 16;                 // Включение питания
        public const Int32 EVENT_DEVICE_RESTART = 17;            // Перезагрузка
        public const Int32 EVENT_FIRMWARE_UPGRADE = 18;          // Обновление прошивки
        public const Int32 EVENT_EXT_RUNTIME_ERROR = 19;         // Ошибка при выполнении ПО
        /// <summary>
        /// The I_STATUS field of this event uses the RelayProtoGeoReceiverStatus values.
        /// </summary>
        public const Int32 EVENT_LOCATION = 20;                  // Координаты трека
        /// <summary>
        /// The numbers jump from 20 to 24, so 21 to 23 are not defined here.
        /// </summary>
        public const Int32 EVENT_RELAY_CONNECTED = 24;           // Установлено RELAY-соединение
        public const Int32 EVENT_RELAY_DISCONNECTED = 25;        // Разорвано RELAY-соединение
        public const Int32 EVENT_CONFIGURATOR_ACCESS_EXPIRED = 26;     // Окончание доступа к конфигуратору.
    }

    // Типы пакетов.
    internal struct RelayProtoPacketTypes
    {
        /// <summary>
        /// These are fixed type codes sent on the wire, and the numbering has gaps.
        /// </summary>
        public const Int32 T_HELLO = 0;               // Приглашение
        /// <summary>
        /// Authorization runs in this order: AUTH_REQ, then AUTH_RESP, then AUTH_ACCEPT.
        /// </summary>
        public const Int32 T_AUTH_REQ = 1;            // Авторизация, запрос
        public const Int32 T_AUTH_RESP = 2;           // Авторизация, ответ
        public const Int32 T_AUTH_ACCEPT = 3;         // Подтверждение завершения авторизации
        /// <summary>
        /// PING asks for the reference time and PONG returns it.
        /// </summary>
        public const Int32 T_PING = 5;                // Запрос ссылочного времени
        public const Int32 T_PONG = 6;                // Ссылочное время
        public const Int32 T_GET_OUTPUTS = 19;        // Запрос состояния выходов
        public const Int32 T_SET_OUTPUTS = 20;        // Установка состояния выходов
        public const Int32 T_OUTPUTS = 21;            // Cостояния выходов
        public const Int32 T_GET_INPUTS = 22;         // Запрос состояния входов
        public const Int32 T_INPUTS = 23;             // Состояние входов
        public const Int32 T_GET_SYSINFO = 24;        // Запрос базовой диагностической информация
        public const Int32 T_SYSINFO = 25;            // Диагностическая информация
        public const Int32 T_GET_ARM_MODE = 28;       // Запрос установленного режима охраны
        public const Int32 T_SET_ARM_MODE = 29;       // Установить режим охраны
        public const Int32 T_ARM_MODE = 30;           // Установленный режим охраны
        /// <summary>
        /// Receipt of these events is confirmed with T_ACK_EVENTS.
        /// </summary>
        public const Int32 T_EVENTS = 31;             // События, произошедшие с момента старта с указанной даты
        public const Int32 T_ACK_EVENTS = 32;         // Подтверждение приема событий
        public const Int32 T_USER_AUTH = 34;          // Авторизация пользователей
        public const Int32 T_GET_LOCATION = 42;       // Запрос координат
        public const Int32 T_LOCATION = 43;           // банк данных координат
        /// <summary>
        /// LIVE_LOCATION holds the current track, while T_LOCATION holds the stored bank.
        /// </summary>
        public const Int32 T_LIVE_LOCATION = 47;      // Координаты текущего трека
        public const Int32 T_GET_RELAY_CONNECTION_STATE = 61;  // Запрос состояния RELAY-соединения
        public const Int32 T_REQUEST_CONFIGURATOR_ACCESS = 62; // Запрос доступа к конфигуратору
        public const Int32 T_GET_FULL_SYSINFO = 63;            // Запрос полного набора параметров
        public const Int32 T_FULL_SYSINFO = 64;                // Ответ на полный набор параметров
        /// <summary>
        /// Trims the stored track on the device.
        /// </summary>
        public const Int32 T_CUT_LOCATION_LOG = 69;            // Обрезка трека
        public const Int32 T_LOCATION_LOG_DEPTH = 70;          // Запрос накопления трека часы
        public const Int32 T_GET_LOG_LOCATION = 71;            // Запрос трека
        public const Int32 T_LOG_LOCATION = 72;                // Банк данных трека
    }

    // Параметры пакетов.
    internal struct RelayProtoPacketProperties
    {
        /// <summary>
        /// These are property keys inside a packet, and their numbers must match the device.
        /// </summary>
        public const Int32 I_PACKET_TYPE = 0;      // Тип пакета
        public const Int32 I_CONN_TIMEOUT = 1;     // интервал таймаута соединения (сек)
        public const Int32 I_CHALLENGE = 2;        // Cлучайная последовательность
        public const Int32 I_DEV_TYPE = 3;         // Код типа устройства
        public const Int32 I_DEV_MOD = 4;          // Код режима GSM-модуля
        public const Int32 I_HW = 5;               // Аппаратная версия
        public const Int32 I_FW = 6;               // Версия прошивки
        public const Int32 I_BL = 7;               // Версия bootloader'а
        /// <summary>
        /// Given in milliseconds since the Unix epoch, in UTC.
        /// </summary>
        public const Int32 I_DATE = 8;             // время сборки, в миллисекундах с начала Эпохи Unix в UTC
        public const Int32 I_COUNTRY = 9;          // Код страны
        public const Int32 I_SN = 10;              // Уникальный серийный номер параметра
        public const Int32 I_IMEI = 11;            // n/a
        public const Int32 I_REQ_ID = 17;          // n/a
        public const Int32 I_INPUTS = 24;          // Состояние входов
        public const Int32 I_OUTPUTS = 25;         // Состояние выходов
        public const Int32 I_NUMBER = 27;          // n/a
        public const Int32 I_EXT_BOARD = 28;       // Наличие расширительной платы Guard_4-Ext
        public const Int32 I_GSM = 29;             // Состояние GSM
        public const Int32 I_EXT_PWR = 30;         // Состояние внешнего питания
        public const Int32 I_BAT = 31;             // Состояние батарей
        public const Int32 I_TEMP = 32;            // Состояние платы-корпуса
        public const Int32 I_CASE = 33;            // Состояние контроля вскрытия корпуса
        public const Int32 I_BALANCE = 34;         // Состояние баланса
        public const Int32 I_ARM_MODE = 35;        // Состояние охраны
        public const Int32 I_EVENTS = 37;          // Список событий
        public const Int32 I_EVENT_TYPE = 38;      // Тип события
        public const Int32 I_EVENT_ACK = 39;       // Подтверждение приема событий
        public const Int32 I_PARTITION = 40;       // Номер раздела
        public const Int32 I_SOURCE = 41;          // Источник события
        public const Int32 I_SYSINFO = 42;         // Диагностическая информация
        public const Int32 I_VALUE = 43;           // Состояние
        public const Int32 I_ERROR_CODE = 44;      // Код ошибки
        public const Int32 I_GSM_SIGNAL = 50;      // Уровень GSM-сигнала
        public const Int32 I_HAS_LOCATION = 52;    // Признак получения координат от GPS-терминала
        /// <summary>
        /// Uses the RelayProtoGeoReceiverStatus values.
        /// </summary>
        public const Int32 I_STATUS = 53;          // Признак получения координат от GPS-терминала статус
        public const Int32 I_DATETIME = 54;        // Время эпохи
        public const Int32 I_LAT = 55;             // Широта
        public const Int32 I_LON = 56;             // Долгота
        public const Int32 I_ALT = 57;             // Высота
        public const Int32 I_SPEED = 58;           // Скорость
        public const Int32 I_COURSE = 59;          // Курс
        public const Int32 I_SATNUM = 60;          // Количество видимых спутников
        /// <summary>
        /// Marks packets that go from the server to a device.
        /// </summary>
        public const Int32 I_SERVER_GT = 74;       // Признак пакета передающегося от сервера к устройству с протоколом GT или RELAY
        public const Int32 I_INPUT_VOLTAGE_VALUE = 75; // Значение входа, сообщение отправляемое с целью фиксирования напряжения входа и отображения в трекере
        public const Int32 I_RELAY_CONNECTED = 76; // Состояние RELAY-соединения
    }    

    // Состояние входов и выходов - активен или не активен.
    internal struct RelayProtoOutputStates
    {
        /// <summary>
        /// Used for both inputs and outputs.
        /// </summary>
        public const Int32 PASSIVE = 0;
        public const Int32 ACTIVE = 1;
    }

    // Режимы охраны
    internal struct RelayProtoArmModes
    {
        /// <summary>
        /// Matches the I_ARM_MODE property values.
        /// </summary>
        public const Int32 DISARM = 0;
        public const Int32 ARM = 1;
        public const Int32 PROTECT = 2;
    }

    // Источники события "Взят под охрану" или "Снят с охраны".
    internal struct RelayProtoArmModeEventSources
    {
        public const Int32 SOURCE_BUTTON = 0;
        public const Int32 SOURCE_TOUCH_MEMORY = 1;
        public const Int32 SOURCE_INPUT = 2;
        public const Int32 SOURCE_SCHEDULER = 3;
        public const Int32 SOURCE_DTMF = 4;
        public const Int32 SOURCE_SMS = 5;
        public const Int32 SOURCE_CSD = 6;
        public const Int32 SOURCE_CALL = 7;
        public const Int32 SOURCE_CCU_SHELL = 8;
        public const Int32 SOURCE_UGUARD_NETWORK = 9;
        public const Int32 SOURCE_GT_NETWORK = 10;
        /// <summary>
        /// MODBUS, BOT and EXT are all handled as GT_NETWORK.
        /// </summary>
        public const Int32 SOURCE_MODBUS = 11;   // для совместимости обрабатывается как SOURCE_GT_NETWORK
        public const Int32 SOURCE_BOT = 12;      // для совместимости обрабатывается как SOURCE_GT_NETWORK
        public const Int32 SOURCE_EXT = 13;      // для совместимости обрабатывается как SOURCE_GT_NETWORK
    }

    // Состояние ГЛОНАСС/GPS-приемника - событие 20 (LOCATION), поле I_STATUS.
    internal struct RelayProtoGeoReceiverStatus
    {
        /// <summary>
        /// Values 0 to 6 form the range of I_STATUS in event 20.
        /// </summary>
        public const Int32 GNSS_NO_RECEIVER_NO_DATA = 0;       // Нет ГНСС приёмника или он выключен, нет валидных данных
        public const Int32 GNSS_RECEIVER_OK_NO_DATA = 1;       // ГНСС приёмник работает исправно, но нет валидных данных
        /// <summary>
        /// This is the only value that states new valid data is present.
        /// </summary>
        public const Int32 GNSS_RECEIVER_OK_VALID_DATA = 2;    // ГНСС приёмник работает исправно, валидные данные есть
        /// <summary>
        /// Values 3, 4 and 6 mean only the last valid fix is present.
        /// </summary>
        public const Int32 GNSS_RECEIVER_OK_LAST_VALID_DATA = 3; // ГНСС приёмник работает исправно, нет новых данных, но есть валидные данные
        public const Int32 GNSS_NO_RECEIVER_LAST_VALID_DATA = 4;  // Нет ГНСС приёмника или он выключен, нет новых данных, но есть валидные данные
        public const Int32 GNSS_RECEIVER_LOW_POWER_NO_DATA = 5;  // ГЛОНАСС/GPS-приемник находится в режиме пониженного энергопотребления, нет новых и валидных данных
        public const Int32 GNSS_RECEIVER_LOW_POWER_LAST_VALID_DATA = 6; // ГЛОНАСС/GPS-приемник находится в режиме пониженного энергопотребления, валидные данных есть, но они последние
    }
}
