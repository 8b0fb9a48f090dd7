using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    /// <summary>
    /// Dialog that builds a radio silence command with the chosen silence time for each selected
    /// unit. The form is built in code and needs no resources of its own.
    /// </summary>
    internal class RadioSilenceBuilderForm : BuilderForm
    {
        private ComboBoxEdit comboBoxTime;

        public RadioSilenceBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RadioSilence);

            // One item per silence time, in minutes; the enum value is the number of minutes, so
            // m0 shows as "0 min" (no silence).
            foreach (RadioSilenceTime time in Enum.GetValues(typeof(RadioSilenceTime)))
                comboBoxTime.Properties.Items.Add(new ComboItem<RadioSilenceTime>(time, ((int)time).ToString() + GTLocalizer.GetString(GTStringId.Caption_Units_Minutes)));
            comboBoxTime.SelectedIndex = 0;
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.RadioSilence; }
        }

        private RadioSilenceTime Time
        {
            get { return ((ComboItem<RadioSilenceTime>)comboBoxTime.SelectedItem).Value; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new RadioSilenceCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority, Time);
        }

        private void InitializeComponent()
        {
            comboBoxTime = new ComboBoxEdit();
            SuspendLayout();
            // 
            // comboBoxTime
            // 
            comboBoxTime.Name = "comboBoxTime";
            comboBoxTime.Location = new Point(12, 12);
            comboBoxTime.Size = new Size(ClientSize.Width - 24, 20);
            comboBoxTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTime.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // RadioSilenceBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + 44);
            Controls.Add(comboBoxTime);
            Name = "RadioSilenceBuilderForm";
            ResumeLayout(false);
        }
    }
}
