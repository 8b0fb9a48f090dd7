// Stand-in for DevExpress CheckEdit, SpinEdit, PictureEdit and ProgressBarControl: editors hosting a CheckBox,
// NumericUpDown, PictureBox and ProgressBar.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseCheckEdit : BaseEdit
    {
    }

    // EditValue is a bool; a click asks EditValueChanging before the box changes.
    public class CheckEdit : BaseCheckEdit
    {
        readonly CheckBox checkBox = new CheckBox { AutoCheck = false, AutoSize = false };

        public CheckEdit()
        {
            HostInner(checkBox);
            checkBox.Click += (s, e) => { if (!Properties.ReadOnly) SetEditValue(!Checked, false); };
            Size = new Size(75, 19);
            SetEditValue(false, false);
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }

        public RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)PropertiesCore;

        public bool Checked
        {
            get => EditValue is bool b && b;
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        public override string Text
        {
            get => checkBox.Text;
            set { checkBox.Text = value; OnTextChanged(EventArgs.Empty); }
        }

        internal override void UpdateDisplay() { checkBox.Checked = Checked; }

        internal override void OnEditValueChanged() { CheckedChanged?.Invoke(this, EventArgs.Empty); }

        internal override void OnPropertiesChanged()
        {
            if (Properties.Caption != null)
                checkBox.Text = Properties.Caption;
            base.OnPropertiesChanged();
        }
    }

    public class BaseSpinEdit : ButtonEdit
    {
        internal override bool ShowsEditorButtons => false;
    }

    // Value stays within MinValue..MaxValue (both 0: no limit), as NumericUpDown throws outside its range.
    public class SpinEdit : BaseSpinEdit
    {
        /// <summary>
        /// When both limits are 0, values are still held within plus or minus this bound, while
        /// DevExpress leaves such a SpinEdit unbounded.
        /// </summary>
        const decimal NoLimit = 1000000000m;

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }

        internal override Control CreateInnerEditor()
        {
            var spin = new NumericUpDown();
            spin.ValueChanged += (s, e) => { if (!IsUpdatingDisplay) SetEditValue(spin.Value, true); };
            spin.Leave += (s, e) => RefreshDisplay();
            return spin;
        }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)PropertiesCore;

        NumericUpDown Spin => (NumericUpDown)Inner;

        public decimal Value
        {
            get => EditValue == null ? 0m : Convert.ToDecimal(EditValue, CultureInfo.InvariantCulture);
            set => EditValue = Clamp(value);
        }

        public override object EditValue
        {
            get => base.EditValue;
            set => base.EditValue = value == null ? (object)null : Clamp(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }

        decimal Min => Properties.MinValue == 0 && Properties.MaxValue == 0 ? -NoLimit : Properties.MinValue;
        decimal Max => Properties.MinValue == 0 && Properties.MaxValue == 0 ? NoLimit : Math.Max(Properties.MinValue, Properties.MaxValue);

        decimal Clamp(decimal v) { return Math.Max(Min, Math.Min(Max, v)); }

        internal override void ApplyProperties()
        {
            var spin = Spin;
            spin.Minimum = Min;
            spin.Maximum = Max;
            spin.Increment = Properties.ReadOnly ? 0 : Properties.Increment > 0 ? Properties.Increment : 1;
            spin.DecimalPlaces = Properties.IsFloatValue ? Math.Max(Scale(Properties.Increment), Scale(Value)) : 0;
            spin.ReadOnly = Properties.ReadOnly;
        }

        static int Scale(decimal d) { return (decimal.GetBits(d)[3] >> 16) & 0xFF; }

        internal override void UpdateDisplay()
        {
            var v = Clamp(Value);
            var spin = Spin;
            if (Properties.IsFloatValue && Scale(v) > spin.DecimalPlaces)
                spin.DecimalPlaces = Math.Min(10, Scale(v));
            if (spin.Value != v)
                spin.Value = v;
            spin.Text = v.ToString("F" + spin.DecimalPlaces, CultureInfo.CurrentCulture);
        }

        // A typed number is taken as it is typed: Mono's NumericUpDown misses the first edit after it rewrote its own
        // text unchanged, and leaves the field showing a number it clamped.
        internal override void OnInnerTextChanged()
        {
            if (decimal.TryParse(Spin.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var typed))
                SetEditValue(Clamp(typed), true);
        }
    }

    public class PictureEdit : BaseEdit
    {
        readonly PictureBox pictureBox = new PictureBox();

        public PictureEdit()
        {
            HostInner(pictureBox);
            OnPropertiesChanged();
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }

        public RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)PropertiesCore;

        public Image Image
        {
            get => EditValue as Image;
            set => EditValue = value;
        }

        internal override void UpdateDisplay() { pictureBox.Image = Image; }

        internal override void OnPropertiesChanged()
        {
            switch (Properties.SizeMode) {
                case PictureSizeMode.Stretch:
                // The horizontal and vertical modes stretch both ways here, while DevExpress
                // stretches the image only along the named direction.
                case PictureSizeMode.StretchHorizontal:
                case PictureSizeMode.StretchVertical: pictureBox.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: pictureBox.SizeMode = PictureBoxSizeMode.Zoom; break;
                case PictureSizeMode.Squeeze:
                    var image = Image;
                    pictureBox.SizeMode = image != null && (image.Width > pictureBox.Width || image.Height > pictureBox.Height) ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
                    break;
                default: pictureBox.SizeMode = PictureBoxSizeMode.Normal; break;
            }
            base.OnPropertiesChanged();
        }

        internal override void OnEditValueChanged() { OnPropertiesChanged(); }
    }

    public class ProgressBarBaseControl : BaseEdit
    {
    }

    // EditValue is the position, kept within 0..Maximum.
    public class ProgressBarControl : ProgressBarBaseControl
    {
        readonly ProgressBar progressBar = new ProgressBar { Minimum = 0 };

        public ProgressBarControl()
        {
            HostInner(progressBar);
            OnPropertiesChanged();
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }

        public RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)PropertiesCore;

        internal override void UpdateDisplay()
        {
            // Only Properties.Maximum is read, so the bar always starts at 0, and a value that is
            // not a number shows as 0.
            int position = 0;
            if (EditValue != null) {
                try {
                    position = Convert.ToInt32(EditValue, CultureInfo.InvariantCulture);
                } catch (FormatException) {
                } catch (InvalidCastException) {
                } catch (OverflowException) {
                }
            }
            progressBar.Maximum = Math.Max(0, Properties.Maximum);
            progressBar.Value = Math.Max(0, Math.Min(progressBar.Maximum, position));
        }
    }
}
