/*
 * Builds a DevExpress popup menu of actions for one or more monitored units. It clears and
 * rebuilds the menu each time it is about to open, so every item reflects the units' current
 * state, device features, license and user rights. Each Create method returns an item or null, and
 * AddMenuItem drops null items and turns a pending separator flag into the BeginGroup of the next
 * item actually added. Handlers either pass a remote command type to the command builder for the
 * supporting units, make per-unit server calls through the client connection manager, or act on
 * the main form's maps, explorer and data editor. Most handlers re-run their filter at click time
 * and act only on the units that still qualify.
 */
using DevExpress.Utils.Menu;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Maps.LoadTrack;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.UnitAlarms;
using RalleLor.GuardTracker.Client.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Relay;
using System.Linq;
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Client
{
    partial class UnitContextMenu : DXPopupMenu
    {
        /// <summary>
        /// The selection the menu acts on. Every filter in GetUnits works on this array, and the
        /// items that need a single unit read only its first element.
        /// </summary>
        private readonly IUnit[] units;
        /// <summary>
        /// True only when the menu is built through the single-unit constructor. An array holding
        /// one unit still leaves it false, so single-unit items stay hidden for that caller.
        /// </summary>
        private readonly bool isUnary;
        /// <summary>
        /// Pending separator flag: it is set before a group, consumed by the first non-null item
        /// added, then cleared. If every item of a group is null, the flag carries over to the next
        /// group, so an empty group adds no extra separator.
        /// </summary>
        private bool beginGroup = false;

        public UnitContextMenu(IUnit[] units)
        {
            this.units = units;

            // Building the items on BeforePopup rather than once here means the feature, alarm,
            // autopoll and connection checks are evaluated each time the menu opens.
            BeforePopup += UnitContextMenu_BeforePopup;
        }

        /// <summary>
        /// Chains to the array constructor so the BeforePopup handler is attached, then marks the
        /// menu as single-unit.
        /// </summary>
        public UnitContextMenu(IUnit unit) : this(new IUnit[] { unit })
        {
            isUnary = true;
        }

        /// <summary>
        /// Read at every rebuild; while false the three map items are never created, so the caller
        /// must set it before the menu opens.
        /// </summary>
        public bool MapMenuEnabled { get; set; }

        private void UnitContextMenu_BeforePopup(object sender, EventArgs e)
        {
            // Rebuilding here keeps the item list in step with changes made since the menu was
            // last shown.
            CreateMenu();
        }

        private void CreateMenu()
        {
            // Clearing first is required because the same instance can open many times; without it
            // items would pile up on each popup.
            Items.Clear();
            AddMenuItem(CreateCopyImeiForLicenseMenuItem());
            beginGroup = true;
            AddMenuItem(CreateArmMenuItem());
            AddMenuItem(CreateDisarmMenuItem());
            AddMenuItem(CreateArmDisarmPartitionsMenuItem());
            beginGroup = true;
            // Remote command group: each item appears when at least one selected unit's device
            // supports its command.
            AddMenuItem(CreateRequestStateMenuItem());
            AddMenuItem(CreateRadioSilenceMenuItem());
            AddMenuItem(CreateTestVoiceCallMenuItem());
            AddMenuItem(CreateControlOutputsMenuItem());
            AddMenuItem(CreateLockInputsMenuItem());
            AddMenuItem(CreateRequestInputsStateMenuItem());
            AddMenuItem(CreateSyncTimeMenuItem());
            AddMenuItem(CreateTrackingCommandsMenuItem());

            // The admin flag is re-read on each rebuild, so firmware and configuration items
            // follow the current user's rights.
            if (GTClient.Instance.LoggedOnUser.AdminRights)
            {
                beginGroup = true;
                AddMenuItem(CreateUpdateFirmwareMenuItem());
                AddMenuItem(CreateDownloadConfigurationMenuItem());
                AddMenuItem(CreateUpdateConfigurationMenuItem());
                AddMenuItem(CreateRequestConfiguratorAccessMenuItem());
                AddMenuItem(CreateOpenConfiguratorMenuItem());
            }

            beginGroup = true;
            AddMenuItem(CreateResetAllAlarmsMenuItem());
            AddMenuItem(CreateResetInputsAlarmsAndAlarmCallsMenuItem());
            AddMenuItem(CreateResetTestVoiceCallFailAlarmsMenuItem());
            AddMenuItem(CreateResetExternalPowerAlarmsMenuItem());
            AddMenuItem(CreateResetBatteryAlarmsMenuItem());
            AddMenuItem(CreateResetGeoReceiverAlarmsMenuItem());
            AddMenuItem(CreateResetCaseOpenAlarmsMenuItem());

            beginGroup = true;
            AddMenuItem(CreateEnableAutopollMenuItem());
            AddMenuItem(CreateDisableAutopollMenuItem());

            // Map items exist only when the caller enabled them; each one still has its own
            // visibility check.
            if (MapMenuEnabled)
            {
                beginGroup = true;
                AddMenuItem(CreateShowOnSelectedMapMenuItem());
                AddMenuItem(CreateRemoveFromSelectedMapMenuItem());
                AddMenuItem(CreateLoadTrackMenuItem());
            }

            beginGroup = true;
            AddMenuItem(CreateShowResponsiblesMenuItem());
            AddMenuItem(CreateEditMenuItem());
            AddMenuItem(CreateCloseTcpConnectionMenuItem());
        }

        /// <summary>
        /// Adds a top-level item and hands it the pending separator flag. Example: after beginGroup
        /// = true, if CreateArmMenuItem returns null and CreateDisarmMenuItem returns an item,
        /// Disarm gets the separator.
        /// </summary>
        private void AddMenuItem(DXMenuItem item)
        {
            if (item == null)
                return;

            item.BeginGroup = beginGroup;
            Items.Add(item);

            // Reset after use so only the first visible item of a group starts a new group.
            beginGroup = false;
        }

        private DXMenuItem CreateMenuItem(GTStringId stringId, EventHandler handler)
        {
            return CreateMenuItem(stringId, handler, null);
        }

        private DXMenuItem CreateMenuItem(GTStringId stringId, EventHandler handler, Image image)
        {
            // The caption is resolved through the localizer when the item is created; a null image
            // leaves the item without an icon.
            return new DXMenuItem(GTLocalizer.GetString(stringId), handler, image);
        }

        private DXSubMenuItem CreateSubMenuItem(GTStringId stringId)
        {
            return new DXSubMenuItem(GTLocalizer.GetString(stringId));
        }

        private void AddMenuItem(DXSubMenuItem parent, DXMenuItem child, RemoteCommandType commandType)
        {
            AddMenuItem(parent, child, commandType, false);
        }

        /// <summary>
        /// Adds a child to a submenu only when at least one selected unit supports the command. The
        /// separatorBefore flag is applied directly to that child, unlike the pending flag used for
        /// top-level items.
        /// </summary>
        private void AddMenuItem(DXSubMenuItem parent, DXMenuItem child, RemoteCommandType commandType, bool separatorBefore)
        {
            if (!IsRemoteCommandSupported(commandType))
                return;

            child.BeginGroup = separatorBefore;
            parent.Items.Add(child);
        }

        /// <summary>
        /// Re-filters the selection at click time, so the command reaches only units that support
        /// it. Example: with unit A supporting Arm and unit B not, the Arm item shows and only A is
        /// passed to the builder.
        /// </summary>
        private void BuildCommand(RemoteCommandType commandType)
        {
            var units = GetUnits(commandType);

            // An empty result means no selected unit supports the command, so nothing is sent.
            if (units == null || units.Length == 0)
                return;

            RemoteCommandBuilder.ExecuteCommand(commandType, units);
        }

        /// <summary>
        /// Every unit filter goes through here. It returns a new array in the selection's order,
        /// which is empty when nothing matches.
        /// </summary>
        private IUnit[] GetUnits(Func<IUnit, bool> predicate)
        {
            return units.Where(predicate).ToArray();
        }

        private IUnit[] GetUnits(RemoteCommandType commandType)
        {
            // Support is decided per unit from the features of that unit's device.
            return GetUnits(u => u.Device.GetFeatures().IsRemoteCommandSupported(commandType));
        }

        /// <summary>
        /// A unit matches when UnitAlarmHelper.ContainsAlarms accepts it for the given alarm types.
        /// </summary>
        private IUnit[] GetUnits(params AlarmType[] alarmTypes)
        {
            return GetUnits(unit => UnitAlarmHelper.ContainsAlarms(unit, alarmTypes));
        }

        /// <summary>
        /// Visibility test shared by the command items: true when at least one selected unit
        /// supports the command.
        /// </summary>
        private bool IsRemoteCommandSupported(RemoteCommandType commandType)
        {
            return GetUnits(commandType).Length > 0;
        }

        private bool IsAlarmsActive(params AlarmType[] alarmTypes)
        {
            return GetUnits(alarmTypes).Length > 0;
        }

        /// <summary>
        /// Sends one server call per unit that has the alarm type, passing the logged-on user's id,
        /// the unit id and the alarm type. Units without that alarm are skipped, and no call is
        /// made when none match.
        /// </summary>
        private void ResetAlarms(AlarmType alarmType)
        {
            var units = GetUnits(alarmType);

            if (units == null || units.Length == 0)
                return;

            Array.ForEach(units, unit => GTClient.Instance.ConnectionManager.InvokeCall((server, ct) => server.UnitAlarmService.ResetAlarms(GTClient.Instance.LoggedOnUser.Id, unit.Id, alarmType, ct)));
        }

        private DXMenuItem CreateCopyImeiForLicenseMenuItem()
        {
            // Offered only in a single-unit menu whose unit reports an invalid license; the
            // handler reads the state again when clicked.
            return isUnary && GetInvalidLicenseUnits().Length > 0 ? CreateMenuItem(GTStringId.Caption_CopyImeiForLicense, OnCopyImeiForLicense) : null;
        }

        private void OnCopyImeiForLicense(object sender, EventArgs e)
        {
            var units = GetInvalidLicenseUnits();
            
            if (units.Length == 0)
                return;

            // Takes the IMEI from the first matching unit. A null or empty value clears the
            // clipboard instead of leaving older text there.
            string imei = units[0].Device.State.InvalidLicenseImei;

            if (!string.IsNullOrEmpty(imei))
                Clipboard.SetText(imei);
            else
                Clipboard.Clear();
        }

        private IUnit[] GetInvalidLicenseUnits()
        {
            return GetUnits(unit => unit.Device.State.InvalidLicense);
        }

        private DXMenuItem CreateArmMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.Arm) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_Arm, OnArm, UnitGridViewExplorerImages.Arm) : null;
        }

        private void OnArm(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.Arm);
        }

        private DXMenuItem CreateDisarmMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.Disarm) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_Disarm, OnDisarm) : null;
        }

        private void OnDisarm(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.Disarm);
        }

        private DXMenuItem CreateArmDisarmPartitionsMenuItem()
        {
            // Partition arming appears only in a single-unit menu, and BuildCommand still filters
            // by feature support when it runs.
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.ArmDisarmPartitions) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_ArmDisarmPartitions, OnArmDisarmPartitions, UnitGridViewExplorerImages.Arm) : null;
        }

        private void OnArmDisarmPartitions(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.ArmDisarmPartitions);
        }

        private DXMenuItem CreateRequestStateMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.RequestDeviceState) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_RequestState, OnRequestState) : null;
        }

        private void OnRequestState(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RequestDeviceState);
        }

        private DXMenuItem CreateRadioSilenceMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.RadioSilence) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_RadioSilence, OnRadioSilence) : null;
        }

        private void OnRadioSilence(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RadioSilence);
        }

        private DXMenuItem CreateTestVoiceCallMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.TestVoiceCall) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_TestVoiceCall, OnTestVoiceCall) : null;
        }

        private void OnTestVoiceCall(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.TestVoiceCall);
        }

        private DXMenuItem CreateControlOutputsMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.ControlOutputs) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_ControlOutputs, OnControlOutputs) : null;
        }

        private void OnControlOutputs(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.ControlOutputs);
        }

        private DXMenuItem CreateLockInputsMenuItem()
        {
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.LockInputs) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_LockInputs, OnLockInputs) : null;
        }

        private void OnLockInputs(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.LockInputs);
        }

        private DXMenuItem CreateRequestInputsStateMenuItem()
        {
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.RequestInputsState) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_RequestInputsState, OnRequestInputsState) : null;
        }

        private void OnRequestInputsState(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RequestInputsState);
        }

        private DXMenuItem CreateSyncTimeMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.SyncTime) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_SyncTime, OnSyncTime) : null;
        }

        private void OnSyncTime(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.SyncTime);
        }

        private DXSubMenuItem CreateTrackingCommandsMenuItem()
        {
            // The tracking submenu depends on the server reporting vehicles as enabled in the
            // license. This synchronous server call runs every time the menu opens.
            if (!GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.IsVehiclesEnabled()))
                return null;

            var parent = CreateSubMenuItem(GTStringId.MenuCmd_TrackingCommands);
            // Each child is created first and then dropped by AddMenuItem when no selected unit
            // supports its command.
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_RequestLocation, OnRequestLocation), RemoteCommandType.RequestLocation);
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_RequestTrack, OnRequestTrack), RemoteCommandType.RequestTrack);
            // Passing true puts a separator before the autotracking block; the registrator block
            // gets the same treatment further down.
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_EnableAutotracking, OnEnableAutotracking, UnitGridViewExplorerImages.AutotrackingEnabled), RemoteCommandType.EnableAutotracking, true);
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_DisableAutotracking, OnDisableAutotracking), RemoteCommandType.DisableAutotracking);
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriod, OnSetAutotrackingPeriod, UnitGridViewExplorerImages.AutotrackingEnabled), RemoteCommandType.SetAutotrackingPeriod);
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_DisableRegistrator, OnDisableRegistrator), RemoteCommandType.DisableRegistrator, true);
            AddMenuItem(parent, CreateMenuItem(GTStringId.Caption_RemoteCommand_SetRegistratorPeriod, OnSetRegistratorPeriod, UnitGridViewExplorerImages.RegistratorEnabled), RemoteCommandType.SetRegistratorPeriod);
            // A submenu with no supported children returns null, so the top-level AddMenuItem
            // skips it entirely.
            return parent.Items.Count > 0 ? parent : null;
        }

        private void OnRequestLocation(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RequestLocation);
        }

        private void OnRequestTrack(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RequestTrack);
        }

        private void OnEnableAutotracking(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.EnableAutotracking);
        }

        private void OnDisableAutotracking(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.DisableAutotracking);
        }

        private void OnSetAutotrackingPeriod(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.SetAutotrackingPeriod);
        }

        private void OnSetRegistratorPeriod(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.SetRegistratorPeriod);
        }

        private void OnDisableRegistrator(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.DisableRegistrator);
        }

        private DXMenuItem CreateUpdateFirmwareMenuItem()
        {
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.UpdateFirmware) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_UpdateFirmware, OnUpdateFirmware) : null;
        }

        private void OnUpdateFirmware(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.UpdateFirmware);
        }

        private DXMenuItem CreateDownloadConfigurationMenuItem()
        {
            return IsRemoteCommandSupported(RemoteCommandType.DownloadConfiguration) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_DownloadConfiguration, OnDownloadConfiguration) : null;
        }

        private void OnDownloadConfiguration(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.DownloadConfiguration);
        }

        private DXMenuItem CreateUpdateConfigurationMenuItem()
        {
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.UpdateConfiguration) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_UpdateConfiguration, OnUpdateConfiguration) : null;
        }

        private void OnUpdateConfiguration(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.UpdateConfiguration);
        }

        private DXMenuItem CreateResetAllAlarmsMenuItem()
        {
            // Checks every defined AlarmType, so the item appears when any selected unit has any
            // alarm.
            return IsAlarmsActive(GetAllAlarmTypes()) ? CreateMenuItem(GTStringId.MenuCmd_ResetAllAlarms, OnResetAllAlarms) : null;
        }

        private void OnResetAllAlarms(object sender, EventArgs e)
        {
            // Recomputed at click time: units with no alarms are skipped, and each remaining unit
            // gets its own ResetAllAlarms call.
            var units = GetUnits(GetAllAlarmTypes());

            if (units == null || units.Length == 0)
                return;

            Array.ForEach(units, unit => GTClient.Instance.ConnectionManager.InvokeCall((server, ct) => server.UnitAlarmService.ResetAllAlarms(GTClient.Instance.LoggedOnUser.Id, unit.Id, ct)));
        }

        private AlarmType[] GetAllAlarmTypes()
        {
            // Enum.GetValues returns each defined value of the enum, so added alarm types are
            // covered without changing this list.
            return (AlarmType[])Enum.GetValues(typeof(AlarmType));
        }

        private DXMenuItem CreateResetInputsAlarmsAndAlarmCallsMenuItem()
        {
            return IsAlarmsActive(AlarmType.Input, AlarmType.AlarmCall) ? CreateMenuItem(GTStringId.Caption_ResetInputsAlarmsAndAlarmCalls, OnResetInputsAlarmsAndAlarmCalls, UnitGridViewExplorerImages.InputAlarm) : null;
        }

        /// <summary>
        /// Two separate passes. A unit with only an alarm-call alarm is skipped in the first pass
        /// and reset in the second, and a unit with both alarms gets two server calls.
        /// </summary>
        private void OnResetInputsAlarmsAndAlarmCalls(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.Input);
            ResetAlarms(AlarmType.AlarmCall);
        }

        private DXMenuItem CreateResetTestVoiceCallFailAlarmsMenuItem()
        {
            return IsAlarmsActive(AlarmType.TestVoiceCallFail) ? CreateMenuItem(GTStringId.MenuCmd_ResetTestVoiceCallFailAlarms, OnResetTestVoiceCallFailAlarms, UnitGridViewExplorerImages.TestVoiceCallFailAlarm) : null;
        }

        private void OnResetTestVoiceCallFailAlarms(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.TestVoiceCallFail);
        }

        private DXMenuItem CreateResetExternalPowerAlarmsMenuItem()
        {
            return IsAlarmsActive(AlarmType.ExternalPowerAlarm) ? CreateMenuItem(GTStringId.Caption_ResetExternalPowerAlarms, OnResetExternalPowerAlarms, UnitGridViewExplorerImages.ExternalPowerAlarm) : null;
        }

        private void OnResetExternalPowerAlarms(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.ExternalPowerAlarm);
        }

        private DXMenuItem CreateResetBatteryAlarmsMenuItem()
        {
            return IsAlarmsActive(AlarmType.BatteryAlarm, AlarmType.BatteryLowLevel1, AlarmType.BatteryLowLevel2) ? CreateMenuItem(GTStringId.Caption_ResetBatteryAlarms, OnResetBatteryAlarms, UnitGridViewExplorerImages.BatteryAlarm) : null;
        }

        /// <summary>
        /// Three passes, one per battery alarm type, each over its own filtered set of units.
        /// </summary>
        private void OnResetBatteryAlarms(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.BatteryAlarm);
            ResetAlarms(AlarmType.BatteryLowLevel1);
            ResetAlarms(AlarmType.BatteryLowLevel2);
        }

        private DXMenuItem CreateResetGeoReceiverAlarmsMenuItem()
        {
            return IsAlarmsActive(AlarmType.GeoReceiverAlarm) ? CreateMenuItem(GTStringId.MenuCmd_ResetGpsReceiverAlarms, OnResetGeoReceiverAlarms, UnitGridViewExplorerImages.GeoReceiverAlarm) : null;
        }

        private void OnResetGeoReceiverAlarms(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.GeoReceiverAlarm);
        }

        private DXMenuItem CreateResetCaseOpenAlarmsMenuItem()
        {
            return IsAlarmsActive(AlarmType.CaseOpenAlarm) ? CreateMenuItem(GTStringId.MenuCmd_ResetCaseOpenAlarms, OnResetCaseOpenAlarms, UnitGridViewExplorerImages.CaseOpenAlarm) : null;
        }

        private void OnResetCaseOpenAlarms(object sender, EventArgs e)
        {
            ResetAlarms(AlarmType.CaseOpenAlarm);
        }

        private DXMenuItem CreateEnableAutopollMenuItem()
        {
            // The enable and disable items use opposite filters, so a mixed selection shows both
            // of them.
            return GetAutopolDisabledUnits().Length > 0 ? CreateMenuItem(GTStringId.MenuCmd_EnableAutopoll, OnEnableAutopoll, UnitGridViewExplorerImages.Autopoll) : null;
        }

        private void OnEnableAutopoll(object sender, EventArgs e)
        {
            // Only units that currently have autopoll off are sent the enable call, with one
            // server call each.
            var units = GetAutopolDisabledUnits();

            foreach (var unit in units)
              GTClient.Instance.ConnectionManager.InvokeCall(server => server.UnitService.SetAutopollEnabled(unit.Id, true));
        }

        private IUnit[] GetAutopolDisabledUnits()
        {
            return GetUnits(unit => !unit.Device.State.AutopollEnabled);
        }

        private DXMenuItem CreateDisableAutopollMenuItem()
        {
            return GetAutopolEnabledUnits().Length > 0 ? CreateMenuItem(GTStringId.MenuCmd_DisableAutopoll, OnDisableAutopoll) : null;
        }

        private void OnDisableAutopoll(object sender, EventArgs e)
        {
            // Only units that currently have autopoll on are sent the disable call, with one
            // server call each.
            var units = GetAutopolEnabledUnits();

            foreach (var unit in units)
             GTClient.Instance.ConnectionManager.InvokeCall(server => server.UnitService.SetAutopollEnabled(unit.Id, false));
        }

        private IUnit[] GetAutopolEnabledUnits()
        {
            return GetUnits(unit => unit.Device.State.AutopollEnabled);
        }

        private DXMenuItem CreateShowOnSelectedMapMenuItem()
        {
            // Shown whenever a map is selected; the handler checks again because the selection may
            // change before the click.
            return GTClient.Instance.MainForm.Maps.SelectedMap != null ? CreateMenuItem(GTStringId.MenuCmd_ShowOnMap, OnShowOnSelectedMap, UnitGridViewExplorerImages.BelongsToMap) : null;
        }

        private void OnShowOnSelectedMap(object sender, EventArgs e)
        {
            if (GTClient.Instance.MainForm.Maps.SelectedMap == null)
                return;

            // Every selected unit is added and shown, with no per-unit filtering.
            foreach (var unit in units)
                GTClient.Instance.MainForm.Maps.AddToSelectedMapAndShow(unit.GetMapItem());
        }

        private DXMenuItem CreateRemoveFromSelectedMapMenuItem()
        {
            return GetAddedToSelectedMapUnits().Length > 0 ? CreateMenuItem(GTStringId.MenuCmd_RemoveFromMap, OnRemoveFromSelectedMap) : null;
        }

        private void OnRemoveFromSelectedMap(object sender, EventArgs e)
        {
            // Only units already on the selected map are removed; the list is computed again when
            // the item is clicked.
            var units = GetAddedToSelectedMapUnits();

            foreach (var unit in units)
                GTClient.Instance.MainForm.Maps.RemoveFromSelectedMap(unit.GetMapItem());
        }

        private IUnit[] GetAddedToSelectedMapUnits()
        {
            var map = GTClient.Instance.MainForm.Maps.SelectedMap;
            // With no selected map nothing can be on it, so the empty array hides the remove item.
            return map == null ? new IUnit[0] : GetUnits(unit => GTClient.Instance.MainForm.Maps.IsOnSelectedMap(unit.GetMapItem()));
        }

        private DXMenuItem CreateLoadTrackMenuItem()
        {
            return isUnary && GetUnitForLoadTrack() != null ? CreateMenuItem(GTStringId.MenuCmd_LoadTrack, OnLoadTrack) : null;
        }

        private void OnLoadTrack(object sender, EventArgs e)
        {
            var unit = GetUnitForLoadTrack();

            if (unit != null)
                TrackLoader.LoadTrcFile(unit);
        }

        private IUnit GetUnitForLoadTrack()
        {
            // Requires the vehicles license from the server and the LoadTrack feature of the first
            // unit's device; otherwise it returns null, which hides the item and stops the
            // handler.
            return GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.IsVehiclesEnabled()) && units.Length > 0 && units[0].Device.GetFeatures().LoadTrack ?
                units[0] : null;
        }

        private DXMenuItem CreateShowResponsiblesMenuItem()
        {
            return isUnary && GetUnitForShowResponsibles() != null ? CreateMenuItem(GTStringId.MenuCmd_ShowResponsibles, OnShowResponsibles) : null;
        }

        private void OnShowResponsibles(object sender, EventArgs e)
        {
            var unit = GetUnitForShowResponsibles();

            if (unit != null)
                GTClient.Instance.MainForm.Explorer.ShowResponsibles(unit.Id);
        }

        private IUnit GetUnitForShowResponsibles()
        {
            // Returns just the first selected unit; the single-unit condition is checked by the
            // menu item creator.
            return units.Length > 0 ? units[0] : null;
        }

        private DXMenuItem CreateEditMenuItem()
        {
            return isUnary && GetUnitForEdit() != null ? CreateMenuItem(GTStringId.MenuCmd_EditObject, OnEdit, MainToolBarImages.DataEditor) : null;
        }

        private void OnEdit(object sender, EventArgs e)
        {
            var unit = GetUnitForEdit();

            // The unit checks are repeated at click time, and the data editor is then opened
            // without a unit argument.
            if (unit != null)
                GTClient.Instance.MainForm.ShowDataEditor(null, false);
        }

        /// <summary>
        /// Returns the first unit only for admin users. For vehicles it also needs the server to
        /// report vehicles as enabled; other unit types skip that license call.
        /// </summary>
        private IUnit GetUnitForEdit()
        {
            if (!GTClient.Instance.LoggedOnUser.AdminRights)
                return null;
            if (units.Length == 0)
                return null;
            if (units[0].UnitType == UnitType.Vehicle && !GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.IsVehiclesEnabled()))
                return null;

            return units[0];
        }

        private DXMenuItem CreateCloseTcpConnectionMenuItem()
        {
            return GetTcpConnectedUnits().Length > 0 ? CreateMenuItem(GTStringId.Caption_CloseTcpConnection, OnCloseTcpConnection) : null;
        }

        private void OnCloseTcpConnection(object sender, EventArgs e)
        {
            // Collects the ids of TCP-connected units and closes all of them in a single server
            // call rather than one call per unit.
            var unitIds = GetTcpConnectedUnits().Select(unit => unit.Id).ToArray();

            if (unitIds.Length == 0)
                return;

            GTClient.Instance.ConnectionManager.InvokeCall(server => server.TcpServerService.CloseTcpConnection(unitIds));
        }

        private IUnit[] GetTcpConnectedUnits()
        {
            // The connection flag comes from the client's object manager data, not from the device
            // state used by the other filters.
            return GetUnits(unit => GTClient.Instance.ObjectManager.GetUnitData(unit).TcpConnected);
        }

        private DXMenuItem CreateRequestConfiguratorAccessMenuItem()
        {
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.RequestConfiguratorAccess) ? CreateMenuItem(GTStringId.Caption_RemoteCommand_RequestConfiguratorAccess, OnRequestConfiguratorAccess) : null;
        }

        private void OnRequestConfiguratorAccess(object sender, EventArgs e)
        {
            BuildCommand(RemoteCommandType.RequestConfiguratorAccess);
        }

        private DXMenuItem CreateOpenConfiguratorMenuItem()
        {
            // Needs configurator access support and GetOpenConfiguratorUnit's checks. Because
            // isUnary is tested first and short-circuits, the selection holds exactly one unit
            // when the first element is read.
            return isUnary && IsRemoteCommandSupported(RemoteCommandType.RequestConfiguratorAccess) && GetOpenConfiguratorUnit() != null ? CreateMenuItem(GTStringId.Caption_RemoteCommand_OpenConfigurator, OnOpenConfigurator) : null;
        }

        private void OnOpenConfigurator(object sender, EventArgs e)
        {
            var unit = GetOpenConfiguratorUnit();

            if (unit == null)
                return;

            // Relay fields are taken from the object manager's per-unit data and combined with the
            // device IMEI to form the address passed to the browser helper.
            UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
            string url = $"https://{unitData.RelayUsername}@{unit.Device.DeviceInfo.Imei}:{unitData.RelayPassword}@configurator.example";
            BrowserUtils.StartCompatibleBrowser(url);
        }

        private IUnit GetOpenConfiguratorUnit()
        {
            IUnit unit = units[0];
            UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
            // The unit qualifies only with a valid IMEI, an active relay connection and relay
            // values that RelayHelper.IsLoginNotEmpty accepts. Otherwise null hides the item and
            // stops the handler.
            return DataValidator.IsImeiValid(unit.Device.DeviceInfo.Imei) && unitData.RelayConnected && RelayHelper.IsLoginNotEmpty(unitData.RelayUsername, unitData.RelayPassword) ? unit : null;
        }
    }
}
