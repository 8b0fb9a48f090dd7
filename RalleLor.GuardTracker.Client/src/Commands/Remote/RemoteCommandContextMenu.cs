/*
 * Right-click menu for one remote command. Each time it opens, it rebuilds its items from the
 * unit's current lists: cancel actions for a queued command, and re-execute or delete actions for
 * a failed one. A command on neither list gets an empty menu. Each item sends one request to the
 * server through ConnectionManager.InvokeCall and does not edit the local lists itself.
 */
using System;
using DevExpress.Utils.Menu;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.Commands.Remote
{
    class RemoteCommandContextMenu : DXPopupMenu
    {
        #region Fields

        /// <summary>
        /// The command the menu acts on; its UnitId and Id identify the target in every server
        /// request.
        /// </summary>
        private readonly RemoteCommandData commandData;

        /// <summary>
        /// The items are created once with their captions and handlers, then added or left out on
        /// each popup.
        /// </summary>
        private readonly DXMenuItem cancelCommandItem;
        private readonly DXMenuItem cancelAllCommandsItem;
        private readonly DXMenuItem executeCommandItem;
        private readonly DXMenuItem deleteCommandItem;
        private readonly DXMenuItem deleteAllCommandsItem;

        #endregion
        
        #region Constructors

        public RemoteCommandContextMenu(RemoteCommandData commandData)
        {
            this.commandData = commandData;

            this.cancelCommandItem = new DXMenuItem(GTLocalizer.GetString(GTStringId.Caption_MenuCmd_CancelCommand), this.OnCancelCommand);
            this.cancelAllCommandsItem = new DXMenuItem(GTLocalizer.GetString(GTStringId.Caption_MenuCmd_CancelAllCommands), this.OnCancelAllCommands);
            
            this.executeCommandItem = new DXMenuItem(GTLocalizer.GetString(GTStringId.Caption_MenuCmd_ExecuteCommand), this.OnExecuteCommand);
            this.deleteCommandItem = new DXMenuItem(GTLocalizer.GetString(GTStringId.Caption_MenuCmd_DeleteCommand), this.OnDeleteCommand);
            this.deleteAllCommandsItem = new DXMenuItem(GTLocalizer.GetString(GTStringId.Caption_MenuCmd_DeleteAllCommands), this.OnDeleteAllCommands);

            this.BeforePopup += new EventHandler(this.OnBeforePopup);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clearing first is required: the items are reused, and without the clear they would pile
        /// up with each opening. Membership is checked against the live lists, so the menu matches
        /// the command's current status.
        /// </summary>
        private void OnBeforePopup(object sender, EventArgs e)
        {
            this.Items.Clear();

            UnitData unitData =  GTClient.Instance.ObjectManager.GetUnitData(this.commandData.Command.UnitId);

            if(unitData.QueuedCommands.Contains(this.commandData)) 
            {
                this.Items.Add(this.cancelCommandItem);
                // Cancel-all is offered only when another queued command exists; with a single one
                // it would duplicate cancel.
                if(unitData.QueuedCommands.Count > 1)
                {
                    this.cancelAllCommandsItem.BeginGroup = true;
                    this.Items.Add(this.cancelAllCommandsItem);
                }
            }
            else if(unitData.FailedCommands.Contains(this.commandData)) 
            {
                this.Items.Add(this.executeCommandItem);

                // BeginGroup starts a new group for the delete items, apart from re-execute.
                this.deleteCommandItem.BeginGroup = true;
                this.Items.Add(this.deleteCommandItem);
                // Delete-all appears only when more than one failed command exists, for the same
                // reason as cancel-all.
                if(unitData.FailedCommands.Count > 1) this.Items.Add(this.deleteAllCommandsItem);
            }
        }

        private void OnCancelCommand(object sender, EventArgs e)
        {
            // Cancels only this command; the unit id is sent too, because the server call takes
            // both ids.
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.CancelQueuedRemoteCommand(this.commandData.Command.UnitId, this.commandData.Command.Id));
        }

        private void OnCancelAllCommands(object sender, EventArgs e)
        {
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.CancelAllQueuedRemoteCommands(this.commandData.Command.UnitId));
        }

        private void OnExecuteCommand(object sender, EventArgs e)
        {
            // Asks the server to run the failed command again, identified by its unit and command
            // ids.
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.ExecuteFailedRemoteCommandAgain(this.commandData.Command.UnitId, this.commandData.Command.Id));
        }

        private void OnDeleteCommand(object sender, EventArgs e)
        {
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.RemoveFailedRemoteCommand(this.commandData.Command.UnitId, this.commandData.Command.Id));
        }

        private void OnDeleteAllCommands(object sender, EventArgs e)
        {
            // Removes every failed command of this unit, not just the one the menu was opened for.
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.RemoteCommandService.RemoveAllFailedRemoteCommands(this.commandData.Command.UnitId));
        }

        #endregion
    }
}
