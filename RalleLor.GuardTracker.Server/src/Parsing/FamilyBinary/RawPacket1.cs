using System;
using System.Runtime.InteropServices;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Класс для доступа к функционалу работы с сырыми пакетами данных
    /// драйвера ядра NativeDriver
    /// </summary>
    internal static class RawPacket1
    {
        /// <summary>
        /// Длина пакета минус длина данных
        /// </summary>
        private const int headerLength = 8;

        /// <summary>
        /// The maximum packet length is the data limit plus the 8-byte header: 1545 + 8 = 1553. It
        /// also sizes the aux work buffers.
        /// </summary>
        public const int MaxPacketLength = 1553;
        public const int TheoreticalDataLengthLimit = 1545;
        
        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_get_header_len",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetHeaderLengthCore(byte version);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_get_data_len",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetDataLength(byte[] header, int length);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_validate_packet",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ValidatePacket(byte[] packet, int length);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_unpack",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int Unpack(byte[] packet, int length, byte[] key,
                                         byte[] data, byte[] aux, ref SessionState state);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_pack",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int Pack(byte[] data, int length, byte[] key, byte[] packet,
                                       byte[] aux, ref SessionState state);
        
        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_create_syn",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int CreateSyn(byte[] packet, ref SessionState state, int synAck);

        [DllImport("GuardTracker.Native.dll", EntryPoint = "pkt1_init_state",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void InitSessionStateCore(ref SessionState state);

        /// <summary>
        /// Возвращает длину заголовка в пакете
        /// </summary>
        /// <param name="version">Версия пакета</param>
        /// <returns>Длина заголовка пакета</returns>
        public static int GetHeaderLength(byte version)
        {
            // The native call returns a negative value for an error; that value is only logged and
            // passed back to the caller, while zero is treated as an internal fault.
            var retval = GetHeaderLengthCore(version);

            if (retval < 0) 
                logger.Trace("GetHeaderLengthCore return error = {0}", retval);

            if (retval == 0)
            {
                logger.Error<int, byte>("Incorrect GetHeaderLengthCore result: length = {0}, version = {1}",
                    retval, version);
                throw new InternalException();
            }

            return retval;
        }

        /// <summary>
        /// Возвращает длину данных в пакете
        /// </summary>
        /// <param name="header">Заголовок сырого пакета</param>
        /// <returns>Длина данных в пакете или отрицательное число, если текущей версии пакета нет в версиях,
        /// поддерживаемых драйвером ядра</returns>
        public static int GetDataLength(byte[] header)
        {
            var retval = GetDataLength(header, header.Length);

            if (retval < 0)
                logger.Trace("GetDataLength return error = {0}", retval);

            return retval;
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
            var retval = ValidatePacket(packet, packet.Length);

            if (retval < 0)
                logger.Trace("ValidatePacket return error = {0}", retval);
            
            return retval; 
        }

        /// <summary>
        /// Распаковывает данные из пакета
        /// </summary>
        /// <param name="packet">Пакет с данными</param>
        /// <param name="key">Ключ шифрования трекера</param>
        /// <param name="state">Состояние сессии</param>
        /// <param name="result">Результат распаковки данных</param>
        /// <returns>Отрицательное число, если есть ошибка.
        /// 0 - все корректно, но нет данных
        /// Положительное число - длина распакованных данных</returns>
        public static int UnpackData(byte[] packet, byte[] key, ref SessionState state, out byte[] result)
        {
            result = null;
            var aux = new byte[MaxPacketLength];

            // The first call passes a null output buffer, so the native side only reports the
            // needed data length while still using aux and state.
            var retval0 = Unpack(packet, packet.Length, key, null, aux, ref state);

            if (retval0 < 0)
            {
                logger.Trace("First Unpack return error = {0}", retval0);
                return retval0;
            }

            var data = new byte[retval0];
            // The second call fills the buffer sized by the first call. The same aux and state are
            // passed; the sizing call leaves the session state as it is, so it is advanced once.
            var retval = Unpack(packet, packet.Length, key, data, aux, ref state);

            if (retval < 0)
            {
                logger.Trace("Second Unpack return error = {0}", retval);
                return retval;
            }

            // A second length larger than the allocated buffer means the native side disagreed
            // with itself, so this is raised as an internal error rather than returned.
            if (retval > retval0)
            {
                logger.Error((IFormatProvider)ByteArrayFormatter.Instance,
                             "Incorrect second Unpack result: length1 = {0}, length2 = {1}, packet = {2}",
                             retval0, retval, packet);
                throw new InternalException();
            }

            result = data;
            logger.Trace((IFormatProvider)ByteArrayFormatter.Instance, "data = {0}", result);
            // The returned length can be smaller than result.Length, and callers should use it
            // rather than the array length.
            return retval;
        }

        /// <summary>
        /// Упаковывает данные пакет
        /// </summary>
        /// <param name="data">Данные для упаковки</param>
        /// <param name="key">Ключ шифрования трекера</param>
        /// <param name="state">Состояние сессии</param>
        /// <param name="result">Результат запоковки данных</param>
        /// <returns>Отрицательное число, если есть ошибка и
        /// положительное значение - длина пакета с данными</returns>
        public static int PackData(byte[] data, byte[] key, ref SessionState state, out byte[] result)
        {
            result = null;
            var aux = new byte[MaxPacketLength];

            logger.Trace((IFormatProvider)ByteArrayFormatter.Instance, "data = {0}", data);

            // Size probe: a null packet buffer makes the native side return only the required
            // packet length.
            var retval0 = Pack(data, data.Length, key, null, aux, ref state);

            if (retval0 < 0)
            {
                logger.Trace("First Pack return error = {0}", retval0);
                return retval0;
            }

            var packet = new byte[retval0];
            var retval = Pack(data, data.Length, key, packet, aux, ref state);

            if (retval < 0)
            {
                logger.Trace("Second Pack return error = {0}", retval);
                return retval;
            }

            // Unlike unpacking, a zero-length packet is treated here as an error, because a packed
            // packet always holds a header.
            if ((retval == 0) || (retval > retval0))
            {
                logger.Error((IFormatProvider)ByteArrayFormatter.Instance,
                             "Incorrect second Pack result: length1 = {0}, length2 = {1}, data = {2}",
                             retval0, retval, data);
                throw new InternalException();
            }

            result = packet;
            return retval;
        }
        
        public static int CheckFlags(byte[] packet, ref SessionState state)
        {
            logger.Trace((IFormatProvider)ByteArrayFormatter.Instance, "packet = {0}, state.Seq = {1}, state.Ack = {2}", packet, state.Seq, state.Ack);

            var aux = new byte[MaxPacketLength];

            // A null key and null data buffer make the unpack run only as a check of flags and
            // sequence against the session state, with no data extracted.
            return Unpack(packet, packet.Length, null, null, aux, ref state);
        }

        public static void InitSessionState(ref SessionState state)
        {
            InitSessionStateCore(ref state);
        }

        public static SessionState CreateSessionState()
        {
            var state = new SessionState();
            InitSessionState(ref state);
            return state;
        }

        /// <summary>
        /// Создает сырой пакет SYN
        /// </summary>
        /// <param name="state">Состояние сессии</param>
        /// <param name="result">Байтовое представление SYN-пакета</param>
        /// <returns>Отрицательное число, если есть ошибка и
        /// положительное значение - длина пакета с данными</returns>
        public static int CreateSyn(ref SessionState state, out byte[] result)
        {
            logger.Trace(string.Empty);

            result = null;
            var synAck = 0;

            // The synAck value of 0 is passed to both calls, so the probe and the fill produce the
            // same kind of packet.
            var retval0 = CreateSyn(null, ref state, synAck);

            if (retval0 < 0)
            {
                logger.Trace("First CreateSyn return error = {0}", retval0);
                return retval0;
            }

            var packet = new byte[retval0];
            var retval = CreateSyn(packet, ref state, synAck);

            if (retval < 0)
            {
                logger.Trace("Second CreateSyn return error = {0}", retval);
                return retval;
            }

            // The SYN length must match the probed length exactly, a stricter check than in Pack
            // and Unpack.
            if (retval0 != retval)
            {
                logger.Error((IFormatProvider)ByteArrayFormatter.Instance,
                             "Incorrect second CreateSyn result: length1 = {0}, length2 = {1}, packet = {2}",
                             retval0, retval, packet);
                throw new InternalException();
            }

            result = packet;
            return retval;
        }
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
