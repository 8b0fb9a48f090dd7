using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Communications.Gsm;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Units
{
    // Обработчик входящей информации от объекта по GSM.
    internal interface IModemIncomigInfoHandler
    {
        // Обработать результат тестового звонка.
        Task HandleTestVoiceCallResultAsync(ObjectId unitId, bool success, CancellationToken ct);

        // Обработать входящий звонок.
        Task<InternalTaskInfo?> HandleIncomingCallAsync(ObjectId modemId, CallInfo callInfo, CancellationToken ct);

        // Обработать входящее СМС-сообщение с разбором его данных.
        Task HandleIncomingSmsAsync(IncomingSms sms, CancellationToken ct);

        // Обработать входящий CSD-пакет с информацией по объекту.
        Task HandleIncomingCsdPacketAsync(ObjectId unitId,
                                          GeoPointCollector? collector,
                                          string packet,
                                          CsdParser[] csdParsers,
                                          Direction connectionDirection,
                                          CancellationToken ct);
    }
}
