/*
 * Supplies a nested configuration-info list for each unit, creating it on first request from the
 * unit's device and caching it by unit id.
 */
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ConfigurationInfoVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using System.Collections.Generic;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class ConfigurationInfoPropertyDescriptor : UnitPropertyDescriptorBase<VirtualConfigurationInfoList>
	{
		/// <summary>
		/// Holds one cached list per unit id; entries are never removed here, so each list lasts as
		/// long as this descriptor.
		/// </summary>
		private readonly Dictionary<ObjectId, VirtualConfigurationInfoList> values = new Dictionary<ObjectId, VirtualConfigurationInfoList>();

		public ConfigurationInfoPropertyDescriptor() : base("ConfigurationInfo")
		{ }

		/// <summary>
		/// Lets each cached list drop its own subscriptions before this descriptor is discarded.
		/// </summary>
		public void UnsubscribeEvents()
		{
			foreach (var virtualConfigurationInfoList in values)
				virtualConfigurationInfoList.Value.UnsubscribeEvents();
		}
		protected override VirtualConfigurationInfoList GetValueCore(IUnit item)
		{
			VirtualConfigurationInfoList values;
			// Example: the first read for unit A builds a list from A's device, and the next read
			// returns that same instance.
			if (!this.values.TryGetValue(item.Id, out values))
			{
				values = new VirtualConfigurationInfoList(item.Device);
				this.values.Add(item.Id, values);
			}

			return values;
		}

	}
}
