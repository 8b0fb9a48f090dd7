using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Разборщик данных, полученных по каналу СМС
    /// </summary>
    /// <seealso cref="CsdParserBase" />
    internal class CsdInfoParser : CsdParserBase
    {
        #region Protected Methods

        /// <summary>
        /// Разбирает реквизиты устройства в данных и записывает результат в объект <paramref name="info" />
        /// </summary>
        /// <param name="packet">
        /// Сырые данные
        /// </param>
        /// <param name="rawData">
        /// Сырые данные
        /// </param>
        /// <param name="unit">
        /// Устройство, для которого разбираем данные
        /// </param>
        /// <param name="encrypted">
        /// Внешняя передача зашифрованных данных
        /// </param>
        /// <returns>
        /// Результат разбора
        /// </returns>
        protected override CsdIncomingInfo ParseInternal(
            byte[]     packet,
            string     rawData,
            IUnit      unit,
            bool       encrypted)
        {
            // The raw string is kept in the info object along with the encrypted flag, while the
            // already unpacked bytes are what get parsed.
            var info = new CsdIncomingInfo(rawData, encrypted);
            // The SMS path uses the same GTProto parsing helper as the TCP parser, so field
            // layouts must stay shared.
            GTProtoParseHelper.Parse(info, packet, unit);
            return info;
        }

        #endregion Protected Methods
    }
}
