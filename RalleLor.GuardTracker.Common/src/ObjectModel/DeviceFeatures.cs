using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    /// <summary>
    /// Функциональность устройств.
    /// </summary>
    public class DeviceFeatures
    {
        /// <summary>
        /// Максимальное количество базовых входов устройства.
        ///
        /// Количество входов на базовой плате.
        /// </summary>
        /// <remarks>
        /// Определяется платой устройства, которая встроена в корпус.
        /// </remarks>
        public static int MaxBasicInputsCount => 8;

        /// <summary>
        /// Максимальное количество входов устройства, если используются дополнительные платы расширения.
        /// </summary>
        /// <remarks>
        /// Плата расширения добавляет еще входы в дополнение к базовым.
        /// </remarks>
        public static int MaxInputsCount => 16;

        /// <summary>
        /// Максимальное количество выходов устройства.
        /// </summary>
        public static int MaxOutputsCount => 7;

        /// <summary>
        /// GPS/Глонас приемник.
        /// </summary>
        public bool GeoReceiver { get; private set; }

        /// <summary>
        /// Шифрование пакетов данных на каналах связи.
        ///
        /// Может быть как включено, так и выключено.
        /// </summary>
        public bool Cryption { get; private set; }

        /// <summary>
        /// Поддержка передачи данных по каналу CSD.
        /// 
        /// Если для прибора не задействован канал передачи данных CSD,
        /// значение выставлено <c>false</c>.
        /// </summary>
        public bool CSD { get; private set; }

        /// <summary>
        /// Поддержка передачи данных по каналу TCP.
        /// 
        /// Если для прибора не задействован канал передачи данных TCP,
        /// значение выставлено <c>false</c>.
        /// </summary>
        public bool TCP { get; private set; }

        /// <summary>
        /// Поддержка SMS сообщений.
        /// 
        /// Если для прибора не задействованы SMS сообщения,
        /// значение выставлено <c>false</c>.
        /// </summary>
        public bool SMS { get; private set; }

        /// <summary>
        /// Периоды радио-молчания.
        /// </summary>
        public bool RadioSilence { get; private set; }

        /// <summary>
        /// Тестовые голосовые звонки при команде проверки состояния ("?").
        /// </summary>
        public bool TestVoiceCall { get; private set; }

        /// <summary>
        /// Поддержка расширенного набора цифровых входов по протоколу Modbus.
        /// </summary>
        public bool Modbus { get; private set; }

        /// <summary>
        /// Группы объектов охраны.
        /// </summary>
        public bool Partitions { get; private set; }

        /// <summary>
        /// Возможность автосинхронизации часов прибора со спутниками.
        /// </summary>
        public bool SyncTime { get; private set; }

        /// <summary>
        /// Запись треков в память устройства.
        /// </summary>
        public bool Registrator { get; private set; }

        /// <summary>
        /// Периодическая передача треков при смене состояния входа ХОЛ-ПОД.
        /// </summary>
        public bool Autotracking { get; private set; }

        /// <summary>
        /// Количество входов устройства.
        /// </summary>
        public int InputsCount { get; private set; }

        /// <summary>
        /// Сигнал вскрытия корпуса.
        /// </summary>
        public bool CaseOpenSensor { get; private set; }

        /// <summary>
        /// Сигнал низкого уровня заряда батареи.
        /// </summary>
        public bool BatteryLowLevelAlarm { get; private set; }

        /// <summary>
        /// Запрос информации об устройстве.
        /// </summary>
        public bool DeviceInfo { get; private set; }

        /// <summary>
        /// Обновление прошивки.
        /// </summary>
        public bool UpdateFirmware { get; private set; }

        /// <summary>
        /// Обновление конфигурации.
        /// </summary>
        public bool UpdateConfiguration { get; private set; }

        /// <summary>
        /// Протокол коммуникации.
        /// </summary>
        public ProtocolFamily ProtocolFamily { get; private set; }

        #region FromCCU6225

        /// <summary>
        /// Идентификатор устройства IMEI.
        /// </summary>
        public bool IMEI => TCP;

        /// <summary>
        /// Cостояние входов указывается в процентах, а не в миливольтах в SMS-сообщении о состоянии входа.
        ///
        /// Undefined означает, что устройство не поддерживает свойство.
        /// </summary>
        public bool? SmsLegacyInputValueInPercent { get; private set; }

        /// <summary>
        /// Режим охранной сирены.
        ///
        /// При повторном входе режима тревоги сирена начинает сигнализировать снова.
        /// В режиме тревоги сирена включается при любом замыкании на один из входов 
        /// права охрана. В режиме охраны сирена включается при любом кратковременном 
        /// размыкании входов. В обоих режимах срабатывание белой и синей фар 
        /// разрешается при включении сирены. В режиме тревоги отключение (или включение) 
        /// реле тревоги, по сигналу на корпус устройства, приводит к включению (отключению) 
        /// сирены, то есть при размыкании реле тревоги сирена начинает включаться по любому 
        /// входу, а при замыкании - отключается.
        /// </summary>
        public bool ProtectMode { get; private set; }

        /// <summary>
        /// Селективное логирование состояния.
        ///
        /// Состояние входа считается измененным, если разность гистерезисной величины 
        /// напряжения выше N (значение записывается в энергонезависимую память). 
        /// То есть измерение напряжения происходит постоянно, но только в том случае, 
        /// когда разность напряжения при одном состоянии входа и в следующий момент времени 
        /// выше N, состояние считается изменившимся, напряжение на входе фиксируется, 
        /// меняется состояние входа и ищется следующее такое событие. Если разница напряжения 
        /// ниже N, состояние входа не меняется и не записывается.
        /// </summary>
        public bool SelectiveStateLogging { get; private set; }

        /// <summary>
        /// Загрузка записанного журнала треков.
        /// </summary>
        public bool LoadTrack { get; private set; }

        /// <summary>
        /// Блокировка состояния входов.
        /// 
        /// Сервер может указать прибору >> GTInpBlock текущее состояние входов, тогда не важно, 
        /// что там на самом деле, состояние не будет изменяться до снятия блокировки (маску с состоянием), 
        /// либо до нажатия отмены на сервере от пользователя.
        /// </summary>
        public bool LockInputs { get; private set; }

        /// <summary>
        /// Опрос устройством состояния входов.
        /// 
        /// На сервер будет передано состояние в виде: маска состояния - >> GTInpQ
        /// </summary>
        public bool RequestInputsState { get; private set; }

        #endregion
        #region FromCCU825

        /// <summary>
        /// Размер блока конфигурации в байтах.
        /// </summary>
        public int ConfigurationBlockLength { get; private set; }

        /// <summary>
        /// Поддержка командной конфигурации реле.
        /// </summary>
        public bool RelayConn { get; private set; }

        #endregion
        #region FromCCU422

        /// <summary>
        /// Конструктор.
        /// </summary>
        private DeviceFeatures()
        {
            // -1 marks a block length that no model branch has set; only the CCU825, CCU422 and
            // CCU706 paths overwrite it, so a CCU6225 result keeps -1 and callers must treat a
            // negative length as "no configuration block".
            ConfigurationBlockLength = -1;
        }
        /// <summary>
        /// Запрос функциональности устройства.
        /// </summary>
        /// <param name="device">Устройство для которого запрашивается функциональность.</param>
        /// <returns>Функциональность устройства.</returns>
        public static DeviceFeatures GetFeatures(IDevice device)
        {
            // Every property starts at its default (false, 0, null, ProtocolFamily with no bits)
            // and the per-model methods only switch features on, so anything a branch does not
            // assign stays unsupported.
            var features = new DeviceFeatures();
            // Dispatch is by device type first; each type method then narrows by hardware version,
            // modification and firmware, and any combination not listed throws InternalException
            // instead of returning a partial feature set.
            switch (device.DeviceType)
            {
                case DeviceType.CCU6225:
                    features.FromCCU6225(device);
                    break;
                case DeviceType.CCU825:
                    features.FromCCU825(device);
                    break;
                case DeviceType.CCU422:
                    features.FromCCU422(device);
                    break;
                case DeviceType.CCU706:
                    features.FromCCU706(device);
                    break;
                default:
                    throw new InternalException();
            }

            return features;
        }

        /// <summary>
        /// Проверка поддержки указанного протокола.
        /// </summary>
        /// <param name="family">Семейство протоколов.</param>
        /// <returns>Признак поддержки.</returns>
        public bool IsProtocolSupported(ProtocolFamily family)
        {
            // ProtocolFamily is a bit set, so this is true if any bit of family is present;
            // passing several flags at once asks "any of these", not "all of these", and passing
            // no bits always gives false.
            return (ProtocolFamily & family) != 0;
        }

        /// <summary>
        /// Получение количество входов в зависимости от установленной платы расширения.
        /// </summary>
        /// <param name="extBoard">Установленная плата расширения.</param>
        /// <returns>Количество входов.</returns>
        /// <remarks>
        /// Плата расширения добавляет еще входы в дополнение к базовым.
        /// </remarks>
        private static int GetInputsCountByExtBoard(ExtBoard extBoard)
        {
            // The result is the total input count, basic inputs plus those the board adds: no
            // board gives 8, E011 gives 16, E012 and E031 give 8 + 6 = 14.
            switch (extBoard)
            {
                case ExtBoard.NotSet:
                    return MaxBasicInputsCount;
                case ExtBoard.E011:
                    return MaxInputsCount;
                case ExtBoard.E012:
                case ExtBoard.E031:
                    return MaxBasicInputsCount + 6;
                // An ExtBoard value not handled here throws, so a new board type must be added
                // both here and in GetModbusByExtBoard.
                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Получение поддержки расширенного набора цифровых входов по протоколу Modbus 
        /// в зависимости от установленной платы расширения.
        /// </summary>
        /// <param name="extBoard">Установленная плата расширения.</param>
        /// <returns>Признак поддержки.</returns>
        private static bool GetModbusByExtBoard(ExtBoard extBoard)
        {
            // Of the known boards only E031 enables Modbus inputs; it keeps this in step with the
            // 14-input count returned for E031 above.
            switch (extBoard)
            {
                case ExtBoard.NotSet:
                case ExtBoard.E011:
                case ExtBoard.E012:
                    return false;
                case ExtBoard.E031:
                    return true;
                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Функциональол объекта/GH-6225 - это коммуникатор, с характеристиками:
        /// - имеет 8 входов;
        /// - не имеет выходов;
        /// - связь по SMS и по данным CSD;
        /// - поддержка SMS - legacy протокола;
        /// - поддержка CSD - legacy протокола.
        /// </summary>
        /// <param name="device">Устройство.</param>
        private void FromCCU6225(IDevice device)
        {
            // These settings are shared by all CCU6225 variants; the version methods below only
            // add to them or, for H, LT and MZ, override SmsLegacyInputValueInPercent back to
            // false.
            InputsCount = MaxBasicInputsCount;
            TestVoiceCall = true;
            SMS = true;
            ProtocolFamily = ProtocolFamily.SmsLegacy | ProtocolFamily.CsdLegacy;
            // Nullable so that types other than CCU6225 leave it null, meaning the property does
            // not apply, as distinct from false.
            SmsLegacyInputValueInPercent = true;
            LockInputs = true;
            RequestInputsState = true;

            // Each modification accepts only the firmware versions listed beneath it; for example
            // S with v0506 throws even though H and MZ accept v0506.
            switch (device.DeviceModification)
            {
                case DeviceModification.S:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0103:
                            FromCCU6225_S_0103();
                            break;
                        case FirmwareVersion.v0505:
                            FromCCU6225_S_0505();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.H:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0506:
                            FromCCU6225_H_0506();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.G:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0205:
                            FromCCU6225_G_0205();
                            break;
                        case FirmwareVersion.v0206:
                            FromCCU6225_G_0206();
                            break;
                        case FirmwareVersion.v0408:
                            FromCCU6225_G_0408();
                            break;
                        case FirmwareVersion.v0612:
                            FromCCU6225_G_0612();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.LT:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0502:
                            FromCCU6225_LT_0502();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.MZ:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0506:
                            FromCCU6225_MZ_0506();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                default:
                    throw new InternalException();
            }
        }
        private void FromCCU6225_S_0103()
        {
            CSD = true;
        }
        private void FromCCU6225_S_0505()
        {
            CSD = true;
            SyncTime = true;
        }
        private void FromCCU6225_H_0506()
        {
            // H, LT and MZ firmware report input values in millivolts, so the percent flag set
            // above is turned off.
            SmsLegacyInputValueInPercent = false;
        }
        private void FromCCU6225_G_0205()
        {
            GeoReceiver = true;
            Registrator = true;
            Autotracking = true;
            LoadTrack = true;
        }
        private void FromCCU6225_G_0206()
        {
            GeoReceiver = true;
            Registrator = true;
            Autotracking = true;
            Cryption = true;
            CSD = true;
            LoadTrack = true;
        }
        private void FromCCU6225_G_0408()
        {
            GeoReceiver = true;
            Registrator = true;
            Autotracking = true;
            Cryption = true;
            CSD = true;
            LoadTrack = true;
        }
        private void FromCCU6225_G_0612()
        {
            GeoReceiver = true;
            Registrator = true;
            Autotracking = true;
            Cryption = true;
            CSD = true;
            SyncTime = true;
            LoadTrack = true;
        }
        private void FromCCU6225_LT_0502()
        {
            SmsLegacyInputValueInPercent = false;
        }
        private void FromCCU6225_MZ_0506()
        {
            Partitions = true;
            SmsLegacyInputValueInPercent = false;
        }

        /// <summary>
        /// Функциональол объекта/GH-825 - это коммуникатор, с характеристиками:
        /// - имеет 8 входов и 7 выходов;
        /// - есть выход вскрытия корпуса;
        /// - связь по SMS, по данным CSD и по данным TCP;
        /// - поддержка SMS - бинарного протокола;
        /// - поддержка CSD - бинарного протокола;
        /// - поддержка TCP - бинарного протокола.
        /// </summary>
        /// <param name="device">Устройство.</param>
        private void FromCCU825(IDevice device)
        {
            CaseOpenSensor = true;
            TestVoiceCall = true;
            SMS = true;
            DeviceInfo = true;
            SelectiveStateLogging = true;
            // TcpBinary is not set here; the firmware methods below add it with |= so these SMS
            // and CSD bits must be assigned first or they would be lost.
            ProtocolFamily = ProtocolFamily.SmsBinary | ProtocolFamily.CsdBinary;
            BatteryLowLevelAlarm = true;
            // Shares the 5292 byte block length with CCU422; CCU706 uses 3520.
            ConfigurationBlockLength = 5292;

            // CSD comes from the hardware version alone; h12 has no CSD while NotSet, h10 and h14
            // do. Firmware methods for this type never touch CSD, so this value stands.
            // ProtocolFamily still keeps CsdBinary for h12.
            switch (device.HardwareVersion)
            {
                case HardwareVersion.NotSet:
                    CSD = true;
                    break;
                case HardwareVersion.h10:
                    CSD = true;
                    break;
                case HardwareVersion.h12:
                    CSD = false;
                    break;
                case HardwareVersion.h14:
                    CSD = true;
                    break;
                default:
                    throw new InternalException();
            }

            // InputsCount is set only in the firmware methods for this type, so every branch must
            // assign it or it stays 0.
            switch (device.DeviceModification)
            {
                case DeviceModification.B:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU825_B_0100();
                            break;
                        case FirmwareVersion.v0102:
                        // v0102, v0111 and v0112 map to the same feature set for every
                        // modification that lists them.
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_B_0102();
                            break;
                        case FirmwareVersion.v0213:
                            FromCCU825_B_0213();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.S:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU825_S_0100();
                            break;
                        case FirmwareVersion.v0102:
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_S_0102();
                            break;
                        case FirmwareVersion.v0213:
                            // From v0213 the S model takes inputs and Modbus from the fitted
                            // expansion board, so the device is passed through.
                            FromCCU825_S_0213(device);
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.S_PLUS:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0213:
                            FromCCU825_S_PLUS_0213(device);
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.S_E011:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU825_S_E011_0100();
                            break;
                        case FirmwareVersion.v0102:
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
						case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_S_E011_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.SZ:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU825_SZ_0100();
                            break;
                        case FirmwareVersion.v0102:
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_SZ_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.SZ_E011:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU825_SZ_E011_0100();
                            break;
                        case FirmwareVersion.v0102:
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_SZ_E011_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.S_232:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0102:
                            FromCCU825_S_232_0102();
                            break;
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_S_232_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.S_485:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0102:
                            FromCCU825_S_485_0102();
                            break;
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_S_485_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                case DeviceModification.SM:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0102:
                            FromCCU825_SM_0102();
                            break;
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU825_SM_0102();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                default:
                    throw new InternalException();
            }
        }
        private void FromCCU825_B_0100()
        {
            GeoReceiver = true;
            InputsCount = MaxBasicInputsCount;
            ProtectMode = true;
        }
        private void FromCCU825_B_0102()
        {
            GeoReceiver = true;
            InputsCount = MaxBasicInputsCount;
            TCP = true;
            // OR keeps the SMS and CSD binary bits set in FromCCU825 while adding TCP.
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
        }
        /// <summary>
        /// Unlike v0102, v0213 does not enable firmware or configuration update but adds relay
        /// configuration by command.
        /// </summary>
        private void FromCCU825_B_0213()
        {
            GeoReceiver = true;
            InputsCount = MaxBasicInputsCount;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            ProtectMode = true;
            RelayConn = true;
        }
        private void FromCCU825_S_0100()
        {
            InputsCount = MaxBasicInputsCount;
            ProtectMode = true;
        }
        private void FromCCU825_S_0102()
        {
            InputsCount = MaxBasicInputsCount;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
        }
        private void FromCCU825_S_0213(IDevice device)
        {
            InputsCount = GetInputsCountByExtBoard(device.ExtBoard);
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            ProtectMode = true;
            // Modbus must be set before the next line reads it; the Modbus protocol bit is added
            // only when the board provides Modbus inputs, so the flag and the protocol bit stay in
            // step.
            Modbus = GetModbusByExtBoard(device.ExtBoard);
            if (Modbus) ProtocolFamily |= ProtocolFamily.ModbusBinary;
            RelayConn = true;
        }
        /// <summary>
        /// S_PLUS differs from S v0213 by having partitions and no protect mode.
        /// </summary>
        private void FromCCU825_S_PLUS_0213(IDevice device)
        {
            InputsCount = GetInputsCountByExtBoard(device.ExtBoard);
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            Modbus = GetModbusByExtBoard(device.ExtBoard);
            if (Modbus) ProtocolFamily |= ProtocolFamily.ModbusBinary;
            Partitions = true;
            RelayConn = true;
        }
        private void FromCCU825_S_E011_0100()
        {
            InputsCount = MaxInputsCount;
            ProtectMode = true;
        }
        private void FromCCU825_S_E011_0102()
        {
            InputsCount = MaxInputsCount;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
        }
        /// <summary>
        /// SZ variants have partitions but, unlike S and B, no protect mode.
        /// </summary>
        private void FromCCU825_SZ_0100()
        {
            Partitions = true;
            InputsCount = MaxBasicInputsCount;
        }
        private void FromCCU825_SZ_0102()
        {
            Partitions = true;
            InputsCount = MaxBasicInputsCount;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
        }
        private void FromCCU825_SZ_E011_0100()
        {
            Partitions = true;
            InputsCount = MaxInputsCount;
        }
        private void FromCCU825_SZ_E011_0102()
        {
            Partitions = true;
            InputsCount = MaxInputsCount;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
        }
        // ------------- //
        // CCU825-S RS232
        private void FromCCU825_S_232_0102()
        {
            // 14 equals MaxBasicInputsCount + 6, the same total as an E012 or E031 board.
            InputsCount = 14;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
        }
        // ------------- //
        // CCU825-S 485
        private void FromCCU825_S_485_0102()
        {
            InputsCount = 14;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
        }
        // ------------- //
        // CCU825-SM
        private void FromCCU825_SM_0102()
        {
            InputsCount = 14;
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            // SM always has Modbus, so the flag and the ModbusBinary bit are both set
            // unconditionally, unlike the board dependent S v0213 path.
            ProtocolFamily |= ProtocolFamily.ModbusBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            ProtectMode = true;
            Modbus = true;
        }

        #endregion
        #region FromCCU422

        private void FromCCU422(IDevice device)
        {
            // The 4 inputs are below MaxBasicInputsCount.
            InputsCount = 4;
            CaseOpenSensor = true;       
            TestVoiceCall = true;        
            SMS = true;                  
            DeviceInfo = true;           
            SelectiveStateLogging = true;
            ProtocolFamily = ProtocolFamily.SmsBinary | ProtocolFamily.CsdBinary;
            BatteryLowLevelAlarm = true;
            ConfigurationBlockLength = 5292;

            // Same pattern as CCU825 but with the odd hardware versions: h13 has no CSD, and an
            // even version such as h12 throws here.
            switch (device.HardwareVersion)
            {
                case HardwareVersion.NotSet:
                    CSD = true;
                    break;
                case HardwareVersion.h11:
                    CSD = true;
                    break;
                case HardwareVersion.h13:
                    CSD = false;
                    break;
                case HardwareVersion.h15:
                    CSD = true;
                    break;
                default:
                    throw new InternalException();
            }

            switch (device.DeviceModification)
            {
                case DeviceModification.S:
                    switch (device.FirmwareVersion)
                    {
                        case FirmwareVersion.v0100:
                            FromCCU422_S_0100();
                            break;
                        case FirmwareVersion.v0102:
                        case FirmwareVersion.v0111: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 11-й версии
                        case FirmwareVersion.v0112: // Почему-то в одном из прототипов прозиводительности замечался бин протокол 12-й версии
                            FromCCU422_S_0102();
                            break;
                        case FirmwareVersion.v0213:
                            FromCCU422_S_0213();
                            break;
                        default:
                            throw new InternalException();
                    }
                    break;
                default:
                    throw new InternalException();
            }
        }
        /// <summary>
        /// v0100 adds nothing beyond the shared CCU422 settings, so it has SMS and CSD only and no
        /// TCP.
        /// </summary>
        private void FromCCU422_S_0100()
        {
        }
        private void FromCCU422_S_0102()
        {
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            UpdateFirmware = true;
            UpdateConfiguration = true;
        }
        private void FromCCU422_S_0213()
        {
            TCP = true;
            ProtocolFamily |= ProtocolFamily.TcpBinary;
            RelayConn = true;
        }

        #endregion
        #region FromCCU706

        /// <summary>
        /// Функциональол объекта/GH-706 - это коммуникатор, с характеристиками:
        /// - имеет 7 входов;
        /// - нет выхода вскрытия корпуса;
        /// - поддержка данныx CSD;
        /// - поддержка SMS;
        /// - поддержка TCP.
        /// </summary>
        /// <param name="device">Устройство.</param>
        private void FromCCU706(IDevice device)
        {
            // Set explicitly even though it already defaults to false.
            CaseOpenSensor = false;
            GeoReceiver = true;
            TestVoiceCall = true;
            SMS = true;
            CSD = true;
            DeviceInfo = true;
            SelectiveStateLogging = true;
            // CCU706 has a single feature set with no hardware, modification or firmware checks,
            // so the TCP bit is assigned together with the others rather than OR'ed in later.
            ProtocolFamily = ProtocolFamily.SmsBinary | ProtocolFamily.CsdBinary | ProtocolFamily.TcpBinary;
            BatteryLowLevelAlarm = true;
            TCP = true;
            UpdateFirmware = true;
            UpdateConfiguration = true;
            InputsCount = 7;
            // This block length differs from the 5292 bytes used by CCU825 and CCU422.
            ConfigurationBlockLength = 3520;
        }

        #endregion
    }
}
