/*
 * Collects four choices: whether to switch autotracking on, off or leave it, the reporting
 * transport, the period, and its time unit. When BuilderForm asks through CreateCommandCore, it
 * turns them into a SetAutotrackingPeriodCommand for each unit. InitializeComponent creates the
 * controls, and the constructor fills and selects them afterwards, so that order must stay. Every
 * combo item is a ComboItem wrapper whose Value is read back with a cast. The defaults are no
 * change, SMS, and a period of 1 minute.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking
{
    /// <summary>
    /// Dialog that sets the autotracking period of each selected unit. It may also switch
    /// autotracking on or off in the same command (no change leaves the state as it is), and names
    /// the reporting transport, SMS or CSD. The form is built in code and needs no resources of its
    /// own.
    /// </summary>
    internal class SetAutotrackingPeriodBuilderForm : BuilderForm
    {
        /// <summary>
        /// The device command keeps the period in six bits.
        /// </summary>
        private const int MaxPeriod = 63;

        /// <summary>
        /// Created in InitializeComponent and filled by the constructor, so none is null or empty
        /// by the time CreateCommandCore reads it.
        /// </summary>
        private ComboBoxEdit comboBoxEnable;
        private ComboBoxEdit comboBoxTransport;
        private SpinEdit spinEditPeriod;
        private ComboBoxEdit comboBoxTimeUnits;

        public SetAutotrackingPeriodBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            // Must run first, since the lines below add items to controls it creates.
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriod);

            // Null keeps the unit's current autotracking state.
            comboBoxEnable.Properties.Items.Add(new ComboItem<bool?>(null, GTLocalizer.GetString(GTStringId.Caption_NotChange)));
            comboBoxEnable.Properties.Items.Add(new ComboItem<bool?>(true, GTLocalizer.GetString(GTStringId.Caption_AutotrackingOnStateDescription)));
            comboBoxEnable.Properties.Items.Add(new ComboItem<bool?>(false, GTLocalizer.GetString(GTStringId.Caption_AutotrackingOffStateDescription)));
            comboBoxEnable.SelectedIndex = 0;

            comboBoxTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.SMS, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodBySms)));
            comboBoxTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.CSD, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodByCsd)));
            comboBoxTransport.SelectedIndex = 0;

            // The units the device command encodes: seconds, minutes and hours.
            comboBoxTimeUnits.Properties.Items.Add(new ComboItem<TimeUnits>(TimeUnits.Sec, TimeUnits.Sec.ConvertToString()));
            comboBoxTimeUnits.Properties.Items.Add(new ComboItem<TimeUnits>(TimeUnits.Min, TimeUnits.Min.ConvertToString()));
            comboBoxTimeUnits.Properties.Items.Add(new ComboItem<TimeUnits>(TimeUnits.Hour, TimeUnits.Hour.ConvertToString()));
            // Index 1 selects minutes, so the initial period reads as 1 minute.
            comboBoxTimeUnits.SelectedIndex = 1;
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.SetAutotrackingPeriod; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // The casts hold because each combo was filled only with ComboItems of the matching
            // type. With text editing disabled, the user can only pick one of those items.
            bool? enable = ((ComboItem<bool?>)comboBoxEnable.SelectedItem).Value;
            Transport transport = ((ComboItem<Transport>)comboBoxTransport.SelectedItem).Value;
            TimeUnits timeUnits = ((ComboItem<TimeUnits>)comboBoxTimeUnits.SelectedItem).Value;

            // The spin edit accepts whole numbers from 1 to MaxPeriod, so the cast of its decimal
            // Value to int is exact. A null unit is addressed as ObjectId.DontCare.
            return new SetAutotrackingPeriodCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority, enable, transport, (int)spinEditPeriod.Value, timeUnits);
        }

        /// <summary>
        /// Widths derive from the base form's ClientSize at call time. With a client width of 300,
        /// the full-row combos get 276, and the time units combo gets 276 - 86 = 190 at x 98,
        /// ending 12 pixels from the edge. The added height of 96 covers rows at y 12, 38 and 64,
        /// each 20 high, plus a 12-pixel bottom margin: 64 + 20 + 12 = 96.
        /// </summary>
        private void InitializeComponent()
        {
            comboBoxEnable = new ComboBoxEdit();
            comboBoxTransport = new ComboBoxEdit();
            spinEditPeriod = new SpinEdit();
            comboBoxTimeUnits = new ComboBoxEdit();
            SuspendLayout();
            int width = ClientSize.Width - 24;
            // 
            // comboBoxEnable
            // 
            comboBoxEnable.Name = "comboBoxEnable";
            comboBoxEnable.Location = new Point(12, 12);
            comboBoxEnable.Size = new Size(width, 20);
            comboBoxEnable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxEnable.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // comboBoxTransport
            // 
            comboBoxTransport.Name = "comboBoxTransport";
            comboBoxTransport.Location = new Point(12, 38);
            comboBoxTransport.Size = new Size(width, 20);
            comboBoxTransport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTransport.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // spinEditPeriod
            // 
            spinEditPeriod.Name = "spinEditPeriod";
            spinEditPeriod.Location = new Point(12, 64);
            spinEditPeriod.Size = new Size(80, 20);
            spinEditPeriod.Properties.IsFloatValue = false;
            spinEditPeriod.Properties.MinValue = 1;
            spinEditPeriod.Properties.MaxValue = MaxPeriod;
            spinEditPeriod.Value = 1;
            // 
            // comboBoxTimeUnits
            // 
            comboBoxTimeUnits.Name = "comboBoxTimeUnits";
            comboBoxTimeUnits.Location = new Point(98, 64);
            comboBoxTimeUnits.Size = new Size(width - 86, 20);
            comboBoxTimeUnits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTimeUnits.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // SetAutotrackingPeriodBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + 96);
            Controls.Add(comboBoxEnable);
            Controls.Add(comboBoxTransport);
            Controls.Add(spinEditPeriod);
            Controls.Add(comboBoxTimeUnits);
            Name = "SetAutotrackingPeriodBuilderForm";
            ResumeLayout(false);
        }
    }
}
