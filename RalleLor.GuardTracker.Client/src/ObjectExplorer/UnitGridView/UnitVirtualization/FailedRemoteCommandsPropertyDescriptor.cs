/*
 * Provides the "FailedRemoteCommands" value of a unit row as a VirtualFailedRemoteCommandList,
 * built once per unit Id and reused after that. Each list is made from the unit's UnitData,
 * fetched from the client's object manager. UnsubscribeEvents passes the call on to every cached
 * list so their handlers can be released when the grid is torn down.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class FailedRemoteCommandsPropertyDescriptor : UnitPropertyDescriptorBase<VirtualFailedRemoteCommandList>
    {
        /// <summary>
        /// Cache keyed by unit Id. Nothing in this class removes entries, so a list lives as long
        /// as the descriptor does.
        /// </summary>
        private readonly Dictionary<ObjectId, VirtualFailedRemoteCommandList> values = new Dictionary<ObjectId, VirtualFailedRemoteCommandList>();

        public FailedRemoteCommandsPropertyDescriptor()
            : base("FailedRemoteCommands")
        {
        }

        public void UnsubscribeEvents()
        {
            foreach (var cacheItem in values)
            {
                cacheItem.Value.UnsubscribeEvents();
            }
        }

        protected override VirtualFailedRemoteCommandList GetValueCore(IUnit item)
        {
            // On a repeat Id the cached list is returned unchanged, so Add is only reached for a
            // new key.
            if (!values.TryGetValue(item.Id, out var unitList))
            {
                UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(item);
                unitList = new VirtualFailedRemoteCommandList(unitData);
                values.Add(item.Id, unitList);
            }
            return unitList;
        }
    }
}
