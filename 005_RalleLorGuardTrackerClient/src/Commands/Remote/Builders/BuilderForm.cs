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
        private readonly IUnit[] units;
        
        private readonly RemoteCommandPriority priority;
        
        /// <summary>
        /// Used by the designer. Units stays null here, and the Fast option stays disabled.
        /// </summary>
        public BuilderForm()
        {
            InitializeComponent();
        } // BuilderForm

        public BuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : this()
        {
            this.units = units;
            this.priority = priority;
        } // BuilderForm

        internal virtual RemoteCommandType CommandType
        {
            // Subclasses must override this and CreateCommandCore. The base versions throw.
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

        protected virtual bool IsSendEnabled
        {
            get { return true; }
        } // IsSendEnabled

        /// <summary>
        /// A null from CreateCommandCore passes through without setting Fast.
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
            
            // CommandType throws in the base class, so transport setup must not run in the
            // designer.
            if (DesignMode) return;

            // Order matters. The first selection is applied explicitly before the handler is
            // attached, so it is handled once. OnLoadCore then sees a chosen transport, and the
            // send button is evaluated last, after subclass setup.
            InitDeliveryTransport();
            OnDeliveryTransportChanged();
            comboBoxDeliveryTransportSelector.SelectedIndexChanged += new EventHandler(OnComboBoxDeliveryTransportSelectorSelectedIndexChanged);
            
            OnLoadCore();

            UpdateSendEnabled();
        } // OnLoad
        
        protected virtual void OnLoadCore()
        {
        } // OnLoadCore
        
        protected virtual void OnDeliveryTransportChanged()
        {
            UpdateCheckEditFast();
        } // OnDeliveryTransportChanged
        
        protected virtual RemoteCommand CreateCommandCore(IUnit unit)
        {
            throw new InternalException();
        } // CreateCommandCore
        
        /// <summary>
        /// Subclasses call this whenever an input that affects IsSendEnabled changes.
        /// </summary>
        protected void UpdateSendEnabled()
        {
            buttonExecute.Enabled = IsSendEnabled;
        } // UpdateSendEnabled
        
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        } // buttonOk_Click

        private void OnComboBoxDeliveryTransportSelectorSelectedIndexChanged(object sender, EventArgs e)
        {
            OnDeliveryTransportChanged();
        } // OnComboBoxDeliveryTransportSelectorSelectedIndexChanged
        
        private void InitDeliveryTransport()
        {
            bool isMobileNetworkSupported;
            bool isSmsSupported;
            bool isEmailSupported;
            bool isLoraSupported;
            bool isHttpSupported;
            // With no units, transport support comes from the command type alone.
            if (MiscUtils.IsArrayNullOrEmpty(Units))
            {
                isMobileNetworkSupported = CommandType.IsDeliveryTransportSupported(Transport.MobileNetwork);
                isSmsSupported = CommandType.IsDeliveryTransportSupported(Transport.Sms);
                isEmailSupported = CommandType.IsDeliveryTransportSupported(Transport.Email);
                isLoraSupported = CommandType.IsDeliveryTransportSupported(Transport.Lora);
                isHttpSupported = CommandType.IsDeliveryTransportSupported(Transport.Http);
            }
            else
            {
                // A transport is offered if any one unit supports it, not only if all do.
                isMobileNetworkSupported = Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, Transport.MobileNetwork)) != null;
                isSmsSupported = Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, Transport.Sms)) != null;
                isEmailSupported = Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, Transport.Email)) != null;
                isLoraSupported = Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, Transport.Lora)) != null;
                isHttpSupported = Units.FirstOrDefault(unit => unit.Device.GetFeatures().IsRemoteCommandSupported(CommandType, Transport.Http)) != null;
            }
            
            comboBoxDeliveryTransportSelector.Init(isMobileNetworkSupported, 
                                                   isSmsSupported, 
                                                   isEmailSupported, 
                                                   isLoraSupported, 
                                                   isHttpSupported);

            // A configured preference wins only if some unit (or the command type) supports that
            // transport. Lora has no preference branch, so a Lora setting falls to the fixed
            // order: mobile network, SMS, e-mail, Lora, web. If nothing is supported, the selector
            // keeps its default.
            if (GTClient.Instance.Config.CommandPriorityTransport == Transport.MobileNetwork && isMobileNetworkSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.MobileNetwork;
            else if (GTClient.Instance.Config.CommandPriorityTransport == Transport.Sms && isSmsSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Sms;
            else if (GTClient.Instance.Config.CommandPriorityTransport == Transport.Email && isEmailSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Email;
            else if (GTClient.Instance.Config.CommandPriorityTransport == Transport.Http && isHttpSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Http;
            else if (isMobileNetworkSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.MobileNetwork;
            else if (isSmsSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Sms;
            else if (isEmailSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Email;
            else if (isLoraSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Lora;
            else if (isHttpSupported)
                comboBoxDeliveryTransportSelector.Transport = Transport.Http;
        } // InitDeliveryTransport
        
        private void UpdateCheckEditFast()
        {
            // Fast is offered only for more than one unit over the mobile network. Disabling it
            // also clears it, so a hidden stale check never reaches CreateCommand.
            checkEditFast.Enabled = (Units != null) && (Units.Length > 1) && (DeliveryTransport == Transport.MobileNetwork);
            if (!checkEditFast.Enabled)
                checkEditFast.Checked = false;
        } // UpdateCheckEditFast
    } // BuilderForm
} // RalleLor.GuardTracker.Client.Commands.Remote.Builders
