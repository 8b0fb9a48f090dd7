/*
 * Provides the "Partitions" value of a unit row as a VirtualPartitionList, built from the unit's
 * device on first request and cached by unit Id. UnsubscribeEvents forwards to each cached list.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class PartitionsPropertyDescriptior : UnitPropertyDescriptorBase<VirtualPartitionList>
    {
        private readonly Dictionary<ObjectId, VirtualPartitionList> values = new Dictionary<ObjectId, VirtualPartitionList>();

        public PartitionsPropertyDescriptior()
            : base("Partitions")
        {
        }

        public void UnsubscribeEvents()
        {
            foreach (KeyValuePair<ObjectId, VirtualPartitionList> cacheItem in values)
            {
                cacheItem.Value.UnsubscribeEvents();
            }
        }

        protected override VirtualPartitionList GetValueCore(IUnit item)
        {
            // Repeat requests for an Id return the same instance, so a detail view and a column
            // read share one list and one set of subscriptions.
            if (!values.TryGetValue(item.Id, out var partitionList))
            {
                partitionList = new VirtualPartitionList(item.Device);
                values.Add(item.Id, partitionList);
            }
            return partitionList;
        }
    }
}
