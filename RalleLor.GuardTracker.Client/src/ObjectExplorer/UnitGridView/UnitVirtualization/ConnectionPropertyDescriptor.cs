using DevExpress.Utils;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	/// <summary>
	/// Column "Connection": both the value and the tooltip come from UnitHelper.
	/// </summary>
	internal class ConnectionPropertyDescriptor: UnitPropertyDescriptorBase<ConnectionType>
	{
		public ConnectionPropertyDescriptor() : base("Connection")
		{ }

		protected override ConnectionType GetValueCore(IUnit item)
		{
			return UnitHelper.GetConnectionValue(item);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetConnectionToolTip(item);
		}
	}
}
