using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.Autotracking
{
    /// <summary>
    /// Dialog that switches autotracking on for each selected unit. The unit reports its positions
    /// over SMS or CSD, the only two transports the device command encodes. The form is built in
    /// code and needs no resources of its own.
    /// </summary>
    internal class EnableAutotrackingBuilderForm : BuilderForm
    {
        private ComboBoxEdit comboBoxTransport;

        public EnableAutotrackingBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_EnableAutotracking);

            comboBoxTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.SMS, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_EnableAutotrackingBySms)));
            comboBoxTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.CSD, GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_EnableAutotrackingByCsd)));
            comboBoxTransport.SelectedIndex = 0;
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.EnableAutotracking; }
        }

        /// <summary>
        /// The transport the unit reports over, which need not be the one that delivers the
        /// command.
        /// </summary>
        private Transport ReportTransport
        {
            get { return ((ComboItem<Transport>)comboBoxTransport.SelectedItem).Value; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new EnableAutotrackingCommand(unit == null ? ObjectId.DontCare : unit.Id, DeliveryTransport, Priority, ReportTransport);
        }

        private void InitializeComponent()
        {
            comboBoxTransport = new ComboBoxEdit();
            SuspendLayout();
            // 
            // comboBoxTransport
            // 
            comboBoxTransport.Name = "comboBoxTransport";
            comboBoxTransport.Location = new Point(12, 12);
            comboBoxTransport.Size = new Size(ClientSize.Width - 24, 20);
            comboBoxTransport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxTransport.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelControlCommon
            // 
            panelControlCommon.Dock = DockStyle.Bottom;
            // 
            // EnableAutotrackingBuilderForm
            // 
            ClientSize = new Size(ClientSize.Width, panelControlCommon.Height + 44);
            Controls.Add(comboBoxTransport);
            Name = "EnableAutotrackingBuilderForm";
            ResumeLayout(false);
        }
    }
}
