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

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.RequestInputsState
{
    /// <summary>
    /// Dialog that asks one unit for the state of the checked inputs. Each input of the unit gets a
    /// check box; sending needs at least one checked input. The form is built in code and needs no
    /// resources of its own.
    /// </summary>
    internal class RequestInputsStateBuilderForm : BuilderForm
    {
        private const int RowHeight = 24;
        private const int MaxInputsHeight = 320;

        private PanelControl panelInputs;

        /// <summary>
        /// The check box of each input, keyed by input number.
        /// </summary>
        private readonly Dictionary<int, CheckEdit> inputCheckEdits = new Dictionary<int, CheckEdit>();

        public RequestInputsStateBuilderForm(IUnit unit, RemoteCommandPriority priority)
            : base(new[] { unit }, priority)
        {
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestInputsState);
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.RequestInputsState; }
        }

        protected override bool IsSendEnabled
        {
            get { return GetInputNumbers().Length != 0; }
        }

        private IUnit Unit
        {
            get { return Units[0]; }
        }

        /// <summary>
        /// Numbers of the checked inputs, in the device's input order.
        /// </summary>
        private int[] GetInputNumbers()
        {
            return Unit.Device.Inputs
                .Where(input => inputCheckEdits[input.Number].Checked)
                .Select(input => input.Number)
                .ToArray();
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new RequestInputsStateCommand(unit.Id, DeliveryTransport, Priority, GetInputNumbers());
        }

        private void checkEditInput_CheckedChanged(object sender, EventArgs e)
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
                var checkEditInput = new CheckEdit();
                checkEditInput.Text = StringUtils.ConcatStrings(". ", input.Number.ToString(), input.GetCaption());
                checkEditInput.Location = new Point(12, y);
                checkEditInput.Size = new Size(panelInputs.Width - 24 - SystemInformation.VerticalScrollBarWidth, 19);
                checkEditInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                checkEditInput.CheckedChanged += checkEditInput_CheckedChanged;

                inputCheckEdits[input.Number] = checkEditInput;
                panelInputs.Controls.Add(checkEditInput);
                y += RowHeight;
            }
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // RequestInputsStateBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + Math.Min(y + 6, MaxInputsHeight));
            Controls.Add(panelInputs);
            // Brought to the front so that it is docked last and fills what the bottom panel
            // leaves.
            panelInputs.BringToFront();
            Name = "RequestInputsStateBuilderForm";
            ResumeLayout(false);
        }
    }
}
