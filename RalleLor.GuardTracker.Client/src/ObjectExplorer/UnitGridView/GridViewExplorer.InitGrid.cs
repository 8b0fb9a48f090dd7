/*
 * Fills the unit grid's image combo box editors with the items that turn each cell value into a
 * localized caption and a 16x16 icon, and gives most columns a header icon. It also gives the
 * remote command columns custom display formatters. Each editor list is cleared before its items
 * are added, so a repeated call rebuilds the same lists instead of appending duplicates. Each item
 * pairs a caption, a value that the editor compares with the cell's value, and an image index
 * looked up in imageRepository_16x16, where -1 leaves the cell without an icon. Lists are keyed by
 * enum states, by plain booleans, or by booleans with a null entry for missing data, so each
 * list's values must have the same type as the values its column shows.
 */
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Client.Forms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    internal partial class GridViewExplorer : ExplorerBase, ILayoutManager
    {
        /// <summary>
        /// Has no branches: each block sets a column's header icon, clears that column's editor
        /// items, then adds one item per state. Every image index is looked up in
        /// imageRepository_16x16 at the moment of the call, so that repository must already hold
        /// the named images. Captions are fetched once here and stored in the items, so the text
        /// shown later is whatever GTLocalizer returned during this call.
        /// </summary>
        private void InitGrid()
        {
            // formát pro type virtuální jednotky (budova / vozidlo)
            repositoryItemImageComboBoxVisualUnitType.Items.Clear();
            // Six entries cover building and vehicle, each in plain, invalid-license and blocked
            // form, and each has its own caption and icon. Unlike the blocks below, this block
            // sets no column header icon.
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_StationaryObject), VisualUnitType.Building,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Building)));
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_StationaryObjectInvalidLicense), VisualUnitType.BuildingInvalidLicense,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BuildingInvalidLicense)));
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_StationaryObjectBlocked), VisualUnitType.BuildingBlocked,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BuildingBlocked)));
            // The vehicle entries repeat the three building variants in the same order, each with
            // its own vehicle icon.
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_MovableObject), VisualUnitType.Vehicle,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Vehicle)));
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_MovableObjectInvalidLicense), VisualUnitType.VehicleInvalidLicense,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.VehicleInvalidLicense)));
            repositoryItemImageComboBoxVisualUnitType.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_MovableObjectBlocked), VisualUnitType.VehicleBlocked,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.VehicleBlocked)));

            // formát pro arm state
            gridColumnArm.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ArmHeader);
            // Four DeviceArmState entries. Disarm is the only one with -1, so a disarmed unit
            // shows its caption with no icon, while NoData, Arm and ArmPartially each draw one.
            repositoryItemImageComboBoxArm.Items.Clear();
            repositoryItemImageComboBoxArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), DeviceArmState.NoData,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            // Passing -1 instead of an image index is how every no-icon entry in this method is
            // made.
            repositoryItemImageComboBoxArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_DisarmedStateDescription), DeviceArmState.Disarm, -1));
            repositoryItemImageComboBoxArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_ArmedStateDescription), DeviceArmState.Arm,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Arm)));
            repositoryItemImageComboBoxArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_PartiallyArmedStateDescription), DeviceArmState.ArmPartially,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ArmPartially)));

            // formát pro tetra autotracking
            gridColumnAutotracking.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.AutotrackingHeader);
            // Four TetraState entries. NotSupported and NoData use the shared NotSupported and
            // NoData icons that other columns also use, Off has no icon, and On gets the
            // autotracking icon.
            repositoryItemImageComboBoxAutotracking.Items.Clear();
            repositoryItemImageComboBoxAutotracking.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NotSupported), TetraState.NotSupported,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NotSupported)));
            repositoryItemImageComboBoxAutotracking.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), TetraState.NoData,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            // Off uses the generic Caption_Off text here, while the registrator list below uses
            // its own registrator captions for the same two states.
            repositoryItemImageComboBoxAutotracking.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_Off), TetraState.Off, -1));
            repositoryItemImageComboBoxAutotracking.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_On), TetraState.On, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.AutotrackingEnabled)));

            // formát pro tetra registrator
            gridColumnRegistrator.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RegistratorHeader);
            // Uses the same four TetraState values and the same icon pattern as autotracking, with
            // registrator-specific captions for Off and On. Adding a state to TetraState means
            // extending both lists.
            repositoryItemImageComboBoxRegistrator.Items.Clear();
            repositoryItemImageComboBoxRegistrator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NotSupported), TetraState.NotSupported,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NotSupported)));
            repositoryItemImageComboBoxRegistrator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), TetraState.NoData,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            repositoryItemImageComboBoxRegistrator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RegistratorStateDescriptionOff), TetraState.Off, -1));
            repositoryItemImageComboBoxRegistrator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RegistratorStateDescriptionOn), TetraState.On, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RegistratorEnabled)));

            // formát pro input alarm calls
            gridColumnInputsAlarmsAndAlarmCalls.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarmHeader);
            // From here most alarm lists are keyed by bool: false carries no icon and true carries
            // the alarm icon. A cell with no alarm therefore shows only text, and a cell with an
            // alarm shows the icon.
            repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Items.Clear();
            repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.ObjectExplorerGridViewIputNoAlarm), false, -1));
            repositoryItemImageComboBoxInputsAlarmsAndAlarmCalls.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.ObjectExplorerGridViewInputAlarm), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarm)));

            // formát pro input alarm states
            gridColumnInputsState.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputStateIndicatorHeader);
            // This column's header reuses InputStateIndicatorHeader, the same icon that
            // gridColumnInputStateIndicator gets further down, and its true item uses the same
            // InputActive icon as that column's active entry.
            repositoryItemImageComboBoxInputsState.Items.Clear();
            repositoryItemImageComboBoxInputsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoActiveInputs), false, -1));
            repositoryItemImageComboBoxInputsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_HasActiveInputs), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputActive)));

            // formát pro test voice call alarms
            gridColumnTestVoiceCallFailAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.TestVoiceCallFailAlarmHeader);
            // Same bool pattern. Example: a value of true shows
            // ObjectExplorerGridViewTestVoiceCallAlarmActive with the TestVoiceCallFailAlarm icon,
            // and false shows Caption_NoTestVoiceCallFailAlarms without an icon.
            repositoryItemImageComboBoxTestVoiceCallFailAlarms.Items.Clear();
            repositoryItemImageComboBoxTestVoiceCallFailAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoTestVoiceCallFailAlarms), false, -1));
            repositoryItemImageComboBoxTestVoiceCallFailAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.ObjectExplorerGridViewTestVoiceCallAlarmActive), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.TestVoiceCallFailAlarm)));

            // formát pro external power alarms
            gridColumnExternalPowerAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ExternalPowerAlarmHeader);
            // External power and battery alarms below follow the same two-entry bool layout, each
            // with its own header and alarm icon.
            repositoryItemImageComboBoxExternalPowerAlarms.Items.Clear();
            repositoryItemImageComboBoxExternalPowerAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoExternalPowerAlarms), false, -1));
            repositoryItemImageComboBoxExternalPowerAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_ExternalPowerAlarms), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ExternalPowerAlarm)));

            // formát pro battery alarms
            gridColumnBatteryAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BatteryAlarmHeader);
            repositoryItemImageComboBoxBatteryAlarms.Items.Clear();
            repositoryItemImageComboBoxBatteryAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoBatteryAlarms), false, -1));
            repositoryItemImageComboBoxBatteryAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_BatteryAlarms), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BatteryAlarm)));

            // formát pro georeceiver alarms
            gridColumnGeoReceiverAlarm.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.GeoReceiverAlarmHeader);
            // GPS receiver alarms use TetraState instead of bool, so a unit can show NotSupported.
            // Only NotSupported, Off and On are listed, and Off has no icon.
            repositoryItemImageComboBoxGeoReceiverAlarm.Items.Clear();
            repositoryItemImageComboBoxGeoReceiverAlarm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NotSupported), TetraState.NotSupported,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NotSupported)));
            repositoryItemImageComboBoxGeoReceiverAlarm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoGpsReceiverAlarms), TetraState.Off, -1));
            repositoryItemImageComboBoxGeoReceiverAlarm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_GpsReceiverAlarms), TetraState.On,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.GeoReceiverAlarm)));


            // formát pro case open alarms
            gridColumnCaseOpenAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.CaseOpenAlarmHeader);
            // Same three-entry TetraState layout as the receiver alarms, with a case-open-specific
            // caption for NotSupported in place of the generic one.
            repositoryItemImageComboBoxCaseOpenAlarms.Items.Clear();
            repositoryItemImageComboBoxCaseOpenAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_CaseOpenSensorNotSupported), TetraState.NotSupported,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NotSupported)));
            repositoryItemImageComboBoxCaseOpenAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoCaseOpenAlarms), TetraState.Off, -1));
            repositoryItemImageComboBoxCaseOpenAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.ObjectExplorerGridViewCaseOpenAlarmActive), TetraState.On,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.CaseOpenAlarm)));


            // formát pro existenci jednotky na nahranné mapě
            gridColumnExistsOnSelectedMap.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BelongsToMapHeader);
            // Bool list for whether the unit appears on the selected map. Example: true shows
            // Caption_ExistsOnSelectedMap with the BelongsToMap icon, and false shows
            // Caption_DoesNotExistOnSelectedMap with no icon.
            repositoryItemImageComboBoxExistsOnSelectedMap.Items.Clear();
            repositoryItemImageComboBoxExistsOnSelectedMap.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_DoesNotExistOnSelectedMap), false, -1));
            repositoryItemImageComboBoxExistsOnSelectedMap.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_ExistsOnSelectedMap), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.BelongsToMap)));

            // formát pro autopoll indikaci
            gridColumnAutopoll.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.AutopollHeader);
            // Bool list for autopoll. Only the enabled state draws the Autopoll icon.
            repositoryItemImageComboBoxAutopoll.Items.Clear();
            repositoryItemImageComboBoxAutopoll.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_AutopollDisabled), false, -1));
            repositoryItemImageComboBoxAutopoll.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_AutopollEnabled), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Autopoll)));

            // formát pro typ spojení
            gridColumnConnection.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionHeader);

            // Connection items are keyed by ConnectionType, and most captions come from the
            // transport name, not from GTLocalizer.
            repositoryItemImageComboBoxConnection.Items.Clear();
            // ConnectionType.None has an empty caption and -1, so such a cell shows neither text
            // nor icon.
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(string.Empty, ConnectionType.None, -1));

            // NotSupported also has an empty caption, so only the shared NotSupported icon
            // identifies it.
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(string.Empty, ConnectionType.NotSupported, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NotSupported)));

            // TcpIncoming and TcpIncomingRelay get the same text from
            // Transport.Tcp.ConvertToString() and differ only by icon, ConnectionIn versus
            // ConnectionInRelay.
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(Transport.Tcp.ConvertToString(), ConnectionType.TcpIncoming,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionIn)));
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(Transport.Tcp.ConvertToString(), ConnectionType.TcpIncomingRelay,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionInRelay)));
            // CsdIncoming and CsdOutgoing share the Csd transport text. Their direction is shown
            // only by the ConnectionIn or ConnectionOut icon.
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(Transport.Csd.ConvertToString(), ConnectionType.CsdIncoming,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionIn)));
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(Transport.Csd.ConvertToString(), ConnectionType.CsdOutgoing,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionOut)));
            // ModbusOutgoing takes its text from Transport.ModbusSerial and uses the same outgoing
            // icon as CsdOutgoing.
            repositoryItemImageComboBoxConnection.Items.Add(
                new ImageComboBoxItem(Transport.ModbusSerial.ConvertToString(), ConnectionType.ModbusOutgoing,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ConnectionOut)));

            // formát pro input state indikátor
            gridColumnInputStateIndicator.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputStateIndicatorHeader);
            // The per-input indicator has three states: null stands for missing data and gets the
            // NoData icon, false is passive and true is active. Unlike the gridColumnInputsState
            // list above, both passive and active draw an icon here.
            repositoryItemImageComboBoxInputStateIndicator.Items.Clear();
            // The null value lets a nullable bool cell match this item. A list with only true and
            // false has no entry for null.
            repositoryItemImageComboBoxInputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), null,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            repositoryItemImageComboBoxInputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_InputPassiveStateDescription), false,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputPassive)));
            repositoryItemImageComboBoxInputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_InputActiveStateDescription), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputActive)));

            // formát pro input alarm indikátor
            gridColumnInputAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarmHeader);
            // Bool list for per-input alarms, using the same InputAlarm icon and header as the
            // inputs-alarms column above.
            repositoryItemImageComboBoxInputAlarms.Items.Clear();
            repositoryItemImageComboBoxInputAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoInputAlarms), false, -1));
            repositoryItemImageComboBoxInputAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_InputAlarms), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarm)));

            // formát pro output state indikátor
            gridColumnOutputStateIndicator.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.OutputStateIndicatorHeader);
            // Mirrors the input state indicator: null for no data, false for passive, true for
            // active, each with its own output icon.
            repositoryItemImageComboBoxOutputStateIndicator.Items.Clear();
            repositoryItemImageComboBoxOutputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), null,
                                      imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            repositoryItemImageComboBoxOutputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_OutputPassiveStateDescription), false,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.OutputPassive)));
            repositoryItemImageComboBoxOutputStateIndicator.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_OutputActiveStateDescription), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.OutputActive)));
            // partition arm
            gridColumnPartitionArm.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.ArmHeader);
            // Partition arm state is a nullable bool, not DeviceArmState, so there is no
            // partially-armed entry. Null means no data, false means disarmed with no icon, and
            // true means armed with the same Arm icon as the unit arm column. The header reuses
            // ArmHeader, so this column and gridColumnArm show the same header icon.
            repositoryItemImageComboBoxPartitionArm.Items.Clear();
            repositoryItemImageComboBoxPartitionArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoData), null,
                                        imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.NoData)));
            repositoryItemImageComboBoxPartitionArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_DisarmedStateDescription), false, -1));
            repositoryItemImageComboBoxPartitionArm.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_ArmedStateDescription), true, imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.Arm)));

            // partition alarms
            gridColumnPartitionAlarms.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarmHeader);
            // Partition alarms reuse InputAlarmHeader and the InputAlarm icon, so they look the
            // same as the input alarm columns.
            repositoryItemImageComboBoxPartitionAlarms.Items.Clear();
            repositoryItemImageComboBoxPartitionAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_NoPartitionAlarms), false, -1));
            repositoryItemImageComboBoxPartitionAlarms.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_PartitionAlarms), true,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.InputAlarm)));

            // The queued and failed remote command columns get no editor items. Instead, their
            // DisplayFormat is switched to FormatType.Custom and given a format provider, which
            // the grid uses to turn each raw state or transport value into display text.
            // FormatType.Custom is what makes the grid use the Format object, so both properties
            // must be set together.
            gridColumnQueuedRemoteCommandState.DisplayFormat.FormatType = FormatType.Custom;
            gridColumnQueuedRemoteCommandState.DisplayFormat.Format = new RemoteCommandStateFormatProvider();

            // The transport column gets its own provider instance, separate from the state
            // column's.
            gridColumnQueuedRemoteCommandTransport.DisplayFormat.FormatType = FormatType.Custom;
            gridColumnQueuedRemoteCommandTransport.DisplayFormat.Format = new TransportFormatProvider();

            // The failed-commands columns use the same two provider types as the queued ones, so
            // both tables format state and transport alike.
            gridColumnFailedRemoteCommandState.DisplayFormat.FormatType = FormatType.Custom;
            gridColumnFailedRemoteCommandState.DisplayFormat.Format = new RemoteCommandStateFormatProvider();

            gridColumnFailedRemoteCommandTransport.DisplayFormat.FormatType = FormatType.Custom;
            gridColumnFailedRemoteCommandTransport.DisplayFormat.Format = new TransportFormatProvider();

            // Summary column for a unit's remote commands. Empty has no icon, while Waiting,
            // Running and Failed each have a distinct icon.
            gridColumnRemoteCommandsState.ImageIndex = imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RemoteCommandsStateHeader);
            repositoryItemImageComboBoxRemoteCommandsState.Items.Clear();
            repositoryItemImageComboBoxRemoteCommandsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RemoteCommandsState_Empty), RemoteCommandsState.Empty, -1));
            repositoryItemImageComboBoxRemoteCommandsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RemoteCommandsState_Waiting), RemoteCommandsState.Waiting,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RemoteCommandsStateWaiting)));
            repositoryItemImageComboBoxRemoteCommandsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RemoteCommandsState_Running), RemoteCommandsState.Running,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RemoteCommandsStateRunning)));
            // Failed is the last entry added, after Waiting and Running.
            repositoryItemImageComboBoxRemoteCommandsState.Items.Add(
                new ImageComboBoxItem(GTLocalizer.GetString(GTStringId.Caption_RemoteCommandsState_Failed), RemoteCommandsState.Failed,
                          imageRepository_16x16.GetImageIndex(UnitGridViewExplorerImages.RemoteCommandsStateFailed)));
        }
    }
}
