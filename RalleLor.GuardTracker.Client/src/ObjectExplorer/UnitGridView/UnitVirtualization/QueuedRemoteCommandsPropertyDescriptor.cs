/*
 * Supplies the "QueuedRemoteCommands" unit grid column, whose value is a
 * VirtualQueuedRemoteCommandList built from the unit's data in the client's object manager. Lists
 * are created lazily on first request and kept per unit Id, so repeated reads for a unit return
 * the same instance. UnsubscribeEvents lets the owner release the event subscriptions of every
 * list created so far.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class QueuedRemoteCommandsPropertyDescriptor : UnitPropertyDescriptorBase<VirtualQueuedRemoteCommandList>
    {
        /// <summary>
        /// Cache keyed by unit Id. Entries are added on first access and are never removed in this
        /// class.
        /// </summary>
        private readonly Dictionary<ObjectId, VirtualQueuedRemoteCommandList> values = new Dictionary<ObjectId, VirtualQueuedRemoteCommandList>();

        public QueuedRemoteCommandsPropertyDescriptor()
            : base("QueuedRemoteCommands")
        {
        }

        /// <summary>
        /// Only detaches events on the cached lists; the dictionary keeps its entries, so a later
        /// GetValueCore for a known Id returns that same list.
        /// </summary>
        public void UnsubscribeEvents()
        {
            foreach (var unit in values)
                unit.Value.UnsubscribeEvents();
        }

        protected override VirtualQueuedRemoteCommandList GetValueCore(IUnit item)
        {
            VirtualQueuedRemoteCommandList value;

            // The lookup uses Id, so two IUnit objects with equal Ids share one list, built from
            // whichever was requested first.
            if (!values.TryGetValue(item.Id, out value))
            {
                var u = GTClient.Instance.ObjectManager.GetUnitData(item);

                value = new VirtualQueuedRemoteCommandList(u);
                values.Add(item.Id, value);
            }

            return value;
        }
    }
}
