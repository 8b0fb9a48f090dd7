/*
 * Holds in-memory state for one unit on the server. The unit id and mobile number are fixed. Two
 * command lists, queued and failed, can change, along with the relay connection fields. Callers
 * add and remove commands on the lists directly, and the Find methods search them by command id.
 */
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.ObjectModel
{
    internal class UnitData
    {
        #region Fields
        private readonly ObjectId unitId;
        private readonly string mobileNumber;
        /// <summary>
        /// Both lists are created once and are readonly. The properties return these same instances
        /// rather than copies, so changes made by callers are visible to every holder.
        /// </summary>
        private readonly List<RemoteCommandData> queuedCommands = new List<RemoteCommandData>();
        private readonly List<RemoteCommandData> failedCommands = new List<RemoteCommandData>();
        #endregion

        #region Constructors
        public UnitData(ObjectId unitId, string mobileNumber)
        {
            this.unitId = unitId;
            this.mobileNumber = mobileNumber;
        }
        #endregion

        #region Properties
        public ObjectId UnitId
        {
            get { return unitId; }
        }

        public string MobileNumber
        {
            get { return mobileNumber; }
        }

        public List<RemoteCommandData> QueuedCommands
        {
            get { return queuedCommands; }
        }

        public List<RemoteCommandData> FailedCommands
        {
            get { return failedCommands; }
        }

        /// <summary>
        /// The relay fields are plain settable values; nothing here checks them against each other.
        /// </summary>
        public bool RelayConnected { get; set; }

        public string RelayUsername { get; set; }

        public string RelayPassword { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns the first entry whose Command.Id matches, or null. With duplicate ids, later
        /// entries are never found.
        /// </summary>
        public RemoteCommandData FindQueuedCommandData(CommandId commandId)
        {
            return QueuedCommands.FirstOrDefault(data => data.Command.Id == commandId);
        }

        public RemoteCommandData FindFailedCommandData(CommandId commandId)
        {
            return FailedCommands.FirstOrDefault(data => data.Command.Id == commandId);
        }
        #endregion
    }
}
