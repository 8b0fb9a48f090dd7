using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Разборщик данных, полученных по каналу TCP/IP от спутникового трекера
    /// </summary>
    /// <seealso cref="Parser" />
    internal class TcpInfoParser : Parser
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
        public override ProtocolFamily ProtocolFamily => ProtocolFamily.FamilyBinary;

        /// <summary>
        /// Канал связи разбираемых данных
        /// </summary>
        public override Transport Transport => Transport.Tcp;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Разбирает входные данные <paramref name="data" />
        /// </summary>
        /// <param name="data">Данные для разбора</param>
        /// <param name="parserParameters">Дополнительные параметры для разбора</param>
        /// <returns>Результат разбора</returns>
        public override IncomingInfoBase Parse(string data, IParserParameters parserParameters)
        {
            // Encrypted is read with .Value, so the caller must always set it for TCP parsing or
            // this throws.
            var info = new TcpIncomingInfo(data, parserParameters.Encrypted.Value);
            // Code page 866 maps each character to one byte, so this gives back the byte sequence
            // the string was built from.
            GTProtoParseHelper.Parse(info, DataEncoding.GetBytes(data), parserParameters.Unit);
            return info;
        }

        #endregion Public Methods
    }
}
