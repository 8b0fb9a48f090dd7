using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    /// <summary>
    /// Задача получения и установки нового значения внутреннего времени контроллера.
    /// </summary>
    internal class SyncTimeTask : ExternalTask<SyncTimeCommand>
    {
        /// <summary>
        /// The GET response must end with a carriage return after the two trailing characters; the
        /// SET pattern does not require it.
        /// </summary>
        private static readonly Regex getTimeResponseValidationRegex = new Regex(@"^(?<packet>TIME=[0-3][0-9]\.[0-1][0-9]\.[0-9][0-9]\.[0-2][0-9]:[0-5][0-9]..)\r");
        private static readonly Regex setTimeResponseValidationRegex = new Regex(@"^(?<packet>TIME=[0-3][0-9]\.[0-1][0-9]\.[0-9][0-9]\.[0-2][0-9]:[0-5][0-9]..)");

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="commandData">Команда.</param>
        /// <param name="modem">Модем.</param>
        public SyncTimeTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        /// <summary>
        /// This task runs only through DoActionCsdCoreAsync, so the packet builders are never
        /// expected to be called.
        /// </summary>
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
        /// Выполняет действие асинхронно через CSD-канал.
        /// Описание протокола и правил обработки в ТЗ этапа до реализации гибридной задачи.
        /// </summary>
        /// <param name="ct">Токен отмены.</param>
        protected override async System.Threading.Tasks.Task<bool> DoActionCsdCoreAsync(CancellationToken ct)
        {
            // Получение разницы между временем сервера и устройства.
            TimeSpan? timeShift = await RequestTimeShiftAsync(Modem, ct);
            // Null means every attempt failed or the link dropped, and the whole task is reported
            // as failed.
            if (timeShift == null)
                return false;

            // Установка нового времени устройства.
            if (timeShift != TimeSpan.Zero)
                return await SetNewUnitTimeAsync(Modem, ct);

            // Временная зона устройства соответствует временной зоне сервера.
            return true;
        }

        /// <summary>
        /// Получает разницу между временем сервера и устройства.
        /// </summary>
        /// <param name="modem">Модем.</param>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>Разница между временем сервера и устройства. Null, если произошла ошибка.</returns>
        private async System.Threading.Tasks.Task<TimeSpan?> RequestTimeShiftAsync(ITaskModem modem, CancellationToken ct)
        {
            var validator = new RegexBasePrimaryValidator(null, getTimeResponseValidationRegex, true);
            string packet = WrapCsdDataLegacy("GETTIME", true);

            // At most three requests are made, and the loop stops early once the CSD link is
            // offline.
            for (int errorsCount = 0; errorsCount < 3; errorsCount++)
            {
                if (!CsdOnline)
                {
                    break;
                }

                // Время сервера и примерное время устройства.
                DateTime now = DateTime.Now;
                // Seconds are dropped because the device reports its time only to the minute, so
                // the two values compare at the same precision.
                var localTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

                // Отправка запроса устройству.
                var result = await modem.SendDataAsync(packet, validator, ct);

                // Обработка ответа.
                if (result.Item1)
                {
                    int index = result.Item2.IndexOf("=");
                    if (index < 0)
                    {
                        // A reply without "=" ends the retries at once instead of resending.
                        break;
                    }

                    // Math.Min keeps Substring in range when "=" is the last character; that
                    // one-character result then fails to parse and the next attempt is made.
                    string data = result.Item2.Substring(Math.Min(result.Item2.Length - 1, index + 1));
                    DateTime unitTime;
                    // A reply that passes the regex can still hold an impossible date such as
                    // 31.02; that counts as a failed attempt and is retried.
                    if (DateTime.TryParseExact(data, "dd.MM.yy.HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out unitTime))
                        return unitTime - localTime;
                }
            } // for (int errorsCount = 0; errorsCount < 3; errorsCount++)

            return null;
        }

        /// <summary>
        /// Отправляет на устройство время сервера как новое время устройства.
        /// </summary>
        /// <param name="modem">Модем.</param>
        /// <param name="ct">Токен отмены.</param>
        /// <returns>Если true, то операция завершилась успешно.</returns>
        private async System.Threading.Tasks.Task<bool> SetNewUnitTimeAsync(ITaskModem modem, CancellationToken ct)
        {
            // A fresh validator is built for each call; the third argument differs from the GET
            // validator, matching the lack of a trailing carriage return in its regex.
            var validator = new RegexBasePrimaryValidator(null, setTimeResponseValidationRegex, false);

            int errorsCount = 0;
            while (errorsCount < 3 && CsdOnline)
            {
                // Текущее время сервера.
                DateTime unitTime = DateTime.Now;
                string command = string.Format("SETTIME={0:00}.{1:00}.{2:00}.{3:00}:{4:00}",
                    unitTime.Day,
                    unitTime.Month,
                    unitTime.Year - 2000, // Диапазон поддерживаемых дат: 2000 - 2099 годы.
                    unitTime.Hour,
                    unitTime.Minute);

                string packet = WrapCsdDataLegacy(command, true);

                var result = await modem.SendDataAsync(packet, validator, ct);

                // Время успешно установлено.
                if (result.Item1)
                    return true;

                errorsCount++;
            } // while (errorsCount < 3 && CsdOnline)

            return false;
        }
    }
}
