/*
 * Gives the client object model one ModemData per server modem. CreateModemData is an explicit
 * interface implementation, so callers reach it only through IModemDataFactory<ModemData>.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    /// <summary>Создает экземпляры класса <see cref="ModemData"/> — дополнительных данных модема.</summary>
    public class ModemDataFactory : IModemDataFactory<ModemData>
    {
        #region IModemDataFactory<ModemData> Members

        /// <summary>
        /// Passes the modem straight to the ModemData constructor and makes no server calls.
        /// </summary>
        ModemData IModemDataFactory<ModemData>.CreateModemData(IModem modem)
        {
            return new ModemData(modem);
        }

        #endregion
    }
}
