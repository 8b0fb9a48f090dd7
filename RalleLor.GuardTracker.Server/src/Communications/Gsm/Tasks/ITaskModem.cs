using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
    // Интерфейс задачи модема.
    internal interface ITaskModem
    {
        // Состояние модема.
        ModemFsmState FsmState { get; }

        // Фабрика сешнов к БД.
        IDataSessionProvider DataSessionProvider { get; }

        // Менеджер лицензий.
        LicenseManager LicenseManager { get; }

        // Установка CSD-соединения.
        Task<bool> ConnectCsdAsync(string phone, CsdProtocol protocol, ObjectId unitId, int count, CancellationToken ct);

        // Отправка данных.
        Task<Tuple<bool, string?>> SendDataAsync(string data, IPrimaryValidator? validator, CancellationToken ct);

        // Отправка SMS-сообщения.
        Task<bool> SendSmsAsync(string pdu, CancellationToken ct);

        // Ответить на входящий вызов.`
        Task<bool> AnswerCallAsync(ObjectId unitId, CancellationToken ct);

        // Выполнение тестовой голосовой проверки.
        Task<bool> TestVoiceCallAsync(string phone, CancellationToken ct);

        // Завершение вызова.
        Task HangUpAsync(CancellationToken ct);

        // Обработчик события - получен CSD-пакет.
        Task OnCsdPacketReceivedAsync(ObjectId unitId,
                                      GeoPointCollector geoPointCollector,
                                      string packet,
                                      CsdParser[] parsers,
                                      Common.ObjectModel.Direction connectionDirection,
                                      CancellationToken ct);

        // Обработчик события - завершение тестового голосового вызова.
        Task OnTestVoiceCallEndedAsync(ObjectId unitId, bool success, CancellationToken ct);
    }
}
