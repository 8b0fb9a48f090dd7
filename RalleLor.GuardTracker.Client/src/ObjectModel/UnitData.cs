/*
 * Holds client-side data kept beside an IUnit: its queued and failed remote commands, its alarms,
 * and its connection flags for CSD, TCP, relay and Modbus. LoadCommands refills the command lists,
 * and lookups search them by command id. Alarm storage and ordering are handed to an
 * OrderedAlarmList built for the same unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Client.UnitAlarms;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectModel
{
    public class UnitData : IUnitData
    {
        #region Fields

        private readonly IUnit _unit;

        /// <summary>
        /// Alarms exposes this list's InnerList, so alarm order is whatever OrderedAlarmList
        /// maintains.
        /// </summary>
        private readonly OrderedAlarmList _alarmList;

        /// <summary>
        /// QueuedCommands and FailedCommands return these same list instances, so changes made
        /// through those properties alter the unit's data directly.
        /// </summary>
        private readonly List<RemoteCommandData> _queuedCommands = new List<RemoteCommandData>();
        private readonly List<RemoteCommandData> _failedCommands = new List<RemoteCommandData>();

        #endregion

        #region Constructor

        public UnitData(IUnit unit)
        {
            _unit = unit;
            _alarmList = new OrderedAlarmList(unit);
        }

        public List<RemoteCommandData> QueuedCommands
        {
            get { return _queuedCommands; }
        }

        public List<RemoteCommandData> FailedCommands
        {
            get { return _failedCommands; }
        }

        public IReadOnlyList<IAlarm> Alarms
        {
            get { return _alarmList.InnerList; }
        }

        #endregion

        #region Public Members

        public IUnit Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Searches only the queued list and returns null when no command has this id.
        /// </summary>
        public RemoteCommandData GetQueuedCommandData(CommandId commandId)
        {
            return QueuedCommands.FirstOrDefault(commandData => commandData.Command.Id == commandId);
        }

        /// <summary>
        /// The failed list is searched first, so an id present in both lists resolves to its failed
        /// entry; null if neither holds it.
        /// </summary>
        public RemoteCommandData GetCommandData(CommandId commandId)
        {
            RemoteCommandData commandData = FailedCommands.FirstOrDefault(item => item.Command.Id == commandId);

            if (commandData == null)
                commandData = QueuedCommands.FirstOrDefault(item => item.Command.Id == commandId);

            return commandData;
        }

        public Direction? CsdConnected { get; set; }

        public bool TcpConnected { get; set; }
        public DateTime? TcpConnectTime { get; set; }

        public bool RelayConnected { get; set; }
        public string RelayUsername { get; set; }
        public string RelayPassword { get; set; }

        public bool ConnectedByModbus { get; set; }

        public void LoadCommands(RemoteCommandInfo[] commandInfoItems, bool queued)
        {
            // True selects the queued list and false the failed one; the other list is left as it
            // was.
            List<RemoteCommandData> destination = queued ? _queuedCommands : _failedCommands;

            // Clearing comes before the null or empty check, so passing null or an empty array
            // empties the chosen list.
            destination.Clear();

            if (MiscUtils.IsArrayNullOrEmpty(commandInfoItems))
                return;

            // Each info becomes a new RemoteCommandData from its command and state, in input
            // order.
            RemoteCommandData[] loadedCommands =
                commandInfoItems.Select(
                    commandInfo => new RemoteCommandData(commandInfo.Command, commandInfo.State)).ToArray();

            destination.AddRange(loadedCommands);
        }

        public void LoadAlarms(IAlarm[] alarms)
        {
            _alarmList.Load(alarms);
        }

        /// <summary>
        /// Where the alarm lands in the list is decided by OrderedAlarmList.InsertAlarm.
        /// </summary>
        public void AddAlarm(IAlarm alarm)
        {
            _alarmList.InsertAlarm(alarm);
        }

        #endregion
    }
}
