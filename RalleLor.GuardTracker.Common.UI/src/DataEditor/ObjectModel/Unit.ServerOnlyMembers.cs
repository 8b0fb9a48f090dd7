using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	/// <summary>
	/// The IUnit members the editor model keeps no element type for: responsibles, notifications
	/// and modems are edited only in server sessions, so the lists here are null.
	/// </summary>
	public abstract partial class Unit
	{
		IElementList<IResponsible> IUnit.EditorResponsibles => null;

		IResponsible[] IUnit.Responsibles { get; set; }

		IElementList<INotification> IUnit.Notifications => null;

		IModem[] IUnit.Modems { get; set; }
	}
}
