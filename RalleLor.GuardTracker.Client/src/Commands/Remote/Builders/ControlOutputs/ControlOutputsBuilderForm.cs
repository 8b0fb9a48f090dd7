/*
 * Builds a control-outputs remote command for one or more units. The grid lists the outputs of the
 * first unit, and the user picks On, Off or nothing for each output. Each choice is kept in
 * commandValueStorage under its output number. VirtualControlOutputList gets that same dictionary,
 * so grid edits, the bulk buttons and command creation all read and write one store. At send time,
 * CreateCommandCore splits each unit's outputs into on and off numbers and adds the request-state
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs.OutputVirtualization;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs
{
    #region ControlOutputsBuilderForm

    internal partial class ControlOutputsBuilderForm : BuilderForm
    {
        #region Fields

        private readonly VirtualControlOutputList virtualList;
        /// <summary>
        /// Keyed by output number: true means switch on, false means switch off, and null or a
        /// missing key means no command. GetOutputNumbers treats a missing key and null alike.
        /// </summary>
        private readonly Dictionary<int, bool?> commandValueStorage = new Dictionary<int, bool?>();

        private readonly ImageRepository imageRepository_16x16;

        /// <summary>
        /// Static, so the checkbox choice carries over to every later instance of this form in the
        /// same process.
        /// </summary>
        private static bool requestState;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlOutputsBuilderForm"/> class.
        /// </summary>
        public ControlOutputsBuilderForm ()
        {
            // Leaves virtualList and imageRepository_16x16 null; Dispose checks virtualList for
            // null for this reason.
            this.InitializeComponent ();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlOutputsBuilderForm"/> class.
        /// </summary>
        /// <param name="units">The units.</param>
        /// <param name="priority">The priority.</param>
        public ControlOutputsBuilderForm (IUnit[] units, RemoteCommandPriority priority)
            : base (units.GetUnitsOrderedByNumberAscending (), priority)
        {
            InitializeComponent ();

            Text = GTLocalizer.GetString (GTStringId.Caption_RemoteCommand_ControlOutputs);

            imageRepository_16x16 = new ImageRepository (imageList_16x16);

            gridColumnStateIndicator.ImageIndex = imageRepository_16x16.GetImageIndex (UnitGridViewExplorerImages.OutputStateIndicatorHeader);

            repositoryItemImageComboBoxStateIndicator.Items.Clear ();
            // Maps the indicator values null, false and true to the no-data, passive and active
            // images.
            repositoryItemImageComboBoxStateIndicator.Items.Add (new ImageComboBoxItem (null, imageRepository_16x16.GetImageIndex (UnitGridViewExplorerImages.NoData)));
            repositoryItemImageComboBoxStateIndicator.Items.Add (new ImageComboBoxItem (false, imageRepository_16x16.GetImageIndex (UnitGridViewExplorerImages.OutputPassive)));
            repositoryItemImageComboBoxStateIndicator.Items.Add (new ImageComboBoxItem (true, imageRepository_16x16.GetImageIndex (UnitGridViewExplorerImages.OutputActive)));

            // Passes the dictionary itself rather than a copy, so Command cells edited in the grid
            // land in commandValueStorage.
            virtualList = new VirtualControlOutputList (ActualOutputs, commandValueStorage);
            // Replaces the designer's binding source as the grid's data source.
            gridControl.DataSource = virtualList;

            checkBoxRequestState.Text = GTLocalizer.GetString (GTStringId.CommonRequestRealState);
            // Restores the shared static value; the CheckedChanged this fires writes the same
            // value back.
            checkBoxRequestState.Checked = requestState;
        }

        #region Properties

        internal override RemoteCommandType CommandType => RemoteCommandType.ControlOutputs;

        protected override bool IsSendEnabled
        {
            get
            {
                // Checks only the pattern unit's outputs. For example, storage {1: true, 2: null}
                // gives on = [1] and off = [], so sending is enabled.
                var onOutputNumbers = GetOutputNumbers (ActualOutputs, true);
                var offOutputNumbers = GetOutputNumbers (ActualOutputs, false);

                return onOutputNumbers.Length != 0 || offOutputNumbers.Length != 0;
            }
        }

        /// <summary>
        /// The request-state option is offered only for the CSD, TCP and Modbus transports.
        /// </summary>
        private bool IsRequestStateVisible => DeliveryTransport == Transport.CSD || DeliveryTransport == Transport.TCP || DeliveryTransport == Transport.Modbus;

        /// <summary>
        /// Sends false whenever the checkbox is hidden, even if the static flag is still true from
        /// an earlier transport.
        /// </summary>
        private bool ActualRequestState => IsRequestStateVisible ? requestState : false;

        /// <summary>
        /// The first unit passed to the base class, which the constructor ordered with
        /// GetUnitsOrderedByNumberAscending. Its outputs define the grid rows and the command
        /// descriptions.
        /// </summary>
        private IUnit PatternUnit => Units[0];

        private IList<IOutput> ActualOutputs => PatternUnit.Device.Outputs;

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty string for null, so undecided rows show nothing. Otherwise it returns
        /// the pattern unit's own on or off description for that output number.
        /// </summary>
        private string GetCommandDisplayText (int number, bool? commandValue)
        {
            if (!commandValue.HasValue)
                return string.Empty;

            var activeOutput = PatternUnit.Device.GetOutputByNumber (number);

            return commandValue.Value ? activeOutput.ActionOnDescription : activeOutput.ActionOffDescription;
        }

        private void UpdateControls ()
        {
            checkBoxRequestState.Visible = IsRequestStateVisible;
        }

        /// <summary>
        /// Gets the output numbers.
        /// </summary>
        /// <param name="outputs">The outputs.</param>
        /// <param name="on">if set to <c>true</c> [on].</param>
        /// <returns></returns>
        private int[] GetOutputNumbers (IList<IOutput> outputs, bool on)
        {
            // Results follow the order of outputs, not of the dictionary. For outputs 1, 2, 3 with
            // storage {3: true, 1: true, 2: false} and on = true, the result is [1, 3].
            var numbers = new List<int> ();

            foreach (var output in outputs)
            {
                bool? commandValue;

                if (!commandValueStorage.TryGetValue (output.Number, out commandValue))
                    continue;

                if (!commandValue.HasValue)
                    continue;

                if (commandValue.Value == on)
                    numbers.Add (output.Number);
            }

            return numbers.ToArray ();
        }
        protected override void OnDeliveryTransportChanged ()
        {
            base.OnDeliveryTransportChanged ();
            // Shows the request-state checkbox only for transports that support it.
            UpdateControls ();
        }

        #endregion

        /// <summary>
        /// Each unit is matched by output number against choices made on the pattern unit. A chosen
        /// number that the unit lacks is left out, and a unit with no matching choices gets no
        /// command (null).
        /// </summary>
        protected override RemoteCommand CreateCommandCore (IUnit unit)
        {
            // Get output numbers.
            var onOutputNumbers = GetOutputNumbers (unit.Device.Outputs, true);
            var offOutputNumbers = GetOutputNumbers (unit.Device.Outputs, false);

            if (onOutputNumbers.Length == 0 && offOutputNumbers.Length == 0)
                return null;

            // Create the command.
            var result = new ControlOutputsCommand (unit.Id, DeliveryTransport, Priority, onOutputNumbers, offOutputNumbers, ActualRequestState);
            return result;
        }

        #region Overrides

        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad (e);
            // Subscribes to the process-wide default tooltip controller so the grid cells get
            // tooltips.
            ToolTipController.DefaultController.GetActiveObjectInfo += DefaultController_GetActiveObjectInfo;
        }

        protected override void OnClosed (EventArgs e)
        {
            base.OnClosed (e);
            // Detaches from the shared controller so it stops calling into this form after close.
            ToolTipController.DefaultController.GetActiveObjectInfo -= DefaultController_GetActiveObjectInfo;
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                // null when the parameterless constructor was used.
                if (virtualList != null)
                    virtualList.UnsubscribeEvents ();

                if (components != null)
                    components.Dispose ();
            }

            base.Dispose (disposing);
        }

        #endregion

        #region Event handling

        private void repositoryItemImageComboBoxCommand_QueryPopUp (object sender, CancelEventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            var itemCollection = editor.Properties.Items;

            // The popup is rebuilt for the focused row because the On and Off texts belong to that
            // row's output. The items carry the values null, true and false with no image (-1).
            var number = (int)gridView.GetFocusedRowCellValue (gridColumnNumber);

            itemCollection.BeginUpdate ();

            try
            {
                itemCollection.Clear ();
                itemCollection.Add (new ImageComboBoxItem (GetCommandDisplayText (number, default (bool?)), null, -1));
                itemCollection.Add (new ImageComboBoxItem (GetCommandDisplayText (number, true), true, -1));
                itemCollection.Add (new ImageComboBoxItem (GetCommandDisplayText (number, false), false, -1));
            }
            finally
            {
                itemCollection.EndUpdate ();
            }
        }

        private void repositoryItemImageComboBoxCommand_EditValueChanged (object sender, EventArgs e)
        {
            // Commits the editor value through CommandPropertyDescriptor right away, so
            // UpdateSendEnabled sees the new choice without waiting for the cell to lose focus.
            gridView.PostEditor ();
            UpdateSendEnabled ();
        }

        private void gridView_CustomColumnDisplayText (object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == gridColumnCommand)
            {
                // Replaces the raw bool? in the Command column with the output-specific text from
                // GetCommandDisplayText.
                var number = (int)gridView.GetListSourceRowCellValue (e.ListSourceRowIndex, gridColumnNumber);
                var command = (bool?)gridView.GetListSourceRowCellValue (e.ListSourceRowIndex, gridColumnCommand);

                e.DisplayText = GetCommandDisplayText (number, command);
            }
        }

        private void DefaultController_GetActiveObjectInfo (object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            ToolTipHelper.HandleGridRowCellToolTips (gridControl, e);
        }

        private void simpleButtonOnAll_Click (object sender, EventArgs e)
        {
            // Writes straight into the dictionary and skips the property descriptor, so the list
            // has to be refreshed afterwards.
            foreach (var output in ActualOutputs)
                commandValueStorage[output.Number] = true;

            // Lets the grid re-read every row after the dictionary was changed directly.
            virtualList.RaiseListChanged ();
            UpdateSendEnabled ();
        }

        private void simpleButtonOffAll_Click (object sender, EventArgs e)
        {
            foreach (var output in ActualOutputs)
                commandValueStorage[output.Number] = false;

            virtualList.RaiseListChanged ();
            UpdateSendEnabled ();
        }

        private void simpleButtonResetAll_Click (object sender, EventArgs e)
        {
            // Removing all keys puts every row back to no command; the send button is then
            // disabled.
            commandValueStorage.Clear ();

            virtualList.RaiseListChanged ();
            UpdateSendEnabled ();
        }

        private void checkBoxRequestState_CheckedChanged (object sender, EventArgs e)
        {
            // Writes to the static field, so later forms start with this choice.
            requestState = checkBoxRequestState.Checked;
        }

        #endregion
    }

    #endregion
}
