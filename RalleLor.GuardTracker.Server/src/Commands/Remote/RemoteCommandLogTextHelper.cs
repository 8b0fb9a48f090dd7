/*
 * Builds localized log texts for the stages of a remote command: running, queued, queued again,
 * dequeued, completed, cancelled and failed. Each public method looks up the localized caption for
 * its stage and passes it with the command to one shared formatter. That formatter combines the
 * command's description with the caption. For completed, cancelled and failed, the combined text
 * is then passed with the command state to RemoteCommandTextHelper, which returns the final text.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Server.Commands.Remote
{
    internal static class RemoteCommandLogTextHelper
    {
        public static string GetCommandRunningText( RemoteCommand command )
        {
            return GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Running));
        }

        public static string GetCommandQueuedText(RemoteCommand command)
        {
            return GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Queued));
        }

        public static string GetCommandQueuedAgainText(RemoteCommand command)
        {
            return GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_QueuedAgain));
        }

        public static string GetCommandCompletedText(RemoteCommand command, RemoteCommandState state)
        {
            // The returned text already contains the command description, so the state helper
            // receives it as its base action text.
            string actionText = GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Completed));

            return RemoteCommandTextHelper.GetCompletedText(state, actionText);
        }
        
        public static string GetCommandCancelledText(RemoteCommand command, RemoteCommandState state)
        {
            string actionText = GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Cancelled));

            return RemoteCommandTextHelper.GetCancelledText(state, actionText);
        }

        public static string GetCommandDequeuedText(RemoteCommand command)
        {
            return GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Dequeued));
        }

        public static string GetCommandFailedText(RemoteCommand command, RemoteCommandState state)
        {
            string actionText = GetCommandTextCore(command, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_Failed));

            return RemoteCommandTextHelper.GetFailedText(state, actionText);
        }

        /// <summary>
        /// The localized format receives the description as argument {0} and the caption as {1}, so
        /// each translation positions them through those indices.
        /// </summary>
        private static string GetCommandTextCore(RemoteCommand command, string actionText)
        {
            string description = RemoteCommandDescriptionProvider.GetDescription(command);
            return string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_RemoteCommandAction), description, actionText);
        }
    }
}
