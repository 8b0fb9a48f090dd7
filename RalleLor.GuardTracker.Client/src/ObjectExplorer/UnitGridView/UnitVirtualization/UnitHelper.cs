/*
 * Static helpers that turn a unit's device state into unit grid cell values and DevExpress
 * SuperToolTips. Most regions pair a value getter (string, TetraState, ConnectionType,
 * VisualUnitType or RemoteCommandsState) with a tooltip builder that either calls the getter or
 * rereads the same state, so cell and tooltip match. Missing feature flags usually map to
 * NotSupported and null state fields to NoData or the localized unknown text. Connection and
 * remote command data come from the client's object manager rather than from IUnit itself, and
 * unexpected enum values raise InternalException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal static class UnitHelper
    {
        #region Balance
        /// <summary>
        /// Three outcomes: a null BalanceState gives the unknown text, false gives the invalid
        /// text, and true formats Balance with two decimals, e.g. 12.5 becomes "12.50" in the
        /// current culture. Balance.Value is read only after BalanceState is known to be true.
        /// </summary>
        public static string GetBalanceValue(IUnit unit)
        {
            if (!unit.Device.State.BalanceState.HasValue)
                return GTLocalizer.GetString(GTStringId.UnkownValue);

            if (!unit.Device.State.BalanceState.Value)
                return GTLocalizer.GetString(GTStringId.InvalidValue);

            return unit.Device.State.Balance.Value.ToString("f2");
        }
        public static SuperToolTip GetBalanceToolTip(IUnit unit)
        {
            return ToolTipHelper.GetSimpleSuperTip(GetBalanceToolTipText(unit));
        }
        /// <summary>
        /// The tooltip text is exactly the string shown in the cell.
        /// </summary>
        public static string GetBalanceToolTipText(IUnit unit)
        {
            return GetBalanceValue(unit);
        }
        #endregion
        #region Arm
        public static SuperToolTip GetArmToolTip(IUnit unit)
        {
            return ToolTipHelper.GetSimpleSuperTip(GetArmToolTipText(unit));
        }
        /// <summary>
        /// Partition devices get one "name: state" line per partition, joined with CRLF. For
        /// example, partition A armed and partition B with no data give "A: &lt;on text&gt;\r\nB:
        /// &lt;unknown text&gt;". A partition device that reports zero partitions yields only the
        /// unknown text. Other devices use the single device-level Arm flag.
        /// </summary>
        public static string GetArmToolTipText(IUnit unit)
        {
            var armStr = GTLocalizer.GetString(GTStringId.DialogState_UnitGridCell_Arm_On);
            var disarmStr = GTLocalizer.GetString(GTStringId.DialogState_UnitGridCell_Arm_Off);
            var unknownValueStr = GTLocalizer.GetString(GTStringId.UnkownValue);

            if (unit.Device.GetFeatures().Partitions)
            {
                if (unit.Device.Partitions.Length == 0)
                    return unknownValueStr;

                var items = new List<String>();

                foreach (var partition in unit.Device.Partitions)
                {
                    // Null is tested first, so Value is only read when Arm has a value; true maps
                    // to the on text and false to the off text.
                    items.Add(string.Format("{0}: {1}", partition.Name, partition.State.Arm == null ? unknownValueStr : partition.State.Arm.Value ? armStr : disarmStr));
                }

                return StringUtils.ConcatStrings("\r\n", items);
            }
            else
            {
                return unit.Device.State.Arm == null ? unknownValueStr : unit.Device.State.Arm.Value ? armStr : disarmStr;
            }
        }
        #endregion
        #region Autotracking
        /// <summary>
        /// The feature flag is checked before the state, so an unsupported device reports
        /// NotSupported even if a stored AutotrackingEnabled value exists.
        /// </summary>
        public static TetraState GetAutotrackingValue(IUnit unit)
        {
            if (!unit.Device.GetFeatures().Autotracking)
                return TetraState.NotSupported;

            if (!unit.Device.State.AutotrackingEnabled.HasValue)
                return TetraState.NoData;

            return unit.Device.State.AutotrackingEnabled.Value ? TetraState.True : TetraState.False;
        }

        /// <summary>
        /// Checks run in order: no GeoReceiver, no Autotracking feature, then unknown state. Unlike
        /// GetAutotrackingValue, a device lacking GeoReceiver gets the location-not-supported text
        /// even when Autotracking is set. Only the enabled state adds the period and transport
        /// lines.
        /// </summary>
        public static SuperToolTip GetAutotrackingToolTip(IUnit unit)
        {
            var features = unit.Device.GetFeatures();

            if (!features.GeoReceiver)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.ToolTip_UnitLocationNotSupported);
            if (!features.Autotracking)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_AutotrackingNotSupported);
            if (unit.Device.State.AutotrackingEnabled == null)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.UnkownValue);

            var text = String.Empty;

            if (unit.Device.State.AutotrackingEnabled.Value)
            {
                text = GTLocalizer.GetString(GTStringId.Caption_AutotrackingOnStateDescription);

                // The localized caption receives the period and the time unit text as its two
                // format arguments.
                var newPeriodText = string.Format(GTLocalizer.GetString(GTStringId.Caption_AutotrackingPeriod), unit.Device.State.AutotrackingPeriod, unit.Device.State.AutotrackingTimeUnits.ConvertToString());
                var atTransport = string.Format(GTLocalizer.GetString(GTStringId.Caption_AutotrackingTransport), unit.Device.State.AutotrackingTransport.ConvertToString());

                text = StringUtils.ConcatStrings("\r\n", text, newPeriodText, atTransport);
            }
            else
            {
                text = GTLocalizer.GetString(GTStringId.Caption_AutotrackingOffStateDescription);
            }

            return ToolTipHelper.GetSimpleSuperTip(text);
        }
        #endregion
        #region Connection Type
        /// <summary>
        /// Priority order: a device with neither CSD nor TCP is NotSupported; a live TCP link beats
        /// CSD; then the CSD direction; then Modbus; otherwise None. A device supporting only
        /// Modbus therefore stops at NotSupported. A device with TCP and CSD both connected reports
        /// TcpIncoming or TcpIncomingRelay.
        /// </summary>
        public static ConnectionType GetConnectionValue(IUnit unit)
        {
            var u = GTClient.Instance.ObjectManager.GetUnitData(unit);

            if (!unit.Device.GetFeatures().CSD && !unit.Device.GetFeatures().TCP)
                return ConnectionType.NotSupported;

            if (unit.Device.GetFeatures().TCP && u.TcpConnected)
            {
                return u.RelayConnected ? ConnectionType.TcpIncomingRelay : ConnectionType.TcpIncoming;
            }

            if (unit.Device.GetFeatures().CSD && u.CsdConnected != null)
            {
                // Any CSD direction other than Incoming or Outgoing throws InternalException.
                switch (u.CsdConnected.Value)
                {
                    case Direction.Incoming:
                        return ConnectionType.CsdIncoming;
                    case Direction.Outgoing:
                        return ConnectionType.CsdOutgoing;
                    default:
                        throw new InternalException();
                }
            }

            if (unit.Device.GetFeatures().Modbus && u.ConnectedByModbus)
                return ConnectionType.ModbusOutgoing;

            return ConnectionType.None;
        }

        public static SuperToolTip GetConnectionToolTip(IUnit unit)
        {
            var type = GetConnectionValue(unit);
            // For TCP, the unit data is reread to show the time since TcpConnectTime. A connect
            // time 90 seconds ago passes a 90-second TimeSpan to TextHelper.GetDurationText, and a
            // null time passes an empty string. The relay caption is added only for
            // TcpIncomingRelay.
            Func<bool, SuperToolTip> tcpToolTip = (bool relay) =>
                {
                    var u = GTClient.Instance.ObjectManager.GetUnitData(unit);
                    var connectionTimeStr = u.TcpConnectTime == null ? String.Empty : TextHelper.GetDurationText(DateTime.Now - u.TcpConnectTime.Value);

                    var fullText = StringUtils.ConcatStrings("\r\n",
                        GTLocalizer.GetString(GTStringId.Caption_IncomingTcpConnection),
                        connectionTimeStr,
                        relay ? GTLocalizer.GetString(GTStringId.Caption_RelayConnection) : String.Empty
                        );

                    return ToolTipHelper.GetSimpleSuperTip(fullText);
                };

            // The cases cover every value GetConnectionValue returns; any other value throws
            // InternalException.
            switch (type)
            {
                case ConnectionType.None:
                    return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_NoConnection);
                case ConnectionType.NotSupported:
                    return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_ConnectionNotSupported);
                case ConnectionType.CsdIncoming:
                    return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_IncomingCsdConnection);
                case ConnectionType.CsdOutgoing:
                    return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_OutgoingCsdConnection);
                case ConnectionType.TcpIncoming:
                    return tcpToolTip.Invoke(false);
                case ConnectionType.TcpIncomingRelay:
                    return tcpToolTip.Invoke(true);
                case ConnectionType.ModbusOutgoing:
                    return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_OugoingModbusConnection);
                default:
                    throw new InternalException();
            }
        }
        #endregion
        #region Registrator
        /// <summary>
        /// Same pattern as GetAutotrackingValue: feature flag first, then null state as NoData,
        /// then true or false.
        /// </summary>
        public static TetraState GetRegistratorValue(IUnit unit)
        {
            if (!unit.Device.GetFeatures().Registrator)
                return TetraState.NotSupported;

            if (!unit.Device.State.RegistratorEnabled.HasValue)
                return TetraState.NoData;

            return unit.Device.State.RegistratorEnabled.Value ? TetraState.True : TetraState.False;
        }
        /// <summary>
        /// Same check order as the autotracking tooltip. An enabled registrator adds one line with
        /// the period and its time units.
        /// </summary>
        public static SuperToolTip GetRegistratorToolTip(IUnit unit)
        {
            var features = unit.Device.GetFeatures();

            if (!features.GeoReceiver)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.ToolTip_UnitLocationNotSupported);
            if (!features.Registrator)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_RegistratorNotSupported);
            if (unit.Device.State.RegistratorEnabled == null)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.UnkownValue);

            var text = String.Empty;

            if (!unit.Device.State.RegistratorEnabled.Value)
            {
                text = GTLocalizer.GetString(GTStringId.Caption_RegistratorStateDescriptionOff);
            }
            else
            {
                text = GTLocalizer.GetString(GTStringId.Caption_RegistratorStateDescriptionOn);
                var newPeriodText = String.Format(GTLocalizer.GetString(GTStringId.Caption_RegistratorPeriod), unit.Device.State.RegistratorPeriod, unit.Device.State.RegistratorTimeUnits.ConvertToString());
                text = StringUtils.ConcatStrings("\r\n", text, newPeriodText);
            }

            return ToolTipHelper.GetSimpleSuperTip(text);
        }
        #endregion
        #region Visual Unit Type
        /// <summary>
        /// Blocked takes precedence over an invalid license, e.g. a blocked vehicle with an invalid
        /// license shows VehicleBlocked. Any unit type other than Building or Vehicle throws
        /// InternalException.
        /// </summary>
        public static VisualUnitType GetVisualUnitTypeValue(IUnit unit)
        {
            switch (unit.UnitType)
            {
                case UnitType.Building:
                    if (unit.Blocked)
                        return VisualUnitType.BuildingBlocked;
                    return unit.Device.State.InvalidLicense
                        ? VisualUnitType.BuildingInvalidLicense
                        : VisualUnitType.Building;

                case UnitType.Vehicle:
                    if (unit.Blocked)
                        return VisualUnitType.VehicleBlocked;
                    return unit.Device.State.InvalidLicense
                        ? VisualUnitType.VehicleInvalidLicense
                        : VisualUnitType.Vehicle;

                default:
                    throw new InternalException();
            }
        }
        public static SuperToolTip GetVisualUnitTypeToolTip(IUnit unit)
        {
            return unit.GetSuperTip();
        }
        #endregion

        public static SuperToolTip GetAutopollToolTip(IUnit unit)
        {
            // AutopollEnabled is a plain bool here, so there is no unknown case.
            return unit.Device.State.AutopollEnabled ? ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_AutopollEnabled) : ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_AutopollDisabled);
        }
        public static SuperToolTip GetExistsOnSelectedMapToolTip(IUnit unit)
        {
            // The same selected-map check that ExistsOnSelectedMapPropertyDescriptor uses for its
            // cell value.
            return GTClient.Instance.MainForm.Maps.IsOnSelectedMap(unit.GetMapItem()) ? ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_ExistsOnSelectedMap) : ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_DoesNotExistOnSelectedMap);
        }

        #region State
        private static string GetInputStateText(IInput input)
        {
            var text = InputHelper.GetStateValue(input);
            
            // Analog inputs append their value after " / ", giving "<state> / <value>".
            if (input.Analog)
                text = StringUtils.ConcatStrings(" / ", text, InputHelper.GetValue(input));

            return text;
        }
        /// <summary>
        /// One item per device input, headed "number. name:". The icon reflects Active: true is
        /// active, false is passive, and null is no-data. HTML is disabled so input names are shown
        /// literally.
        /// </summary>
        public static SuperToolTip GetInputsStateToolTip(IUnit unit)
        {
            var superTip = new SuperToolTip { AllowHtmlText = DefaultBoolean.False };

            foreach (var input in unit.Device.Inputs)
            {
                var text = GetInputStateText(input);
                Image img;

                if (input.State.Active.HasValue)
                    img = input.State.Active.Value ? UnitGridViewExplorerImages.InputActive : UnitGridViewExplorerImages.InputPassive;
                else
                    img = UnitGridViewExplorerImages.NoData;

                ToolTipHelper.AddToolTipItem(superTip, string.Format("{0}. {1}:", input.Number, input.Name), text, img);
            }

            return superTip;
        }

        public static TetraState GetInputNStateValue(IUnit unit, int number)
        {
            // A null input means the device has no input with that number; NotSupported is then
            // returned, and NoData when the input's Active is null.
            var input = unit.Device.GetInputByNumber(number);

            if (input == null)
                return TetraState.NotSupported;
            else if (input.State.Active == null)
                return TetraState.NoData;
            else
                return input.State.Active.Value ? TetraState.True : TetraState.False;
        }

        public static SuperToolTip GetInputNStateToolTip(IUnit unit, int number)
        {
            var header = String.Empty;
            var text = String.Empty;

            var input = unit.Device.GetInputByNumber(number);

            if (input == null)
            {
                header = string.Format("{0} {1}:", GTLocalizer.GetString(GTStringId.Caption_Input), number);
                // A missing input whose number is within the device's InputsCount reads as not
                // configured; beyond it, as not supported. With InputsCount 4, number 3 gives
                // NotConfigured and number 6 gives Caption_NotSupported.
                text = GTLocalizer.GetString(number <= unit.Device.GetFeatures().InputsCount ? GTStringId.NotConfigured : GTStringId.Caption_NotSupported);
            }
            else
            {
                header = string.Format("{0}. {1}:", input.Number, input.Name);
                text = GetInputStateText(input);
            }

            var superTip = new SuperToolTip { AllowHtmlText = DefaultBoolean.False };
            ToolTipHelper.AddToolTipItem(superTip, header, text);

            return superTip;
        }

        public static TetraState GetOutputNStateValue(IUnit unit, int number)
        {
            // Same mapping as GetInputNStateValue, applied to outputs.
            var output = unit.Device.GetOutputByNumber(number);

            if (output == null)
                return TetraState.NotSupported;
            else if (output.State.Active == null)
                return TetraState.NoData;
            else
                return output.State.Active.Value ? TetraState.True : TetraState.False;
        }

        public static SuperToolTip GetOutputNStateToolTip(IUnit unit, int number)
        {
            var header = String.Empty;
            var text = String.Empty;

            var output = unit.Device.GetOutputByNumber(number);

            if (output == null)
            {
                header = string.Format("{0} {1}:", GTLocalizer.GetString(GTStringId.Caption_Output), number);
                // Unlike inputs, a missing output is always reported as not configured, with no
                // comparison against a feature count.
                text = GTLocalizer.GetString(GTStringId.NotConfigured);
            }
            else
            {
                header = string.Format("{0}. {1}:", output.Number, output.Name);
                text = OutputHelper.GetStateValue(output);
            }

            var superTip = new SuperToolTip { AllowHtmlText = DefaultBoolean.False };
            ToolTipHelper.AddToolTipItem(superTip, header, text);

            return superTip;
        }
        #endregion
        #region Remote Commands
        /// <summary>
        /// Any failed command makes the state Failed even if others are running. Otherwise an empty
        /// queue gives Empty, and a queued command whose state is Running gives Running. Queued
        /// commands with a null state or any other FSM state give Waiting.
        /// </summary>
        public static RemoteCommandsState GetRemoteCommandsState(IUnit unit)
        {
            var u = GTClient.Instance.ObjectManager.GetUnitData(unit);

            if (u.FailedCommands.Count > 0)
                return RemoteCommandsState.Failed;

            if (u.QueuedCommands.Count == 0)
                return RemoteCommandsState.Empty;

            var runningCommand = u.QueuedCommands.FirstOrDefault(command => command.CommandState != null && command.CommandState.FsmState == RemoteCommandFsmState.Running);

            if (runningCommand != null)
                return RemoteCommandsState.Running;

            return RemoteCommandsState.Waiting;
        }
        public static SuperToolTip GetRemoteCommandsStateToolTip(IUnit unit)
        {
            // Empty here implies both lists are empty, since GetRemoteCommandsState checks failed
            // commands first.
            if (GetRemoteCommandsState(unit) == RemoteCommandsState.Empty)
                return ToolTipHelper.GetSimpleSuperTip(GTStringId.Caption_RemoteCommandsState_Empty);

            var u = GTClient.Instance.ObjectManager.GetUnitData(unit);

            var superTip = new SuperToolTip { AllowHtmlText = DefaultBoolean.False };

            if (u.QueuedCommands.Count > 0)
            {
                ToolTipHelper.AddTitleItem(superTip, GTLocalizer.GetString(GTStringId.Caption_QueuedCommands));
                ToolTipHelper.AddSeparator(superTip);

                // At most 15 entries per list are shown, e.g. 20 queued commands list only the
                // first 15.
                for (int i = 0; i < u.QueuedCommands.Count && i < 15; i++)
                    AddCommandToolTip(superTip, u.QueuedCommands[i]);
            }

            if (u.FailedCommands.Count > 0)
            {
                // The line break only separates the failed section from a queued section shown
                // above it.
                if (u.QueuedCommands.Count > 0)
                    ToolTipHelper.AddLineBreak(superTip);

                ToolTipHelper.AddTitleItem(superTip, GTLocalizer.GetString(GTStringId.Caption_FailedCommands));
                ToolTipHelper.AddSeparator(superTip);

                for (int i = 0; i < u.FailedCommands.Count && i < 15; i++)
                    AddCommandToolTip(superTip, u.FailedCommands[i]);
            }

            return superTip;
        }
        private static void AddCommandToolTip(SuperToolTip superTip, RemoteCommandData commandData)
        {
            string header, text;
            GetSummaryCommandDescription(commandData, out header, out text);
            var img = GetCommandImage(commandData.CommandState);
            // The item is added even with empty content, because a command without state text
            // produces an empty string.
            ToolTipHelper.AddToolTipItemRegardlessContentEmpty(superTip, header, text, img);
        }
        private static void GetSummaryCommandDescription(RemoteCommandData commandData, out string header, out string content)
        {
            var cmdDescription = RemoteCommandHelper.GetRemoteCommandDescriptionWithResponsible(commandData.Command);
            var cmdWay = commandData.Command.DeliveryTransport.ConvertToString();
            var cmdState = RemoteCommandHelper.GetStateText(commandData.CommandState);

            header = StringUtils.ConcatSentences(cmdDescription, cmdWay);
            // A non-empty state text gets a trailing period; an empty one stays empty so no lone
            // "." appears.
            content = string.IsNullOrEmpty(cmdState) ? string.Empty : cmdState + ".";
        }
        private static Image GetCommandImage(RemoteCommandState state)
        {
            // Commands that have no state yet are shown without an icon.
            if (state == null)
                return null;

            Image img = null;

            switch (state.FsmState)
            {
                case RemoteCommandFsmState.Waiting:
                    img = UnitGridViewExplorerImages.RemoteCommandsStateWaiting;
                    break;

                case RemoteCommandFsmState.Running:
                    img = UnitGridViewExplorerImages.RemoteCommandsStateRunning;
                    break;

                case RemoteCommandFsmState.Finished:
                    // Finished commands get an icon only when they failed; other finish statuses
                    // return null.
                    if (state.FinishStatus == FinishStatus.Failed)
                        img = UnitGridViewExplorerImages.RemoteCommandsStateFailed;
                    break;

                default:
                    // Any FSM state other than Waiting, Running or Finished throws
                    // InternalException.
                    throw new InternalException();
            }

            return img;
        }
        #endregion
    }
}
