/*
 * Composes localized status sentences for finished remote commands from a status text the caller
 * supplies, plus optional reason, progress and duration parts joined by
 * StringUtils.ConcatSentences. Completed text adds only the duration, cancelled text also adds
 * progress, and failed text adds the failure reason as well. Any part that has no data is passed
 * as an empty string.
 */
using System;
using System.Text;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    public static class RemoteCommandTextHelper
    {
        public static string GetCompletedText(RemoteCommandState state, string competedText)
        {
            string duration = GetDurationText(state);

            return GetFinishedText(competedText, string.Empty, string.Empty, duration);
        }

        public static string GetCancelledText(RemoteCommandState state, string cancelledText)
        {
            string progress = GetProgressText(state);
            string duration = GetDurationText(state);
            return GetFinishedText(cancelledText, string.Empty, progress, duration);
        }

        public static string GetFailedText(RemoteCommandState state, string failedText)
        {
            string failedReason = string.IsNullOrEmpty(state.FailedReason)
                ? string.Empty
                : string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_Reason), state.FailedReason);

            string progress = GetProgressText(state);
            string duration = GetDurationText(state);

            return GetFinishedText(failedText, failedReason, progress, duration);
        }

        private static string GetFinishedText(string statusText, string failedReasonText, string progressText, string durationText)
        {
            return StringUtils.ConcatSentences(
                statusText,
                failedReasonText,
                progressText,
                durationText);
        }

        public static string GetProgressText(RemoteCommandState state)
        {
            // Progress is formatted with the percent specifier, so 0.25 becomes 25.00 with a
            // culture-dependent percent sign. A null Progress gives an empty string and no
            // caption.
            string progress = state.Progress.HasValue ? state.Progress.Value.ToString("P") : string.Empty;
            return string.IsNullOrEmpty(progress) ? string.Empty : string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_RemoteCommand_Progress), progress);
        }

        private static string GetDurationText(RemoteCommandState state)
        {
            // Both timestamps are needed; if either one is missing, the duration part is dropped.
            // Otherwise finish minus start, for example 10:00:00 to 10:02:30, gives a span of two
            // and a half minutes for TextHelper to format.
            if (!state.StartTime.HasValue || !state.FinishTime.HasValue)
                return string.Empty;

            TimeSpan duration = state.FinishTime.Value - state.StartTime.Value;

            return TextHelper.GetDurationText(duration);
        }
    }
}
