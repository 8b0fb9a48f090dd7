using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    /// <summary>Дополнительные данные клиента о состоянии модема сервера.</summary>
    public class ModemData : IModemData
    {
        /// <summary>Инициализирует новый экземпляр класса <see cref="ModemData"/>.</summary>
        /// <param name="modem">Модем сервера.</param>
        public ModemData(IModem modem)
        {
        }
    }
}
