using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Разборщик данных, полученных по каналу TCP/IP
    /// от спутникового трекера с протоколом RelayProto
    /// </summary>
    /// <seealso cref="Parser" />
    internal class RelayProtoTcpInfoParser : Parser
    {
        #region Public Fields

        /// <summary>
        /// Кодировка пакета данных
        /// </summary>
        public static readonly Encoding DataEncoding = Encoding.GetEncoding(866);

        #endregion Public Fields

        #region Public Properties

        /// <summary>
        /// Программный протокол разбираемых данных
        /// </summary>
        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.FamilyBinary; }
        }

        /// <summary>
        /// Канал связи разбираемых данных
        /// </summary>
        public override Transport Transport
        {
            get { return Transport.Tcp; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Разбирает входные данные <paramref name="data" />
        /// </summary>
        /// <param name="data">Данные для разбора</param>
        /// <param name="parserParameters">Дополнительные параметры для разбора</param>
        /// <returns>
        /// Результат разбора
        /// </returns>
        public override IncomingInfoBase Parse(string data, IParserParameters parserParameters)
        {
            // Encrypted is read with .Value, so a null Encrypted flag throws here before any
            // parsing happens.
            var info = new TcpIncomingInfo(data, parserParameters.Encrypted.Value);
            // The string is turned back into bytes with code page 866, a single-byte encoding, so
            // each character maps to one byte of the packet.
            RelayProtoParseHelper.Parse(info, DataEncoding.GetBytes(data), parserParameters.Unit);
            return info;
        }

        #endregion Public Methods
    }
}
