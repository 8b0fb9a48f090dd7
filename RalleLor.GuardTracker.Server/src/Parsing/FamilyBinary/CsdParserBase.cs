using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    /// <summary>
    /// Разборщик данных, полученных по каналу СМС, представленные в бинарном виде
    /// с протоколом RelayProto
    /// </summary>
    /// <seealso cref="CsdParser" />
    internal abstract class CsdParserBase : CsdParser
    {
        #region Protected Properties

        /// <summary>
        /// Программный протокол разбираемых данных
        /// </summary>
        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.FamilyBinaryCsd; }
        }

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// Разбирает реквизиты устройства в данных и записывает результат в объект входящей информации
        /// </summary>
        /// <param name="packet">Распакованные данные</param>
        /// <param name="rawData">Сырые данные</param>
        /// <param name="unit">Устройство, для которого разбираем данные</param>
        /// <param name="encrypted">Внешняя передача зашифрованных данных</param>
        /// <returns>Результат разбора</returns>
        protected abstract CsdIncomingInfo ParseInternal(
            byte[]     packet,
            string     rawData,
            IUnit      unit,
            bool       encrypted);

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Разбирает входные данные <paramref name="packet" />
        /// </summary>
        /// <param name="packet">Данные для разбора</param>
        public override IncomingInfoBase Parse(string packet, IParserParameters parserParameters)
        {
            // The modem encoding turns the string back into the packet bytes; it must match the
            // encoding the modem used to build the string.
            var buffer = GsmModem.DataEncoding.GetBytes(packet);

            // An invalid buffer returns null rather than throwing, so callers must handle a null
            // result.
            if (!RawPacket.IsValid(buffer))
                return null;

            var encrypted = RawPacket.IsEncrypted(buffer);
            var imei      = RawPacket.GetId(buffer);

            // The device id is read before the key lookup so that a license exception can name the
            // device when no key source or no key exists.
            if (parserParameters.KeySource == null)
                throw new GuardTrackerLicenseException(imei);

            var key = parserParameters.KeySource[imei];

            if (key == null)
                throw new GuardTrackerLicenseException(imei);

            // Unpack is given the whole key source, not the single key looked up above; that
            // lookup only serves as the license check.
            var data = RawPacket.Unpack(buffer, parserParameters.KeySource);
            return ParseInternal(data, packet, parserParameters.Unit, encrypted);
        }
        
        protected override string ValidateDataCore(string data)
        {            
            // Valid data is returned unchanged, and invalid data maps to null.
            return RawPacket.IsValid(GsmModem.DataEncoding.GetBytes(data)) ? data : null;
        }

        #endregion Public Methods
    }
}
