using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender;
using RalleLor.GuardTracker.Server.Maps;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    // Интерфейс задачи, которой передается управление TCP-каналом.
    internal interface ITaskTcpChannel
    {
        // Регистратор ошибок.
        IFaultLogger FaultLogger { get; }

        // Средство отправки пакетов данных.
        PacketWriter PacketWriter { get; }

        // Средство приема пакетов данных.
        PacketReader PacketReader { get; }

        // Протокольная стратегия работы с уже определенным протоколом.
        ProtoStrategyBase ProtoStrategy { get; set; }

        // Объекты проверки MAC-кода у входящих пакетов по протоколу GT v.1.
        byte[] Key { get; }

        // Идентификатор, назначенный устройству.
        ChannelId ChannelId { get; }

        // Признак наличия лицензии для работы с устройствами семейства GT.
        bool IsLicensed { get; }

        // Признак прохождения этапа авторизации.
        bool IsAuthenticated { get; }

        // Регистратор координат для длиных задач.
        GeoPointCollector? DutyGeoPointCollector { get; }

        // Поставить в очередь следующую задачу.
        void EnqueueNextTask(TcpTaskType taskType);

        // Обработчик события - успешное чтение данных.
        void OnReadSuccess();

        // Обработчик сообщения - пинг-период.
        void OnPingPeriodReceived(TcpMessage tcpMessage);

        // Обработчик операции приема tcp-сообщения и его обработки (hello).
        Task OnHelloReceivedAsync(TcpMessage tcpMessage, CancellationToken ct);
 
        // Обработчик операции приема tcp-сообщения и его обработки (auth).
        Task OnAuthReceivedAsync(TcpMessage tcpMessage, CancellationToken ct);

        // Обработчик операции приема tcp-сообщения и его обработки.
        Task OnMessageReceivedAsync(TcpMessage tcpMessage, GeoPointCollector? geoPointCollector, CancellationToken ct);

        // Обработчик операции приема tcp-сообщения и его обработки (configuration).
        Task OnConfigurationReceivedAsync(TcpMessage tcpMessage, CancellationToken ct);

        // Завершить работу регистратора координат.
        void FinalizeGeoPointCollector(GeoPointCollector? geoPointCollector);

        // Передать входящее сообщение на обработку.
        bool DispatchMessage(TcpMessage tcpMessage, byte packetDialogId);

        // Обработчик события - задача закончила свою работу.
        void OnTaskStopped(TaskResult taskResult);               
    }
}
