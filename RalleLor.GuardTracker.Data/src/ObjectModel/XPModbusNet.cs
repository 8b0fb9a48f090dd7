/*
 * Stores a Modbus net: its name, the serial port it uses and the devices polled over it, and
 * refuses a port already taken by another modem or net. The devices are an XPO association in
 * InnerDevices. Editors reach them through a wrapper built on first use, and Devices copies that
 * wrapper into an array. Property validation and whole-object validation both go through the
 * static ValidatePortName, which takes the element to leave out as a parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Modbus net on a serial port, grouping the devices polled over it. Only the port name is
    /// validated.
    /// </summary>
    internal class XPModbusNet : XPValidatedElement, IModbusNet
    {
        private string name;
        private string portName;
        /// <summary>
        /// Built on the first read of EditorDevices and then reused, so every caller works on the
        /// same wrapper over InnerDevices.
        /// </summary>
        private XPElementList<XPDevice, IDevice> editorDevicesWrapper;

        public XPModbusNet(Session session)
            : base(session)
        { }

        /// <summary>
        /// Hidden from the property grid; the grid edits the devices through EditorDevices instead.
        /// </summary>
        [Association]
        [Browsable(false)]
        public XPCollection<XPDevice> InnerDevices
        {
            get { return GetCollection<XPDevice>(nameof(InnerDevices)); }
        }

        public override string ToString()
        {
            return this.GetModbusNetCaption();
        }

        /// <summary>
        /// Only the name is copied: the port belongs to one net or modem, and a device to one net.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            // Any other element type leaves this net unchanged.
            var net = obj as XPModbusNet;
            if (net == null)
                return;

            Name = net.Name;
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            // The cast selects the visitor's IModbusNet overload, not the one for the persistent
            // type.
            visitor.Visit((IModbusNet)this);
        }

        #region Validation

        /// <summary>
        /// Other property names produce no error, since only the port has a rule.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            switch (propertyName)
            {
                case nameof(PortName):
                    ValidatePortName(PortName, info, Session, this);
                    break;
            }
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            if (!ValidatePortName(PortName, info, Session, this)) return;
        }

        /// <summary>
        /// A port must be named and used by one modem or Modbus net only: the others are looked up
        /// in the session, uncommitted ones included, leaving out <paramref name="element"/> itself.
        /// </summary>
        public static bool ValidatePortName(string portName, ErrorInfo info, Session session, XPElement element)
        {
            // A null or empty name fails before any database query runs.
            if (string.IsNullOrEmpty(portName))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidPortName);
                info.ErrorType = ErrorType.Critical;
                return false;
            }

            // The element is compared by reference, so an unsaved net still leaves itself out of
            // the comparison.
            var modemPorts = new XPCollection<XPModem>(PersistentCriteriaEvaluationBehavior.InTransaction, session)
                .Where(modem => modem != element).Select(modem => modem.PortName);
            var netPorts = new XPCollection<XPModbusNet>(PersistentCriteriaEvaluationBehavior.InTransaction, session)
                .Where(net => net != element).Select(net => net.PortName);
            // Case is ignored: a modem on "COM3" and this net on "com3" clash and give the
            // critical already-assigned error.
            if (modemPorts.Concat(netPorts).Any(port => string.Equals(port, portName, StringComparison.OrdinalIgnoreCase)))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_PortNameAlreadyAssigned);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// RefreshProperties.All makes the property grid re-read every property after a change, so
        /// derived captions and error marks follow the new value.
        /// </summary>
        [LocalizedDisplayName("Modem.Name")]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(0)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        [LocalizedDisplayName("Modem.PortName")]
        [Editor(typeof(PortNameEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(1)]
        public string PortName
        {
            get { return portName; }
            set { SetPropertyValue(nameof(PortName), ref portName, value); }
        }

        [LocalizedDisplayName("ModbusNet.Devices")]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(ModbusNetDevicesEditor), typeof(UITypeEditor))]
        [SortOrder(2)]
        public IElementList<IDevice> EditorDevices
        {
            get
            {
                if (editorDevicesWrapper == null)
                    editorDevicesWrapper = new XPElementList<XPDevice, IDevice>(InnerDevices);
                return editorDevicesWrapper;
            }
        }

        [Browsable(false)]
        public IDevice[] Devices
        {
            // Each read copies the wrapper into a new array; setting throws NotSupportedException.
            get { return EditorDevices.ToArray(); }
            set { throw new NotSupportedException(); }
        }

        ObjectId[] IModbusNet.DeviceIds
        {
            // Both accessors throw NotSupportedException, so code that reaches this net through
            // IModbusNet must use Devices instead.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();
    }
}
