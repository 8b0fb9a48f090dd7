/*
 * Runs a test voice call to the unit; every SMS and CSD data builder throws InternalException, so
 * only the voice-call transport works. DoActionVoiceCallAsync makes up to three attempts, calling
 * the unit's mobile number only while the modem state machine is Normal. It hands the outcome to
 * the modem and always returns a successful task result, whether or not a call got through.
 */
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    /// <summary>
    /// Задача выполнения тестового вызова на устройство.
    /// </summary>
    internal class TestVoiceCallTask : ExternalTask<TestVoiceCallCommand>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="commandData">Команда.</param>
        /// <param name="modem">Модем.</param>
        public TestVoiceCallTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        protected override string GetCsdDataLegacy(out bool checksum)
        {
            throw new InternalException();
        }

        protected override byte[] GetCsdDataBinary()
        {
            throw new InternalException();
        }

        protected override string GetSmsDataLegacy()
        {
            throw new InternalException();
        }

        protected override byte[] GetSmsDataBinary()
        {
            throw new InternalException();
        }

        /// <summary>
        /// Выполняет действие.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        protected override async Task<TaskResult> DoActionVoiceCallAsync(CancellationToken ct)
        {
            bool success = false;

            // Every pass counts as an attempt, even when the modem is not Normal and no call is
            // placed. Three such passes end the loop with success false.
            for (int errorsCount = 0; errorsCount < 3; errorsCount++)
            {
                // Если был разрыв соединения, то повторяем попытку.
                if (Modem.FsmState == ModemFsmState.Normal)
                {
                    // Звонок через критичный метод модема.
                    if (await Modem.TestVoiceCallAsync(Unit.Device.MobileNumber, ct))
                    {
                        // Звонок завершён успешно.
                        success = true;
                        break;
                    }
                }
            }

            // A failed call is reported to the modem here rather than as a failed task result.
            await HandleTestVoiceCallResultAsync(success, ct);

            return TaskResult.GetSuccess();
        }
    }
}
