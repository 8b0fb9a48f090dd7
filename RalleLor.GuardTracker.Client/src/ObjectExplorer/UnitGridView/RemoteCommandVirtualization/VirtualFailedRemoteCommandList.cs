using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  /// <summary>
  /// Failed commands of one unit; reloads the whole list when that unit's failed set changes.
  /// </summary>
  internal class VirtualFailedRemoteCommandList : VirtualRemoteCommandList
  {
    #region Constructor

    /// <summary>
    /// Создает виртуальный список очереди неудачных удаленных команд.
    /// </summary>
    public VirtualFailedRemoteCommandList()
    {
    }

    /// <summary>
    /// Создает виртуальный список очереди неудачных удаленных команд.
    /// </summary>
    /// <param name="unitData">Данные объекта.</param>
    public VirtualFailedRemoteCommandList(UnitData unitData)
      : base(unitData.Unit.Id, unitData.FailedCommands)
    {
      // Подписываемся на события
      GTClient.Instance.RemoteCommandCallback.FailedRemoteCommandsChanged += OnFailedRemoteCommandsChanged;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Отписывает события.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      // Отписываемся от событий
      base.UnsubscribeEvents();
      GTClient.Instance.RemoteCommandCallback.FailedRemoteCommandsChanged -= OnFailedRemoteCommandsChanged;
    }

    #endregion

    #region Event handler

    /// <summary>
    /// Events arrive for every unit; only this unit's changes trigger a reload.
    /// </summary>
    private void OnFailedRemoteCommandsChanged(object sender, UnitEventArgs e)
    {
      if (e.UnitId == UnitId)
        RaiseListChanged();
    }

    #endregion
  }
}
