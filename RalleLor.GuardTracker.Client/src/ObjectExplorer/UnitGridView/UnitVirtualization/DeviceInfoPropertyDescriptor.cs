/*
 * Supplies a nested device-info list for each unit, creating it on first request from the unit's
 * device and caching it by unit id.
 */
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using System.Collections.Generic;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class DeviceInfoPropertyDescriptor : UnitPropertyDescriptorBase<VirtualDeviceInfoList>
	{
		/// <summary>
		/// Holds one cached list per unit id; nothing here removes entries, so each list lasts as
		/// long as the descriptor.
		/// </summary>
		private readonly Dictionary<ObjectId, VirtualDeviceInfoList> values = new Dictionary<ObjectId, VirtualDeviceInfoList>();

		public DeviceInfoPropertyDescriptor() : base("DeviceInfo")
		{ }

		/// <summary>
		/// Lets each cached list release its own subscriptions.
		/// </summary>
		public void UnsubscribeEvents()
		{
			foreach (var virtualDeviceInfoList in values)
				virtualDeviceInfoList.Value.UnsubscribeEvents();
		}
		protected override VirtualDeviceInfoList GetValueCore(IUnit item)
		{
			VirtualDeviceInfoList values;
			// Example: the first read for unit A creates A's list, and the next read returns that
			// same list.
			if (!this.values.TryGetValue(item.Id, out values))
			{
				values = new VirtualDeviceInfoList(item.Device);
				this.values.Add(item.Id, values);
			}

			return values;
		}

	}
}
