/*
 * Provides the "Outputs" value of a unit row as a VirtualOutputList, created on first request and
 * cached by unit Id. UnsubscribeEvents forwards to every cached list so their handlers can be
 * detached together.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class OutputsPropertyDescriptor : UnitPropertyDescriptorBase<VirtualOutputList>
    {
        private readonly Dictionary<ObjectId, VirtualOutputList> values = new Dictionary<ObjectId, VirtualOutputList>();

        public OutputsPropertyDescriptor()
            : base("Outputs")
        {
        }

        public void UnsubscribeEvents()
        {
            foreach (KeyValuePair<ObjectId, VirtualOutputList> cacheItem in values)
            {
                cacheItem.Value.UnsubscribeEvents();
            }
        }

        protected override VirtualOutputList GetValueCore(IUnit item)
        {
            if (!values.TryGetValue(item.Id, out var outputList))
            {
                // This list wraps the device's Outputs collection rather than the device itself,
                // unlike the inputs and partitions lists. Later requests for the same Id reuse the
                // collection taken here.
                outputList = new VirtualOutputList(item.Device.Outputs);
                values.Add(item.Id, outputList);
            }
            return outputList;
        }
    }
}
