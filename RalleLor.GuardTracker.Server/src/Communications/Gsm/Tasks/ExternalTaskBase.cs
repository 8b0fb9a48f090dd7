using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Builders;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
    /// <summary>
    /// Базовый класс внешней задачи.
    /// </summary>
    internal abstract class ExternalTaskBase : TaskBase, IRemoteCommandExecutor
    {
        /// <summary>
        /// Cancel can arrive from another thread while the task runs, so the flag is read and
        /// written under this lock.
        /// </summary>
        private readonly object stateLock = new object();
        private bool cancelling;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="commandData">Команда.</param>
        /// <param name="modem">Модем.</param>
        public ExternalTaskBase(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(modem)
        {
            CommandData = commandData;
        }

        /// <summary>
        /// Команда.
        /// </summary>
        public ITaskRemoteCommandData CommandData { get; private set; }

        /// <summary>
        /// Идентификатор сессии связи.
        /// </summary>
        protected override ObjectId UnitId
        {
            get { return Command.UnitId; }
        }

        /// <summary>
        /// Удалённая команда.
        /// </summary>
        public RemoteCommand Command
        {
            get { return CommandData.Command; }
        }

        /// <summary>
        /// Начинается ли отмена исполнения команды.
        /// </summary>
        protected bool Cancelling
        {
            get { lock (stateLock) return cancelling; }
            private set { lock (stateLock) cancelling = value; }
        }

        /// <summary>
        /// Направление соедниения.
        /// </summary>
        public override Direction ConnectionDirection
        {
            get { return Direction.Out; }
        }

        public override void OnModemFsmStateChanged()
        {
            base.OnModemFsmStateChanged();

            // Every modem state change is pushed to the command state, so clients see whether the
            // CSD link is currently up.
            CommandData.SetCommandStateOnline(CsdOnline);
        }

        protected override void Begin()
        {
            base.Begin();

            // Текущая команда переходит в состояние "In Progress".
            CommandData.SetCommandStateStart(CsdOnline);
        }

        /// <summary>
        /// Выполняет ядро действия.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            // The delivery transport chosen for the command decides the channel; an unknown value
            // throws.
            switch (Command.DeliveryTransport)
            {
                case Common.Transport.Sms:
                    return await DoActionSmsAsync(ct);

                case Common.Transport.Csd:
                    return await DoActionCsdAsync(ct);

                case Common.Transport.VoiceCall:
                    return await DoActionVoiceCallAsync(ct);

                default:
                    throw GuardEx.GetDefaultSwitchEnum(Command.DeliveryTransport);
            }
        }

        /// <summary>
        /// Вызывается, когда из-за ошибок внутренней логики невозможно правильно выполнить задачу.
        /// </summary>
        /// <param name="result">Результат работы задачи.</param>
        public void Finalize(TaskResult result)
        {
            // The command always gets a finish state; only Failed carries an error message, and an
            // unknown end status throws before any state is set.
            FinishStatus endedStatus = FinishStatus.Ok;
            string errorMessage = null;
            switch (result.EndStatus)
            {
                case TaskEndStatus.Ok:
                    endedStatus = FinishStatus.Ok;
                    break;
                case TaskEndStatus.Failed:
                    endedStatus = FinishStatus.Failed;
                    errorMessage = result.FailedReason;
                    break;
                case TaskEndStatus.Cancelled:
                    endedStatus = FinishStatus.Cancelled;
                    break;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(result.EndStatus);
            }
            CommandData.SetCommandStateFinish(endedStatus, errorMessage);
        }

        /// <summary>
        /// Возвращает валидатор для встревоженных пакетов, отправленых с исходного контроллера.
        /// </summary>
        /// <returns>Валидатор.</returns>
        protected virtual IPrimaryValidator GetDefaultPrimaryValidator()
        {
            // Список парсеров для валидации с учетом устройства.
            Parser[] parsers = GetCsdParsers();
            // The validator accepts only responses that the parsers compatible with this device's
            // features can parse.
            return ParseHelper.GetCompatiblePrimaryValidator(parsers, Unit.Device.GetFeatures());
        }

        /// <summary>
        /// Выполняет действие через CSD-канал.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>Результат выполнения задачи.</returns>
        private async Task<TaskResult> DoActionCsdAsync(CancellationToken ct)
        {
            // Устанавливаем соединение.
            if (!await ConnectCsdAsync(ct))
                return TaskResult.GetFailed(Common.Localization.GTLocalizer.GetString(Common.Localization.GTStringId.Phrase_ModemFailedReason_CsdConnectFailed));

            // The CSD link is dropped even if the action throws or is cancelled, so a held call is
            // not left open.
            try
            {
                // Выполняем действие.
                return await DoActionCsdCoreAsync(ct) ?
                    TaskResult.GetSuccess() :
                    TaskResult.GetFailed(Common.Localization.GTLocalizer.GetString(Common.Localization.GTStringId.Phrase_ModemFailedReason_CsdExchangeFailed));
            }
            finally
            {
                // Разрываем соединение.
                await DisconnectCsdAsync(ct);
            }
        }

        /// <summary>
        /// Выполняет действия без установки и разрыва CSD-соединения.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>True, если действия выполнены успешно.</returns>
        protected virtual async Task<bool> DoActionCsdCoreAsync(CancellationToken ct)
        {
            string packet;
            // The legacy protocol takes priority when the device supports both; a device with
            // neither throws InternalException.
            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.CsdLegacy))
                packet = CreateCsdPacketLegacy();
            else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.CsdBinary))
                packet = CreateCsdPacketBinary();
            else
                throw new InternalException();

            // Up to three sends; once CSD drops, the method returns false without further tries.
            for (int errorsCount = 0; errorsCount < 3; errorsCount++)
            {
                if (!CsdOnline)
                    return false;

                // A new validator is requested on each attempt.
                var result = await Modem.SendDataAsync(packet, GetDefaultPrimaryValidator(), ct);

                if (result.Item1)
                {
                    // Обработка пакета ответа.
                    await HandleIncomingCsdPacketAsync(result.Item2, ct);
                    // Success is reported after the first valid reply has been handled; no further
                    // attempts are made.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Создает пакет для отправки по CSD устаревшего формата.
        /// </summary>
        /// <returns>Пакет.</returns>
        private string CreateCsdPacketLegacy()
        {
            bool checksum;
            string data = GetCsdDataLegacy(out checksum);
            return WrapCsdDataLegacy(data, checksum);
        }

        /// <summary>
        /// Создает пакет для отправки по CSD.
        /// </summary>
        /// <returns>Пакет.</returns>
        private string CreateCsdPacketBinary()
        {
            byte[] data = GetCsdDataBinary();
            return WrapCsdDataBinary(data);
        }

        /// <summary>
        /// Выполняет действие через SMS-канал.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>Результат выполнения задачи.</returns>
        private async Task<TaskResult> DoActionSmsAsync(CancellationToken ct)
        {
            string pdu = string.Empty;
            // Legacy SMS takes priority when both formats are supported, and only the legacy PDU
            // carries the device SMS password.
            if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.SmsLegacy))
            {
                var content = GetSmsDataLegacy();
                pdu = CreatePduLegacy(Unit.Device.MobileNumber, Unit.Device.SmsPassword, content);
            }
            else if (Unit.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.SmsBinary))
            {
                byte[] content = GetSmsDataBinary();
                pdu = CreatePduBinary(Unit.Device.MobileNumber, content);
            }
            else
                throw new InternalException();

            return await Modem.SendSmsAsync(pdu, ct) ?
                TaskResult.GetSuccess() :
                TaskResult.GetFailed(Common.Localization.GTLocalizer.GetString(Common.Localization.GTStringId.Phrase_ModemFailedReason_SmsSendFailed));
        }

        /// <summary>
        /// Возвращает данные для отправки через CSD.
        /// </summary>
        /// <param name="checksum">Необходимо ли использовать контрольную сумму в ответе.</param>
        /// <returns>Данные.</returns>
        protected abstract string GetCsdDataLegacy(out bool checksum);

        /// <summary>
        /// Возвращает данные для отправки через CSD.
        /// </summary>
        /// <returns>Данные.</returns>
        protected abstract byte[] GetCsdDataBinary();

        /// <summary>
        /// Выполняет действие через голосовой вызов.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>Результат выполнения задачи.</returns>
        protected virtual Task<TaskResult> DoActionVoiceCallAsync(CancellationToken ct)
        {
            // Tasks that support voice delivery must override this; the default throws
            // InternalException.
            throw new InternalException();
        }

        /// <summary>
        /// Обрабатывает результат тестового звонка.
        /// </summary>
        /// <param name="success">Если true, то вызов прошел успешно.</param>
        /// <param name="ct">Токен отмены.</param>
        protected Task HandleTestVoiceCallResultAsync(bool success, CancellationToken ct)
        {
            return Modem.OnTestVoiceCallEndedAsync(UnitId, success, ct);
        }

        /// <summary>
        /// Возвращает данные для отправки через SMS канал.
        /// </summary>
        /// <returns>Данные.</returns>
        protected abstract string GetSmsDataLegacy();

        /// <summary>
        /// Возвращает данные для отправки через SMS канал.
        /// </summary>
        /// <returns>Данные.</returns>
        protected abstract byte[] GetSmsDataBinary();

        /// <summary>
        /// Отменяет исполнение команды.
        /// </summary>
        void IRemoteCommandExecutor.Cancel()
        {
            // The flag is set before the command state changes so that code reading Cancelling
            // sees it no later than clients see "Cancelling...".
            Cancelling = true;

            // Переводит команду в состояние "Cancelling...".
            CommandData.SetCommandStateCancelling();
        }
    }
}
