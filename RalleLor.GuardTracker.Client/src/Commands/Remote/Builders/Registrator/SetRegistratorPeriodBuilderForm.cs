/*
 * Reads a period and a time unit and builds a SetRegistratorPeriodCommand for each unit when
 * BuilderForm asks through CreateCommandCore. InitializeComponent creates both controls before the
 * constructor adds the two units, so that order must stay. The initial value is a period of 1
 * second.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Builders.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.Registrator
{
    /// <summary>
    /// Dialog that sets the registrator period of each selected unit, in seconds or minutes. The
    /// form is built in code and needs no resources of its own.
    /// </summary>
    internal class SetRegistratorPeriodBuilderForm : BuilderForm
    {
        /// <summary>
        /// The device command keeps the period in six bits.
        /// </summary>
        private const int MaxPeriod = 63;

        /// <summary>
        /// The spin edit takes whole numbers from 1 to MaxPeriod and starts at 1.
        /// </summary>
        private SpinEdit spinEditPeriod;
        private ComboBoxEdit comboBoxTimeUnits;

        public SetRegistratorPeriodBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            // Must run first, since the lines below fill controls it creates.
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetRegistratorPeriod);

            // The registrator units share their captions with the general time units.
            comboBoxTimeUnits.Properties.Items.Add(new ComboItem<RegistratorTimeUnits>(RegistratorTimeUnits.Sec, TimeUnits.Sec.ConvertToString()));
            comboBoxTimeUnits.Properties.Items.Add(new ComboItem<RegistratorTimeUnits>(RegistratorTimeUnits.Min, TimeUnits.Min.ConvertToString()));
            // Index 0 selects seconds, unlike the autotracking period dialog, which starts on
            // minutes.
            comboBoxTimeUnits.SelectedIndex = 0;
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.SetRegistratorPeriod; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            RegistratorTimeUnits timeUnits = ((ComboItem<RegistratorTimeUnits>)comboBoxTimeUnits.SelectedItem).Value;

            // The spin edit holds only whole numbers, so the cast to int is exact. The unit cast
            // above holds because only RegistratorTimeUnits items were added.
            return new SetRegistratorPeriodCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority, (int)spinEditPeriod.Value, timeUnits);
        }

        /// <summary>
        /// The time units combo sits at x 98, right of the 80-wide spin edit, and its width
        /// ClientSize.Width - 110 leaves a 12-pixel right margin. The added height of 44 is one
        /// 20-high row with 12 pixels above and below.
        /// </summary>
        private void InitializeComponent()
        {
            spinEditPeriod = new SpinEdit();
            comboBoxTimeUnits = new ComboBoxEdit();
            SuspendLayout();
            // 
            // spinEditPeriod
            // 
            spinEditPeriod.Name = "spinEditPeriod";
            spinEditPeriod.Location = new Point(12, 12);
            spinEditPeriod.Size = new Size(80, 20);
            spinEditPeriod.Properties.IsFloatValue = false;
            spinEditPeriod.Properties.MinValue = 1;
            spinEditPeriod.Properties.MaxValue = MaxPeriod;
            spinEditPeriod.Value = 1;
            // 
            // comboBoxTimeUnits
            // 
            comboBoxTimeUnits.Name = "comboBoxTimeUnits";
            comboBoxTimeUnits.Location = new Point(98, 12);
            comboBoxTimeUnits.Size = new Size(ClientSize.Width - 110, 20);
            comboBoxTimeUnits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTimeUnits.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // SetRegistratorPeriodBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + 44);
            Controls.Add(spinEditPeriod);
            Controls.Add(comboBoxTimeUnits);
            Name = "SetRegistratorPeriodBuilderForm";
            ResumeLayout(false);
        }
    }
}
