/*
 * Turns remote command state and command data into localized grid text. GetStateText picks a
 * formatter by state machine stage and, for finished commands, by finish status; each formatter
 * starts from a localized caption and lets RemoteCommandTextHelper or StringUtils add detail.
 * GetRemoteCommandDescriptionWithResponsible adds the responsible's caption looked up in the
 * client's object manager.
 */
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  internal static class RemoteCommandHelper
  {
    #region Public methods

    public static string GetStateText(RemoteCommandState state)
    {
      // A null state gives empty text instead of an exception.
      if (state == null)
        return string.Empty;

      // Only Queued, Executed and Finished are handled; any other stage, or a finish status other
      // than Completed, Cancelled or Failed, throws InternalException.
      switch (state.FsmState)
      {
        case RemoteCommandFsmState.Queued:
          return GetQueuedText(state);
        case RemoteCommandFsmState.Executed:
          return GetExecutedText(state);
        case RemoteCommandFsmState.Finished:
          switch (state.FinishStatus)
          {
            case FinishStatus.Completed:
              return GetCompletedText(state);
            case FinishStatus.Cancelled:
              return GetCancelledText(state);
            case FinishStatus.Failed:
              return GetFailedText(state);
            default:
              throw new InternalException();
          }
        default:
          throw new InternalException();
      }
    }

    /// <summary>
    /// Возвращает описание удаленной команды дополненное <see cref="IResponsible"/>.
    /// </summary>
    /// <param name="command">Команда.</param>
    /// <returns>Описание</returns>
    public static string GetRemoteCommandDescriptionWithResponsible(RemoteCommand command)
    {
      // Получаем описание
      string result = RemoteCommandDescriptionProvider.GetDescription(command);

      // Получаем по Responsible получаем из базы клиента
      IResponsible responsible = GTClient.Instance.ObjectManager.GetResponsibleById(command.ResponsibleId);
      // An unknown responsible id, or a null or empty caption, leaves the plain description; e.g.
      // description "Arm" with caption "Guard A" gives "Arm (Guard A)".
      if (responsible != null)
      {
        string caption = responsible.GetCaption();
        if (!string.IsNullOrEmpty(caption))
          result = $"{result} ({caption})";
      }

      return result;
    }

    #endregion

    #region Private methods

    private static string GetQueuedText(RemoteCommandState state)
    {
      // The state is not consulted; every queued command shows the same waiting caption.
      return GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Waiting);
    }

    private static string GetExecutedText(RemoteCommandState state)
    {
      string statusText = string.Empty;
      // Cancelling takes priority over Executing for the status word.
      if (state.Cancelling)
        statusText = GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Cancelling);
      else
        statusText = GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Executing);
      // When offline an empty string fills the online slot; the three parts go to ConcatSentences
      // in the order status, online, progress.
      string onlineStatusText = state.Online ? GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Online) : string.Empty;
      string progressText = RemoteCommandTextHelper.GetProgressText(state);

      return StringUtils.ConcatSentences(statusText, onlineStatusText, progressText);
    }

    private static string GetCompletedText(RemoteCommandState state)
    {
      string text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Completed);
      // Completed, cancelled and failed share one pattern: the localized caption and the state go
      // to RemoteCommandTextHelper, which builds the final text.
      return RemoteCommandTextHelper.GetCompletedText(state, text);
    }

    private static string GetCancelledText(RemoteCommandState state)
    {
      string text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Cancelled);
      return RemoteCommandTextHelper.GetCancelledText(state, text);
    }

    private static string GetFailedText(RemoteCommandState state)
    {
      string text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommandState_Failed);
      return RemoteCommandTextHelper.GetFailedText(state, text);
    }

    #endregion
  }
}
