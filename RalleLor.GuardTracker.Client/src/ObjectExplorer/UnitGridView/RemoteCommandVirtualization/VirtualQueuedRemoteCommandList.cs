using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  /// <summary>
  /// Queued commands of one unit; adds a whole-list refresh when that unit's queue changes.
  /// </summary>
  internal class VirtualQueuedRemoteCommandList : VirtualRemoteCommandList
  {
    #region Constructor

    /// <summary>
    /// Создает виртуальный список очереди удаленных команд.
    /// </summary>
    public VirtualQueuedRemoteCommandList()
    {
    }

    /// <summary>
    /// Создает виртуальный список очереди удаленных команд.
    /// </summary>
    /// <param name="unitData">Данные объекта.</param>
    public VirtualQueuedRemoteCommandList(UnitData unitData) : base(unitData.Unit.Id, unitData.QueuedCommands)
    {
      // Подписываемся на события
      GTClient.Instance.RemoteCommandCallback.QueuedRemoteCommandsChanged += OnQueuedRemoteCommandsChanged;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Отписывает события.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      // Base runs first so the per-command subscription is always dropped as well.
      base.UnsubscribeEvents();

      // Отписываемся от событий
      GTClient.Instance.RemoteCommandCallback.QueuedRemoteCommandsChanged -= OnQueuedRemoteCommandsChanged;
    }

    #endregion

    #region Событие OnQueuedRemoteCommandsChanged

    /// <summary>
    /// Events arrive for every unit; only this unit's queue triggers a full reload.
    /// </summary>
    private void OnQueuedRemoteCommandsChanged(object sender, UnitEventArgs e)
    {
      if (e.UnitId == UnitId)
        RaiseListChanged();
    }

    #endregion
  }
}
