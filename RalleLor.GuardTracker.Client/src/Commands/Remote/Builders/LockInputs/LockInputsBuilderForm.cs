using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.LockInputs
{
    /// <summary>
    /// Dialog that locks and unlocks inputs of one unit. Each input of the unit gets a row with a
    /// choice of no change, lock or unlock; sending needs at least one input to lock or unlock. The
    /// form is built in code and needs no resources of its own.
    /// </summary>
    internal class LockInputsBuilderForm : BuilderForm
    {
        private const int RowHeight = 26;
        private const int MaxInputsHeight = 320;

        private PanelControl panelInputs;

        /// <summary>
        /// The choice for each input, keyed by input number: null leaves the input as it is, true
        /// locks it and false unlocks it.
        /// </summary>
        private readonly Dictionary<int, ComboBoxEdit> commandEditors = new Dictionary<int, ComboBoxEdit>();

        public LockInputsBuilderForm(IUnit unit, RemoteCommandPriority priority)
            : base(new[] { unit }, priority)
        {
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_LockInputs);
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.LockInputs; }
        }

        protected override bool IsSendEnabled
        {
            get { return GetInputNumbers(true).Length != 0 || GetInputNumbers(false).Length != 0; }
        }

        private IUnit Unit
        {
            get { return Units[0]; }
        }

        /// <summary>
        /// Numbers of the inputs set to lock (true) or to unlock (false), in the device's input
        /// order.
        /// </summary>
        private int[] GetInputNumbers(bool lockInput)
        {
            return Unit.Device.Inputs
                .Where(input => ((ComboItem<bool?>)commandEditors[input.Number].SelectedItem).Value == lockInput)
                .Select(input => input.Number)
                .ToArray();
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new LockInputsCommand(unit.Id, DeliveryTransport, Priority, GetInputNumbers(true), GetInputNumbers(false));
        }

        private void comboBoxCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSendEnabled();
        }

        private void InitializeComponent()
        {
            panelInputs = new PanelControl();
            SuspendLayout();
            // 
            // panelInputs
            // 
            panelInputs.Name = "panelInputs";
            panelInputs.BorderStyle = BorderStyles.NoBorder;
            panelInputs.AutoScroll = true;
            panelInputs.Size = new Size(ClientSize.Width, MaxInputsHeight);
            panelInputs.Dock = DockStyle.Fill;
            int y = 12;
            foreach (IInput input in Unit.Device.Inputs)
            {
                var labelInput = new LabelControl();
                labelInput.Text = StringUtils.ConcatStrings(". ", input.Number.ToString(), input.GetCaption());
                labelInput.AutoSizeMode = LabelAutoSizeMode.None;
                labelInput.Location = new Point(12, y + 3);
                labelInput.Size = new Size(panelInputs.Width / 2 - 18, 16);

                var comboBoxCommand = new ComboBoxEdit();
                comboBoxCommand.Location = new Point(panelInputs.Width / 2, y);
                comboBoxCommand.Size = new Size(panelInputs.Width / 2 - 12 - SystemInformation.VerticalScrollBarWidth, 20);
                comboBoxCommand.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                comboBoxCommand.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                comboBoxCommand.Properties.Items.Add(new ComboItem<bool?>(null, GTLocalizer.GetString(GTStringId.Caption_NotChange)));
                comboBoxCommand.Properties.Items.Add(new ComboItem<bool?>(true, GTLocalizer.GetString(GTStringId.Caption_Lock)));
                comboBoxCommand.Properties.Items.Add(new ComboItem<bool?>(false, GTLocalizer.GetString(GTStringId.Caption_Unlock)));
                comboBoxCommand.SelectedIndex = 0;
                comboBoxCommand.SelectedIndexChanged += comboBoxCommand_SelectedIndexChanged;

                commandEditors[input.Number] = comboBoxCommand;
                panelInputs.Controls.Add(labelInput);
                panelInputs.Controls.Add(comboBoxCommand);
                y += RowHeight;
            }
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // LockInputsBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + Math.Min(y + 6, MaxInputsHeight));
            Controls.Add(panelInputs);
            // Brought to the front so that it is docked last and fills what the bottom panel
            // leaves.
            panelInputs.BringToFront();
            Name = "LockInputsBuilderForm";
            ResumeLayout(false);
        }
    }
}
