namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	/// <summary>
	/// A list that the session tells when one of its elements changed or was deleted.
	/// </summary>
	public interface INotifiableList
	{
		void OnItemChanged();

		void OnItemDeleted();
	}
}
