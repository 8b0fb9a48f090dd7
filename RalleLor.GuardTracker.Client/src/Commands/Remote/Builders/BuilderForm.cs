/*
 * Base dialog for building remote commands for a set of units. On load it fills the delivery
 * transport selector with the transports that the command type or the units support, and picks the
 * configured preferred transport when it is supported. It also keeps the Fast check box in step
 * with the unit count. Subclasses supply CommandType and CreateCommandCore. CreateCommand wraps
 * CreateCommandCore and stamps each command it returns with the Fast setting.
 */
using System;
using System.Linq;

using DevExpress.XtraEditors;

using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

using Transport = RalleLor.GuardTracker.Common.Transport;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class BuilderForm : XtraForm
    {
        /// <summary>
        /// Units chosen by the caller; null when the parameterless constructor is used, which
        /// UpdateCheckEditFast checks for.
        /// </summary>
        private readonly IUnit[] units;
        
        private readonly RemoteCommandPriority priority;
        
        public BuilderForm()
        {
            InitializeComponent();
        } // BuilderForm

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the fields are
        /// set.
        /// </summary>
        public BuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : this()
        {
            this.units = units;
            this.priority = priority;
        } // BuilderForm

        /// <summary>
        /// The base version throws, so every concrete builder must override it; the transport
        /// lookup reads it during OnLoad.
        /// </summary>
        internal virtual RemoteCommandType CommandType
        {
            get { throw new InternalException(); }
        } // CommandType

        internal IUnit[] Units
        {
            get { return units; }
        } // Units

        internal Transport DeliveryTransport
        {
            get { return comboBoxDeliveryTransportSelector.Transport; }
        } // DeliveryTransport

        protected RemoteCommandPriority Priority
        {
            get { return priority; }
        } // Priority

        /// <summary>
        /// Subclasses override this to block sending until their inputs are ready; it takes effect
        /// only through UpdateSendEnabled, so they must call that after their state changes.
        /// </summary>
        protected virtual bool IsSendEnabled
        {
            get { return true; }
        } // IsSendEnabled

        /// <summary>
        /// Returns null when the subclass builds no command for this unit. Otherwise Fast is copied
        /// from the check box, which is cleared whenever there are fewer than two units.
        /// </summary>
        public RemoteCommand CreateCommand(IUnit unit)
        {
            RemoteCommand command = CreateCommandCore(unit);
            if (command == null)
                return null;
            command.Fast = checkEditFast.Checked;
            return command;
        } // CreateCommand

        public void SetOkButtonText(String okText)
        {
            buttonExecute.Text = okText;
        } // SetOkButtonText
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // In the designer the runtime setup below is skipped, since it reads application
            // config and subclass overrides.
            if (DesignMode) return;

            InitDeliveryTransport();
            // Called directly because the handler is attached only afterwards, so the selection
            // made by InitDeliveryTransport raises no event here.
            OnDeliveryTransportChanged();
            comboBoxDeliveryTransportSelector.SelectedIndexChanged += new EventHandler(OnComboBoxDeliveryTransportSelectorSelectedIndexChanged);
            
            // Subclass setup runs after the transport is chosen. UpdateSendEnabled runs last so
            // that IsSendEnabled sees what OnLoadCore prepared.
            OnLoadCore();

            UpdateSendEnabled();
        } // OnLoad
        
        protected virtual void OnLoadCore()
        {
        } // OnLoadCore
        
        /// <summary>
        /// Overrides should call the base so the Fast check box stays updated when the transport
        /// changes.
        /// </summary>
        protected virtual void OnDeliveryTransportChanged()
        {
            UpdateCheckEditFast();
        } // OnDeliveryTransportChanged
        
        /// <summary>
        /// The base version throws; overrides may return null to skip a unit, and CreateCommand
        /// passes that null on.
        /// </summary>
        protected virtual RemoteCommand CreateCommandCore(IUnit unit)
        {
            throw new InternalException();
        } // CreateCommandCore
        
        protected void UpdateSendEnabled()
        {
            buttonExecute.Enabled = IsSendEnabled;
        } // UpdateSendEnabled
        
        /// <summary>
        /// Setting DialogResult closes the modal dialog with OK; cancelling relies on
        /// buttonCancel's DialogResult.Cancel set in the designer.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        } // buttonOk_Click

        private void OnComboBoxDeliveryTransportSelectorSelectedIndexChanged(object sender, EventArgs e)
        {
            OnDeliveryTransportChanged();
        } // OnComboBoxDeliveryTransportSelectorSelectedIndexChanged
        
        private void InitDeliveryTransport()
        {
            // Each flag is true if any unit supports that transport, or, with no units, if the
            // command type does.
            bool isTcpSupported = IsDeliveryTransportSupported(Transport.TCP);
            bool isCsdSupported = IsDeliveryTransportSupported(Transport.CSD);
            bool isSmsSupported = IsDeliveryTransportSupported(Transport.SMS);
            bool isVoiceCallSupported = IsDeliveryTransportSupported(Transport.VoiceCall);
            bool isModbusSupported = IsDeliveryTransportSupported(Transport.Modbus);

            comboBoxDeliveryTransportSelector.Init(isTcpSupported,
                                                   isCsdSupported,
                                                   isSmsSupported,
                                                   isVoiceCallSupported,
                                                   isModbusSupported);

            // A configured preference wins only if some unit (or the command type) supports that
            // transport; otherwise the selector keeps its first item (order TCP, CSD, SMS, voice
            // call, Modbus).
            var preferred = GTClient.Instance.Config.CommandPriorityTransport;
            if (IsDeliveryTransportSupported(preferred))
                comboBoxDeliveryTransportSelector.Transport = preferred;
        } // InitDeliveryTransport

        /// <summary>
        /// With no units, transport support comes from the command type alone; otherwise a
        /// transport is offered if any one unit supports it, not only if all do.
        /// </summary>
        private bool IsDeliveryTransportSupported(Transport transport)
        {
            if (MiscUtils.IsArrayNullOrEmpty(Units))
                return CommandType.IsDeliveryTransportSupported(transport);

            // For example, with two units where only one supports SMS for this command type, SMS
            // is still offered.
            return Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, transport)) != null;
        } // IsDeliveryTransportSupported
        
        private void UpdateCheckEditFast()
        {
            // Fast is offered only for more than one unit. Disabling it also clears it, so a hidden
            // stale check never reaches CreateCommand.
            checkEditFast.Enabled = (Units != null) && (Units.Length > 1);
            if (!checkEditFast.Enabled)
                checkEditFast.Checked = false;
        } // UpdateCheckEditFast
    } // BuilderForm
} // RalleLor.GuardTracker.Client.Commands.Remote.Builders
