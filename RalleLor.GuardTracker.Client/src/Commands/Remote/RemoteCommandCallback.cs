/*
 * Receives the server's notifications about remote commands and mirrors them into the client's
 * per-unit data. Each handler passes work to ConnectionManager.ProcessCallback. Three of them
 * first query the server for the current lists or state, store the result in the unit's UnitData,
 * and only then raise the matching event, so subscribers read data that is already updated.
 * Notifications for units the client does not know are dropped without raising anything.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote
{
    /// <summary>
    /// Bridges server callbacks to client events. Listeners subscribe to the three events instead
    /// of implementing IRemoteCommandCallback themselves.
    /// </summary>
    class RemoteCommandCallback : IRemoteCommandCallback
    {
        #region Constructors

        public RemoteCommandCallback()
        {
        }

        #endregion

        #region Events

        public event EventHandler<UnitEventArgs> QueuedRemoteCommandsChanged;

        private void RaiseQueuedRemoteCommandsChanged(ObjectId unitId)
        {
            if(QueuedRemoteCommandsChanged != null) QueuedRemoteCommandsChanged(this, new UnitEventArgs(unitId));
        }

        public event EventHandler<UnitEventArgs> FailedRemoteCommandsChanged;

        private void RaiseFailedRemoteCommandsChanged(ObjectId unitId)
        {
            if(FailedRemoteCommandsChanged != null) FailedRemoteCommandsChanged(this, new UnitEventArgs(unitId));
        }

        public event EventHandler<RemoteCommandEventArgs> RemoteCommandChanged;

        private void RaiseRemoteCommandChanged(ObjectId unitId, CommandId commandId)
        {
            if(RemoteCommandChanged != null) RemoteCommandChanged(this, new RemoteCommandEventArgs(unitId, commandId));
        }

        #endregion

        #region IRemoteCommandCallback Members

        /// <summary>
        /// Refetches the unit's whole queued list. The true flag goes both to the server query and
        /// to LoadCommands, and that flag is what separates this path from the failed-list refresh.
        /// </summary>
        public void OnQueuedRemoteCommandsChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.RemoteCommandService.GetRemoteCommands(unitId, true),
                (commandInfoItems) =>
                {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if(unit == null) return;

                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    // The list is loaded before the event is raised, so handlers of
                    // QueuedRemoteCommandsChanged see the new list.
                    unitData.LoadCommands(commandInfoItems, true);
                    RaiseQueuedRemoteCommandsChanged(unitId);
                });
        }

        /// <summary>
        /// Same flow as the queued refresh, but with the false flag, so it reloads the failed list
        /// and raises FailedRemoteCommandsChanged.
        /// </summary>
        public void OnFailedRemoteCommandsChanged(ObjectId unitId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.RemoteCommandService.GetRemoteCommands(unitId, false),
                (commandInfoItems) =>
                {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if(unit == null) return;

                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    unitData.LoadCommands(commandInfoItems, false);
                    RaiseFailedRemoteCommandsChanged(unitId);
                });
        }

        /// <summary>
        /// Updates the state of one command and raises RemoteCommandChanged. It exits without an
        /// event when the server returns no state, the unit is unknown, or the command is not in
        /// the unit's queued list.
        /// </summary>
        public void OnRemoteCommandChanged(ObjectId unitId, CommandId commandId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.RemoteCommandService.GetRemoteCommandState(unitId, commandId),
                (commandState) =>
                {
                    if(commandState == null) return;

                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if(unit == null) return;

                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);

                    // The lookup searches the queued commands only, so a state change for a
                    // command that is no longer queued is ignored.
                    RemoteCommandData commandData = unitData.GetQueuedCommandData(commandId);
                    if(commandData == null) return;

                    commandData.CommandState = commandState;                    
                    RaiseRemoteCommandChanged(unitId, commandId);
                });
        }

        /// <summary>
        /// Needs no server query. If the unit and command are known locally, it only plays the
        /// failure sound, without changing data or raising an event.
        /// </summary>
        public void OnRemoteCommandFailed(ObjectId unitId, CommandId commandId)
        {
            GTClient.Instance.ConnectionManager.ProcessCallback(() =>
                {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
                    if(unit == null) return;

                    UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);

                    // The lookup uses GetCommandData instead of the queued-only lookup, so a
                    // command found on either list triggers the sound.
                    RemoteCommandData commandData = unitData.GetCommandData(commandId);
                    if(commandData == null) return;

                    SoundUtils.Play(SoundId.CommandFail);
                });
        }

        #endregion
    }
}
