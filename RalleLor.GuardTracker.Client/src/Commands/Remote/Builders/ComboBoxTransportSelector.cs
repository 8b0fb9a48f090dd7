/*
 * A DevExpress combo box that lists delivery transports as ComboItem<Transport> entries and
 * exposes the selected one as a typed Transport value. Init rebuilds the list from five flags and
 * selects the first entry. The Transport property reads and writes the selection through that same
 * item list, so Init must run before Transport is set, or the setter finds no item to select.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    class ComboBoxTransportSelector : ComboBoxEdit
    {
        public ComboBoxTransportSelector()
        {
            // Hides the text box so a value can only be picked from the list, never typed.
            this.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Transport Transport 
        {
            // Returns the default transport when nothing is selected, e.g. when the list is empty.
            get
            {
                ComboItem<Transport> item = SelectedItem as ComboItem<Transport>;
                return item != null ? item.Value : default(Transport);
            }
            set
            {
                // Matches on the enum value; if no item holds the value, the current selection
                // stays as it was.
                foreach (ComboItem<Transport> item in Properties.Items)
                {
                    if (item.Value == value)
                    {
                        SelectedItem = item;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Hidden from designer serialization so the designer does not store an edit value that
        /// Init would replace.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value; }
        }

        public void Init(bool tcp, bool csd, bool sms, bool voiceCall, bool modbus)
        {
            // Batches the item changes; the finally block makes sure EndUpdate runs even if adding
            // an item throws.
            BeginUpdate();
            try
            {
                this.Properties.Items.Clear();

                // Items are added in a fixed order whatever the flags, e.g. Init(false, true,
                // true, false, false) lists CSD then SMS.
                if (tcp) this.Properties.Items.Add(new ComboItem<Transport>(Transport.TCP, Transport.TCP.ConvertToString()));
                if (csd) this.Properties.Items.Add(new ComboItem<Transport>(Transport.CSD, Transport.CSD.ConvertToString()));
                if (sms) this.Properties.Items.Add(new ComboItem<Transport>(Transport.SMS, Transport.SMS.ConvertToString()));
                if (voiceCall) this.Properties.Items.Add(new ComboItem<Transport>(Transport.CLIP, Transport.CLIP.ConvertToString()));
                if (modbus) this.Properties.Items.Add(new ComboItem<Transport>(Transport.MODBUS, Transport.MODBUS.ConvertToString()));
                
                // Selects the first enabled transport, e.g. CSD in the example above.
                SelectedIndex = 0;
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
