using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Хелпер для работы с сырыми пакетами данных
    /// </summary>
    internal static class TcpRawPacketHelper
    {
        /// <summary>
        /// Проверяет поддержку указанной версии
        /// </summary>
        /// <param name="version">Версия для проверки</param>
        /// <returns>true, если версия поддерживается, иначе - false</returns>
        public static bool IsVersionSupported(byte version)
        {
            // Only packet versions 1 and 3 have native handlers; every dispatch method below
            // throws InternalException for any other value.
            return version == 1 || version == 3;
        }

        /// <summary>
        /// Возвращает версию протокола, соответствующую версии пакета
        /// </summary>
        /// <param name="version">Версия пакета</param>
        /// <returns>Версия протокола</returns>
        /// <exception cref="InternalException">Неподдерживаемая версия пакета</exception>
        public static ProtocolVersion GetProtocolVersion(byte version)
        {
            // The packet version byte and the protocol version map one-to-one: 1 to GT_1 and 3 to
            // GT_3, the reverse of GetPacketVersion.
            if (version == 1)
            {
                return ProtocolVersion.GT_1;
            }
            else if (version == 3)
            {
                return ProtocolVersion.GT_3;
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Получает версию пакета, соответствующую версии протокола
        /// </summary>
        /// <param name="protocolVersion">Версия протокола</param>
        /// <returns>Версия пакета</returns>
        /// <exception cref="InternalException">Неизвестная версия протокола</exception>
        public static byte GetPacketVersion(ProtocolVersion protocolVersion)
        {
            switch (protocolVersion)
            {
                case ProtocolVersion.GT_1:
                    return 1;

                case ProtocolVersion.GT_3:
                    return 3;

                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Возвращает длину заголовка в пакете для указанной версии
        /// </summary>
        /// <param name="version">Версия пакета</param>
        /// <returns>Длина заголовка пакета</returns>
        /// <exception cref="InternalException">version</exception>
        public static int GetHeaderLength(byte version)
        {
            if (version == 1)
            {
                return RawPacket1.GetHeaderLength(version);
            }
            else if (version == 3)
            {
                return RawPacket3.GetHeaderLength(version);
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Возвращает длину данных в пакете
        /// </summary>
        /// <param name="header">Заголовок сырого пакета</param>
        /// <returns>Длина данных в пакете или отрицательное число, если текущей версии пакета нет в версиях,
        /// поддерживаемых драйвером ядра</returns>
        public static int GetDataLength(byte[] header)
        {
            // The first byte of the header selects the packet format, so the header must hold at
            // least one byte or indexing throws.
            if (header[0] == 1)
            {
                return RawPacket1.GetDataLength(header);
            }
            else if (header[0] == 3)
            {
                return RawPacket3.GetDataLength(header);
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Проверяет корректность формата пакета
        /// </summary>
        /// <param name="packet">Пакет для проверки</param>
        /// <returns>-30000..-1 - ошибка драйвера ядра при проверке пакета
        /// -3 - форматная строка NULL
        /// -2 - форматная строка меньше минимальной длины
        /// -1 - неподдерживаемая версия пакета
        /// 0 - формат пакета корректный
        /// 1..10000 - длина самого короткого пакета</returns>
        public static int ValidatePacket(byte[] packet)
        {
            // Dispatch reads packet[0] directly, so a null or empty array throws here;
            // IsPacketValid guards against that before calling.
            if (packet[0] == 1)
            {
                return RawPacket1.ValidatePacket(packet);
            }
            else if (packet[0] == 3)
            {
                return RawPacket3.ValidatePacket(packet);
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Метод проверяет корректность формата сырого пакета
        /// </summary>
        /// <param name="packet">Проверяемый сырой пакет</param>
        /// <returns>True, если формат пакета корректный, иначе - false</returns>
        /// <remarks>Нужен для поиска пакетов с сырыми данными в TCP потоке данных</remarks>
        public static bool IsPacketValid(byte[] packet)
        {
            // Null or empty input is rejected first, because ValidatePacket indexes the first byte
            // without a check.
            if (MiscUtils.IsArrayNullOrEmpty(packet)) return false;
            if (!IsVersionSupported(packet[0])) return false;

            // Zero means the format is valid, and a positive result is the length of the shortest
            // packet, so both count as acceptable; only negative driver codes reject.
            return ValidatePacket(packet) >= 0;
        }

        /// <summary>
        /// Распаковывает данные из пакета
        /// </summary>
        /// <param name="packet">Пакет с данными</param>
        /// <param name="key">Ключ шифрования трекера</param>
        /// <param name="state">Состояние сессии</param>
        /// <returns>Отрицательное число, если есть ошибка.
        /// 0 - все корректно, но нет данных
        /// Положительное число - длина распакованных данных</returns>
        public static int UnpackData(byte[] packet, byte[] key, ref SessionState state, out byte[] result)
        {
            if (packet[0] == 1)
            {
                return RawPacket1.UnpackData(packet, key, ref state, out result);
            }
            else if (packet[0] == 3)
            {
                return RawPacket3.UnpackData(packet, key, ref state, out result);
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Упаковывает данные пакет
        /// </summary>
        /// <param name="version">Версия пакета для упаковки данных</param>
        /// <param name="data">Данные для упаковки</param>
        /// <param name="key">Ключ шифрования трекера</param>
        /// <param name="dialogId">Идентификатор диалога для упаковки</param>
        /// <param name="state">Состояние сессии</param>
        /// <returns>Результат запоковки данных. Отрицательное число, если есть ошибка и
        /// положительное значение - длина пакета с данными</returns>
        public static int PackData(byte version, byte[] data, byte[] key, byte? dialogId, ref SessionState state, out byte[] result)
        {
            if (version == 1)
            {
                return RawPacket1.PackData(data, key, ref state, out result);
            }
            else if (version == 3)
            {
                // Version 3 requires a dialog id and reads .Value, so a null dialogId throws here;
                // version 1 ignores it.
                return RawPacket3.PackData(data, key, dialogId.Value, ref state, out result);
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Проверяет поддержку версии пакета идентификаторов диалога
        /// </summary>
        /// <param name="version">Версия пакета для проверки поддержки идентификатора диалога</param>
        /// <returns>True - если версия пакета поддерживает указанный идентификатор диалога, иначе - false</returns>
        public static bool IsDialogIdSupported(byte version)
        {
            if (version == 1)
            {
                return false;
            }
            else if (version == 3)
            {
                return true;
            }
            else
            {
                throw new InternalException();
            }
        }

        /// <summary>
        /// Создает состояние сессии для указанной версии пакета
        /// </summary>
        /// <param name="version">Версия пакета</param>
        /// <returns>Состояние сессии</returns>
        public static SessionState CreateSession(byte version)
        {
            // A default state is created first and then filled by the native initializer for the
            // chosen version.
            var state = new SessionState();

            if (version == 1)
                RawPacket1.InitSessionState(ref state);
            else if (version == 3)
                RawPacket3.InitSessionState(ref state);
            else throw new InternalException();

            return state;
        }
    }
}
