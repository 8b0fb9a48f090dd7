/*
 * Provides the "Inputs" value of a unit row as a VirtualInputList, built from the unit's device on
 * first request and cached by unit Id. UnsubscribeEvents forwards to each cached list, so only
 * lists that were actually requested are released.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class InputsPropertyDescriptor : UnitPropertyDescriptorBase<VirtualInputList>
    {
        private readonly Dictionary<ObjectId, VirtualInputList> values = new Dictionary<ObjectId, VirtualInputList>();

        public InputsPropertyDescriptor()
            : base("Inputs")
        {
        }

        public void UnsubscribeEvents()
        {
            foreach (KeyValuePair<ObjectId, VirtualInputList> cacheItem in values)
            {
                cacheItem.Value.UnsubscribeEvents();
            }
        }

        protected override VirtualInputList GetValueCore(IUnit item)
        {
            // A unit seen again by Id gets the same list, still bound to the device of the first
            // request.
            if (!values.TryGetValue(item.Id, out var inputList))
            {
                inputList = new VirtualInputList(item.Device);
                values.Add(item.Id, inputList);
            }
            return inputList;
        }
    }
}
