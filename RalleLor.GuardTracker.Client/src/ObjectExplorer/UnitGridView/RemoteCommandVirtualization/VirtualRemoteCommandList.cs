using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization
{
  /// <summary>
  /// Класс, реализующий интерфейс виртуального списка для работы с очередью удаленных команд.
  /// </summary>
  internal abstract class VirtualRemoteCommandList : VirtualListBase<RemoteCommandData>
  {
    #region Fields

    /// <summary>
    /// Unit whose commands are listed; used to filter callbacks that are raised for all units.
    /// </summary>
    private readonly ObjectId unitId;

    #endregion

    #region Constructor

    /// <summary>
    /// Создает виртуальный список очереди удаленных команд.
    /// </summary>
    public VirtualRemoteCommandList() : base(new RemoteCommandData[0])
    {
    }

    /// <summary>
    /// Создает виртуальный список очереди удаленных команд.
    /// </summary>
    public VirtualRemoteCommandList(ObjectId unitId, IList<RemoteCommandData> commands)
      : base(commands)
    {
      // Both constructors in subclasses must call UnsubscribeEvents on disposal, or the global
      // callback keeps this list alive.
      this.unitId = unitId;

      // Подписываемся на события
      GTClient.Instance.RemoteCommandCallback.RemoteCommandChanged += OnRemoteCommandChanged;
    }

    #endregion

    #region Protected members

    /// <summary>
    /// Возвращает идентификатор объекта.
    /// </summary>
    protected ObjectId UnitId
    {
      get { return unitId; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Отписывает события.
    /// </summary>
    public virtual void UnsubscribeEvents()
    {
      // Отписываемся от событий
      GTClient.Instance.RemoteCommandCallback.RemoteCommandChanged -= OnRemoteCommandChanged;
    }

    /// <summary>
    /// Возвращает доступные свойства объекта.
    /// </summary>
    /// <param name="list">Список со свойствами объекта.</param>
    public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
    {
      // The order added here is the default column order.
      list.Add(new RemoteCommandStatePropertyDescriptor());
      list.Add(new TransportPropertyDescriptor());
      list.Add(new DescriptionPropertyDescriptor());
    }

    #endregion

    #region Member functions

    /// <summary>
    /// A single command changed: only its row is redrawn, not the whole list.
    /// </summary>
    private void OnRemoteCommandChanged(object sender, RemoteCommandEventArgs e)
    {
      if (e.UnitId != unitId)
        return;

      // Linear search by command id; the result is -1 when the command is no longer in this list.
      int index = IndexOf(e.CommandId);
      if (index >= 0)
        RaiseItemChanged(index);
    }

    private int IndexOf(CommandId commandId)
    {
      for (int i = 0; i < InnerList.Count; i++)
      {
        if (InnerList[i].Command.Id == commandId)
          return i;
      }

      return -1;
    }

    #endregion
  }
}
