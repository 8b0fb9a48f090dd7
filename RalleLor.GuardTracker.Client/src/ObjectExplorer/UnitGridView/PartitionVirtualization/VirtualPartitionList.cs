/*
 * Presents one device's partitions as a virtual grid list with four columns, and refreshes on unit
 * changes and on unit alarm changes so the arm and alarm cells stay current.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectModel;

using System.Collections.Generic;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal class VirtualPartitionList : VirtualListBase<IPartition>
	{
		/// <summary>
		/// Holds no partitions and subscribes to no events.
		/// </summary>
		public VirtualPartitionList() : base(new IPartition[0])
		{
		}

		/// <summary>
		/// Subscribes to two client events; UnsubscribeEvents must remove both when the list is
		/// dropped.
		/// </summary>
		public VirtualPartitionList(IDevice device) : base(device.Partitions)
		{
			GTClient.Instance.UnitCallback.UnitChanged += OnUnitChanged;
			GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged += OnUnitAlarmsChanged;
		}

		public void UnsubscribeEvents()
		{
			GTClient.Instance.UnitCallback.UnitChanged -= OnUnitChanged;
			GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged -= OnUnitAlarmsChanged;
		}

		public override void GetItemPropertiesCore(List<System.ComponentModel.PropertyDescriptor> list)
		{
			list.Add(new NumberPropertyDescriptor());
			list.Add(new NamePropertyDescriptor());
			list.Add(new ArmPropertyDescriptor());
			list.Add(new PartitionAlarmsPropertyDescriptor());
		}

		private void OnUnitChanged(object sender, UnitEventArgs e)
		{
			RaiseListChanged();
		}

		/// <summary>
		/// The alarms column reads its data through UnitAlarmHelper, so alarm changes get their own
		/// refresh; either event refreshes the whole list.
		/// </summary>
		private void OnUnitAlarmsChanged(object sender, UnitEventArgs e)
		{
			RaiseListChanged();
		}
	}
}
