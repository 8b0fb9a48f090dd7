using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.Connection;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    /// <summary>Управляет данными клиента о серверных и локальных объектах клиента.</summary>
    public class ObjectManager : ObjectManagerBase<UnitData, ModemData>
    {
        #region Создание экземпляров

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ObjectManager"/>.
        /// </summary>
        /// <param name="connectionManager">Менеджер подключения к серверу.</param>
        /// <param name="unitDataFactory">
        /// Фабрика <see cref="UnitData"/> — дополнительных данных объекта охраны на стороне клиента.
        /// </param>
        /// <param name="modemDataFactory">
        /// Фабрика <see cref="ModemData"/> — дополнительных данных модема на стороне клиента.
        /// </param>
        public ObjectManager(
            IConnectionManager connectionManager, UnitDataFactory unitDataFactory, ModemDataFactory modemDataFactory)
            : base(connectionManager, unitDataFactory, modemDataFactory)
        {
        }

        #endregion
    }
}
