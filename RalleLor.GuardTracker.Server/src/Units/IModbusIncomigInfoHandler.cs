using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.Licensing;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Units
{
    // Обработчик входящей информации от объекта по MODBUS TCP/IP.
    internal interface IModbusIncomigInfoHandler
    {
        // Обработать modbus-пакет с информацией.
        Task HandleIncomingModbusMessageAsync(ObjectId unitId, byte[] message, bool encrypted, CancellationToken ct);

        // Обработать modbus-пакет конфигурации.
        Task HandleIncomingModbusConfigurationAsync(ObjectId unitId, byte[] data, bool encrypted, CancellationToken ct);

        // Обработать modbus-пакет с идентификацией устройства.
        Task<Tuple<bool, bool, string?>> HandleIncomingModbusDeviceInfoMessageAsync(
            ObjectId unitId, byte[] message, bool encrypted, IKeySource keySource, bool keyAbsentProcessed, CancellationToken ct);
    }
}
