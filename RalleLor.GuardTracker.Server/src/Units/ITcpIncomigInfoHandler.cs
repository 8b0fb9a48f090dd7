using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Maps;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Units
{
    // Обработчик входящей информации от объекта по TCP IP.
    internal interface ITcpIncomigInfoHandler
    {
        // Обработать приветствие.
        Task<byte[]> HandleIncomingTcpHelloMessageAsync(TcpMessage tcpMessage, IKeySource keySource, CancellationToken ct);

        // Обработать авторизацию.
        Task<Tuple<byte[], ChannelId>> HandleIncomingTcpAuthMessageAsync(TcpMessage tcpMessage, IKeySource keySource, CancellationToken ct);

        // Обработать входящее tcp-сообщение.
        Task HandleIncomingTcpMessageAsync(ObjectId unitId, GeoPointCollector? collector, TcpMessage tcpMessage, CancellationToken ct);

        // Обработать tcp-сообщение конфигурации.
        Task HandleIncomingTcpConfigurationAsync(ObjectId unitId, TcpMessage tcpMessage, CancellationToken ct);
    }
}
