/*
 * Backs the unit grid with IUnit rows and, through the DevExpress relation interfaces, with
 * per-unit detail lists. The populated constructor subscribes to GTClient.Instance callback and
 * map events. Unit events raise a change for the single matching row, while map events raise a
 * change for the whole list. Relation descriptors are fields that also appear in the column list,
 * so their cached per-unit lists are the same objects as column or detail. UnsubscribeEvents must
 * run before the list is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using DevExpress.Data;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class VirtualUnitList : VirtualListBase<IUnit>, IRelationListEx
    {
        /// <summary>
        /// Kept as fields because they cache one detail list per unit Id. The same instance must
        /// serve GetItemPropertiesCore, the relation methods and UnsubscribeEvents, or the caches
        /// would split.
        /// </summary>
        private readonly InputsPropertyDescriptor inputsPropertyDescriptor = new InputsPropertyDescriptor();
        private readonly OutputsPropertyDescriptor outputsPropertyDescriptor = new OutputsPropertyDescriptor();
        private readonly PartitionsPropertyDescriptior partitionsPropertyDescriptior = new PartitionsPropertyDescriptior();
        private readonly QueuedRemoteCommandsPropertyDescriptor queuedRemoteCommandsPropertyDescriptor = new QueuedRemoteCommandsPropertyDescriptor();

        private readonly FailedRemoteCommandsPropertyDescriptor failedRemoteCommandsPropertyDescriptor = new FailedRemoteCommandsPropertyDescriptor();
            
        /// <summary>
        /// Offered as relations only when the device's features report DeviceInfo, or
        /// UpdateConfiguration for the configuration descriptor.
        /// </summary>
        private readonly DeviceInfoPropertyDescriptor deviceInfoPropertyDescriptor = new DeviceInfoPropertyDescriptor();
        private readonly ConfigurationInfoPropertyDescriptor configurationInfoPropertyDescriptor = new ConfigurationInfoPropertyDescriptor();

        /// <summary>
        /// Offered as the last relation of every valid row and also added as a column.
        /// </summary>
        private readonly ResponsiblesPropertyDescriptor responsiblesPropertyDescriptor = new ResponsiblesPropertyDescriptor();

        /// <summary>
        /// An empty list with no event subscriptions, so no unit or map event ever reaches it.
        /// </summary>
        public VirtualUnitList()
            : base(new IUnit[0])
        {
        }

        /// <summary>
        /// The event sources hold delegates to this list's handlers, so the list stays reachable
        /// until UnsubscribeEvents removes them.
        /// </summary>
        public VirtualUnitList(IList<IUnit> units)
            : base(units)
        {
            GTClient.Instance.UnitCallback.UnitChanged += OnUnitChanged;
            GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged += OnUnitAlarmsChanged;
            GTClient.Instance.UnitCallback.RelayConnectionChanged += OnRelayConnectionChanged;

            GTClient.Instance.ModemPoolCallback.UnitCsdConnectionChanged += OnUnitCsdConnectionChanged;
            GTClient.Instance.TcpServerCallback.UnitTcpConnectionChanged += OnUnitTcpConnectionChanged;
            GTClient.Instance.ModbusNetPoolCallback.UnitModbusConnectionChanged += OnUnitModbusConnectionChanged;

            // Command changes only re-raise the unit's row here. The per-unit command lists held
            // by the descriptors are detached separately in UnsubscribeEvents.
            GTClient.Instance.RemoteCommandCallback.QueuedRemoteCommandsChanged += OnQueuedRemoteCommandsChanged;
            GTClient.Instance.RemoteCommandCallback.FailedRemoteCommandsChanged += OnFailedRemoteCommandsChanged;

            GTClient.Instance.RemoteCommandCallback.RemoteCommandChanged += OnRemoteCommandChanged;

            // These subscriptions go through the main form, so GTClient.Instance.MainForm and its
            // Maps must already exist when a populated list is created.
            GTClient.Instance.MainForm.Maps.SelectedMapChanged += OnSelectedMapChanged;
            GTClient.Instance.MainForm.Maps.MapItemListChanged += OnMapItemListChanged;
        }

        /// <summary>
        /// Detaches exactly the handlers the second constructor attached, then has the caching
        /// descriptors detach their per-unit lists.
        /// </summary>
        public void UnsubscribeEvents()
        {
            GTClient.Instance.UnitCallback.UnitChanged -= OnUnitChanged;
            GTClient.Instance.UnitAlarmCallback.UnitAlarmsChanged -= OnUnitAlarmsChanged;
            GTClient.Instance.UnitCallback.RelayConnectionChanged -= OnRelayConnectionChanged;
            
            GTClient.Instance.ModemPoolCallback.UnitCsdConnectionChanged -= OnUnitCsdConnectionChanged;
            GTClient.Instance.TcpServerCallback.UnitTcpConnectionChanged -= OnUnitTcpConnectionChanged;
            GTClient.Instance.ModbusNetPoolCallback.UnitModbusConnectionChanged -= OnUnitModbusConnectionChanged;

            GTClient.Instance.RemoteCommandCallback.QueuedRemoteCommandsChanged -= OnQueuedRemoteCommandsChanged;
            GTClient.Instance.RemoteCommandCallback.FailedRemoteCommandsChanged -= OnFailedRemoteCommandsChanged;
            
            GTClient.Instance.RemoteCommandCallback.RemoteCommandChanged -= OnRemoteCommandChanged;

            GTClient.Instance.MainForm.Maps.SelectedMapChanged -= OnSelectedMapChanged;
            GTClient.Instance.MainForm.Maps.MapItemListChanged -= OnMapItemListChanged;

            // Only lists already created by a GetValue call sit in the descriptor caches, so units
            // whose details were never opened have nothing to detach.
            inputsPropertyDescriptor.UnsubscribeEvents();
            outputsPropertyDescriptor.UnsubscribeEvents();
            partitionsPropertyDescriptior.UnsubscribeEvents();
            deviceInfoPropertyDescriptor.UnsubscribeEvents();
            configurationInfoPropertyDescriptor.UnsubscribeEvents();
            queuedRemoteCommandsPropertyDescriptor.UnsubscribeEvents();
            failedRemoteCommandsPropertyDescriptor.UnsubscribeEvents();
        }

        /// <summary>
        /// Defines the columns in a fixed order: 26 named descriptors, then 16 input-state and 7
        /// output-state descriptors, for 49 in total. Caching descriptors are added as the shared
        /// field instances; the rest are created anew on every call.
        /// </summary>
        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
            list.Add(new NumberPropertyDescriptor());
            list.Add(new VisualUnitTypePropertyDescriptor());
            list.Add(new NamePropertyDescriptor());
            list.Add(new InputsStatePropertyDescriptor());
            list.Add(new BalansPropertyDescriptor());
            list.Add(new ArmPropertyDescriptor());
            list.Add(new AutotrackingPropertyDescriptor());
            list.Add(new RegistratorPropertyDescriptor());
            list.Add(new InputsAlarmsAndAlarmCallsPropertyDescriptor());
            list.Add(new TestVoiceCallFailAlarmPropertyDescriptor());
            list.Add(new ExternalPowerAlarmsPropertyDescriptor());
            list.Add(new BatteryAlarmsPropertyDescriptor());
            list.Add(new GeoReceiverAlarmPropertyDescriptor());
            list.Add(new CaseOpenAlarmsPropertyDescriptor());
            list.Add(inputsPropertyDescriptor);
            list.Add(outputsPropertyDescriptor);
            list.Add(partitionsPropertyDescriptior);
            list.Add(new ExistsOnSelectedMapPropertyDescriptor());
            list.Add(queuedRemoteCommandsPropertyDescriptor);
            list.Add(failedRemoteCommandsPropertyDescriptor);
            list.Add(new AutopollPropertyDescriptor());
            list.Add(new ConnectionPropertyDescriptor());
            list.Add(deviceInfoPropertyDescriptor);
            list.Add(configurationInfoPropertyDescriptor);
            list.Add(responsiblesPropertyDescriptor);
            list.Add(new RemoteCommandsStatePropertyDescriptor());
			
            // Indices run from 1 to 16 inclusive, so the first input-state descriptor gets 1, not
            // 0. The output loop does the same from 1 to 7.
            for (var index = 1; index <= 16; index++)
            {
                list.Add(new InputNStatePropertyDescriptor(index));
            }

            for (var index = 1; index <= 7; index++)
            {
                list.Add(new OutputNStatePropertyDescriptor(index));
            }
        }

        /// <summary>
        /// Each unit-level handler turns the event's UnitId into a single-row change. Events for
        /// units not in this list are dropped in RaiseItemChanged.
        /// </summary>
        private void OnUnitChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnUnitAlarmsChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnRelayConnectionChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnUnitCsdConnectionChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnUnitTcpConnectionChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnUnitModbusConnectionChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnQueuedRemoteCommandsChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        private void OnFailedRemoteCommandsChanged(object sender, UnitEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        /// <summary>
        /// Remote-command events use their own args type but are handled the same way, through the
        /// unit Id they carry.
        /// </summary>
        private void OnRemoteCommandChanged(object sender, RemoteCommandEventArgs e)
        {
            RaiseItemChanged(e.UnitId);
        }

        /// <summary>
        /// Map events carry no unit Id, so every row is treated as changed rather than a single
        /// index.
        /// </summary>
        private void OnSelectedMapChanged(object sender, EventArgs e)
        {
            RaiseListChanged();
        }

        private void OnMapItemListChanged(object sender, MapEventArgs e)
        {
            RaiseListChanged();
        }

        /// <summary>
        /// Linear scan comparing Ids with ==, returning the first matching position or -1, so every
        /// unit event costs time proportional to the row count. Example: with rows whose Ids are A,
        /// B, C, looking up C gives 2 and looking up D gives -1.
        /// </summary>
        private int IndexOf(ObjectId unitId)
        {
            for (int index = 0, listCount = InnerList.Count; index < listCount; index++)
            {
                if (InnerList[index].Id == unitId)
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Translates a unit Id into a row index. The base. qualifier selects the base class's
        /// index-based RaiseItemChanged rather than this Id-based method.
        /// </summary>
        private void RaiseItemChanged(ObjectId unitId)
        {
            int index = IndexOf(unitId);
            // A unit that is not in this list gives -1, and nothing is raised.
            if (index >= 0)
            {
                base.RaiseItemChanged(index);
            }
        }

        /// <summary>
        /// Builds one row's relation descriptors from its device features, so the count and the
        /// meaning of each relation index vary by row. Inputs, outputs, queued and failed commands
        /// and responsibles are always present. Partitions, device info and configuration info
        /// depend on features, giving 5 to 8 entries.
        /// </summary>
        private IList<PropertyDescriptor> GetRelationPropertyDescriptors(int index)
        {
            List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();

            // Any invalid row index, including int.MinValue, yields an empty list, which
            // GetRelationCount reports as 0 and IsMasterRowEmpty as empty.
            if (index == int.MinValue || index < 0 || index >= InnerList.Count)
            {
                return propertyDescriptors;
            }

            IUnit unit = InnerList[index];
            propertyDescriptors.Add(inputsPropertyDescriptor);
            propertyDescriptors.Add(outputsPropertyDescriptor);

            // Example: a device with DeviceInfo but neither Partitions nor UpdateConfiguration
            // gets inputs, outputs, queued, failed, device info, responsibles. There relation
            // index 2 means queued commands and 4 means device info.
            if (unit.Device.GetFeatures().Partitions)
            {
                propertyDescriptors.Add(partitionsPropertyDescriptior);
            }

            propertyDescriptors.Add(queuedRemoteCommandsPropertyDescriptor);
            propertyDescriptors.Add(failedRemoteCommandsPropertyDescriptor);

            if (unit.Device.GetFeatures().DeviceInfo)
            {
                propertyDescriptors.Add(deviceInfoPropertyDescriptor);
            }

            if (unit.Device.GetFeatures().UpdateConfiguration)
            {
                propertyDescriptors.Add(configurationInfoPropertyDescriptor);
            }
            
            propertyDescriptors.Add(responsiblesPropertyDescriptor);
            return propertyDescriptors;
        }

        /// <summary>
        /// Rebuilds the row's list on every call and picks one descriptor by relationIndex. In the
        /// example above, relationIndex 6 or 7 falls beyond the six entries and gives null.
        /// </summary>
        private PropertyDescriptor GetRelationPropertyDescriptor(int index, int relationIndex)
        {
            IList<PropertyDescriptor> propertyDescriptors = GetRelationPropertyDescriptors(index);
            // This catches any relationIndex between the row's own count and the fixed
            // RelationCount of 8, as well as negative ones.
            if (propertyDescriptors == null || relationIndex < 0 || relationIndex >= propertyDescriptors.Count)
            {
                return null;
            }
            return propertyDescriptors[relationIndex];
        }

        /// <summary>
        /// 8 matches the largest list GetRelationPropertyDescriptors can build, when all three
        /// optional features are present.
        /// </summary>
        private int GetMaxRelationsCount()
        {
            return 8;
        }

        #region IRelationListEx members

        /// <summary>
        /// Per-row count, which may be below the fixed RelationCount, and 0 for an invalid row
        /// index.
        /// </summary>
        int IRelationListEx.GetRelationCount(int index)
        {
            return GetRelationPropertyDescriptors(index).Count;
        }

        /// <summary>
        /// Every relation reports an empty display name, whatever the indices.
        /// </summary>
        string IRelationListEx.GetRelationDisplayName(int index, int relationIndex)
        {
            return String.Empty;
        }

        #endregion

        #region IRelationList members

        /// <summary>
        /// Reads the detail list through the descriptor's GetValue for the row's unit. Returns null
        /// when there is no descriptor or the value is not an IList. InnerList[index] is only
        /// evaluated after a descriptor was found, which already proves the row index valid.
        /// </summary>
        IList IRelationList.GetDetailList(int index, int relationIndex)
        {
            PropertyDescriptor propertyDescriptor = GetRelationPropertyDescriptor(index, relationIndex);
            return propertyDescriptor == null ? null : propertyDescriptor.GetValue(InnerList[index]) as IList;
        }

        /// <summary>
        /// Returns the descriptor's Name for that row and relation, or an empty string when either
        /// index is out of range.
        /// </summary>
        string IRelationList.GetRelationName(int index, int relationIndex)
        {
            PropertyDescriptor propertyDescriptor = GetRelationPropertyDescriptor(index, relationIndex);
            return propertyDescriptor == null ? String.Empty : propertyDescriptor.Name;
        }

        /// <summary>
        /// Ignores relationIndex and only checks whether the row has any relation. Valid rows
        /// always have at least five, so only an invalid row index counts as empty.
        /// </summary>
        bool IRelationList.IsMasterRowEmpty(int index, int relationIndex)
        {
            return GetRelationPropertyDescriptors(index).Count == 0;
        }

        /// <summary>
        /// A fixed upper bound shared by all rows; the actual per-row count comes from
        /// GetRelationCount.
        /// </summary>
        int IRelationList.RelationCount
        {
            get { return GetMaxRelationsCount(); }
        }

        #endregion
    }
}
