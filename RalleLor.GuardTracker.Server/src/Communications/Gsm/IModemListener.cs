/*
 * Callbacks the modem manager raises toward the server core. Plain state-change notices are
 * synchronous and return nothing. SMS, voice-test, incoming-call and CSD-packet notices are
 * asynchronous and take a CancellationToken, so the implementer may do slow work there.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Parsing;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
    // Слушатель событий менеджера модемов.
    internal interface IModemListener
    {
        void OnModemStateChanged(ObjectId modemId);                                                             // Изменилось состояние модема.

        void OnModemFsmStateChanged(Modem modem);                                                               // Изменилось внутреннее состояние модема.

        void OnUnitCsdConnectionChanged(ObjectId unitId);                                                       // Изменилось состояние GSM CSD соединения у объекта.

        Task OnModemSmsReceivedAsync(IncomingSms sms, CancellationToken ct);                                    // Получено SMS-сообщение.

        Task OnModemTestVoiceCallEndedAsync(ObjectId unitId, bool success, CancellationToken ct);               // Окончена тестовая голосовая проверка.

        /// <summary>
        /// The result is nullable, so an implementation may return null instead of an internal task
        /// description for the call.
        /// </summary>
        Task<InternalTaskInfo?> OnModemCallReceivedAsync(ObjectId modemId, CallInfo callInfo, CancellationToken ct);  // Получен входящий звонок.

        /// <summary>
        /// Here the geo-point collector may be null, whereas ITaskModem.OnCsdPacketReceivedAsync
        /// requires one.
        /// </summary>
        Task OnModemCsdPacketReceivedAsync(ObjectId unitId,                                                     // Получен CSD пакет.
                                           GeoPointCollector? geoPointCollector,
                                           string packet,
                                           CsdParser[] csdParsers,
                                           Common.ObjectModel.Direction connectionDirection,
                                           CancellationToken ct);
    }
}
