/*
 * Specializes the generic two-list editor for INotification items by supplying three localized
 * captions and a comparer. Everything beyond these overrides comes from
 * ListToListEditorBase<INotification>.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

/// <summary>
/// Assign-between-two-lists editor for notifications, sorted by unit number.
/// </summary>
public class NotificationsEditor : ListToListEditorBase<INotification>
{
  public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_AssignNotifications);
  public override string LeftListCaption => GTLocalizer.GetString(GTStringId.Caption_NotAssignedNotifications);
  public override string RightListCaption => GTLocalizer.GetString(GTStringId.Caption_AssignedNotifications);
  
  /// <summary>
  /// Each read of this property creates a new NotificationsComparer instance.
  /// </summary>
  protected override IComparer Comparer => new NotificationsComparer();
}
