/*
 * Gathers alarm texts and writes each as an AlarmReset log record for one unit. Collect stores the
 * text from GetPartText, skipping empty ones, and LogResult writes the stored texts through
 * FormatString and then clears them. Subclasses supply FormatString. Empty yields empty text, so
 * nothing is ever logged.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Logging;
using DevExpress.Xpo;

namespace RalleLor.GuardTracker.Server.UnitSynchronization
{
    /// <summary>
    /// Контракт для логики логгирования принятия сигнала тревоги/восстановления
    /// </summary>
    internal abstract class ResetAlarmLogger
    {
        /// <summary>
        /// Built through the private parameterless constructor, so its session and unit stay null.
        /// Because its texts are always empty, its LogResult returns at once.
        /// </summary>
        public static readonly ResetAlarmLoggerEmpty Empty = new ResetAlarmLoggerEmpty();

        #region class ResetAlarmLoggerEmpty

        // ReSharper disable once ClassNeverInstantiated.Global
        public class ResetAlarmLoggerEmpty : ResetAlarmLogger
        {
            public ResetAlarmLoggerEmpty()
            {
            }

            protected override string GetPartText(IAlarm alarm) { return string.Empty; }

            protected override string FormatString(IElementSession session, string part) { return string.Empty; }
        }

        #endregion class ResetAlarmLoggerEmpty

        private readonly IElementSession session;
        private readonly IUnit unit;

        /// <summary>
        /// Texts stay here between Collect calls until LogResult writes and clears them.
        /// </summary>
        private readonly List<string> parts = new List<string>();

        public ResetAlarmLogger(IElementSession session, IUnit unit)
        {
            this.session = session;
            this.unit = unit;
        }

        // ReSharper disable once UnusedMember.Local
        private ResetAlarmLogger()
        {
        }

        public void Collect(IAlarm alarm)
        {
            string partText = GetPartText(alarm);
            // Null or empty texts are dropped. Duplicate texts are kept and logged separately.
            if (!string.IsNullOrEmpty(partText))
                parts.Add(partText);
        }

        public void LogResult()
        {
            if (MiscUtils.IsListNullOrEmpty(parts))
                return;

            // Writes one record per text, in the order collected, with no responsible, direction
            // or transport.
            foreach (string currentPart in parts)
                LogHelper.AddRecord(session, unit, (IResponsible)null, default(Direction?), default(Transport?),
                                    FormatString(session, currentPart), RecordType.AlarmReset);
            // Clearing lets the same logger collect a new batch. If AddRecord throws, the texts
            // remain.
            parts.Clear();
        }

        #region private

        protected abstract string FormatString(IElementSession session, string part);

        protected virtual string GetPartText(IAlarm alarm) { return TextHelper.GetAlarmText(alarm); }

        #endregion private
    }
}
