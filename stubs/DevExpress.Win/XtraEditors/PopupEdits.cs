// Stand-in for DevExpress popup editors (PopupBaseEdit, ComboBoxEdit, ImageComboBoxEdit, DateEdit) and their
// popup forms: a hosted ComboBox for the lists, a text box with a calendar popup for dates.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        internal override bool ShowsEditorButtons => false;
    }

    // EditValue is the selected item (or the typed text when the text box is enabled).
    public class ComboBoxEdit : PopupBaseEdit
    {
        int selectedIndex = -1;

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

        internal override Control CreateInnerEditor()
        {
            var combo = new ComboBox { IntegralHeight = false, MaxDropDownItems = 12 };
            combo.SelectedIndexChanged += (s, e) => { if (!IsUpdatingDisplay) OnComboSelectedIndexChanged(); };
            combo.DropDown += (s, e) => OnDropDown();
            return combo;
        }

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)PropertiesCore;

        internal ComboBox ComboBox => (ComboBox)Inner;

        public event EventHandler SelectedIndexChanged;

        internal virtual IList ModelItems => Properties.Items;
        internal virtual object ValueOf(object item) { return item; }

        internal int IndexOfValue(object value)
        {
            var items = ModelItems;
            for (int i = 0; i < items.Count; i++)
                if (Equals(ValueOf(items[i]), value))
                    return i;
            return -1;
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set {
                var items = ModelItems;
                if (value < 0 || value >= items.Count)
                    EditValue = null;
                else
                    EditValue = ValueOf(items[value]);
            }
        }

        public object SelectedItem
        {
            get => selectedIndex >= 0 && selectedIndex < ModelItems.Count ? ModelItems[selectedIndex] : null;
            set {
                int index = value == null ? -1 : ModelItems.IndexOf(value);
                SelectedIndex = index;
            }
        }

        public void BeginUpdate() { BeginItemsUpdate(); }
        public void EndUpdate() { EndItemsUpdate(); }

        internal virtual void BeginItemsUpdate() { Properties.Items.BeginUpdate(); }
        internal virtual void EndItemsUpdate() { Properties.Items.EndUpdate(); }

        internal override bool IsTextEditorDisabled => Properties.TextEditStyle != TextEditStyles.Standard;

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            var combo = ComboBox;
            combo.DropDownStyle = IsTextEditorDisabled ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            // A ReadOnly combo is disabled and greyed out here; in DevExpress a read-only editor
            // stays enabled and can take focus.
            combo.Enabled = !Properties.ReadOnly;
            if (Properties.MaxLength > 0 && combo.DropDownStyle == ComboBoxStyle.DropDown)
                combo.MaxLength = Properties.MaxLength;
            combo.BeginUpdate();
            try {
                combo.Items.Clear();
                foreach (var item in ModelItems)
                    combo.Items.Add(item ?? string.Empty);
            } finally {
                combo.EndUpdate();
            }
        }

        internal override void UpdateDisplay()
        {
            int index = IndexOfValue(EditValue);
            var combo = ComboBox;
            if (index >= 0 && index < combo.Items.Count) {
                if (combo.SelectedIndex != index)
                    combo.SelectedIndex = index;
            } else {
                if (combo.SelectedIndex != -1)
                    combo.SelectedIndex = -1;
                if (combo.DropDownStyle == ComboBoxStyle.DropDown)
                    combo.Text = EditValue == null ? string.Empty : Convert.ToString(EditValue);
            }
            SetSelectedIndex(index);
        }

        void SetSelectedIndex(int index)
        {
            if (selectedIndex == index)
                return;
            selectedIndex = index;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnComboSelectedIndexChanged()
        {
            int index = ComboBox.SelectedIndex;
            if (index < 0 || index >= ModelItems.Count)
                return;
            if (SetEditValue(ValueOf(ModelItems[index]), true))
                SetSelectedIndex(index);
        }

        internal override void OnInnerTextChanged()
        {
            if (ComboBox.DropDownStyle != ComboBoxStyle.DropDown)
                return;
            int index = ComboBox.FindStringExact(ComboBox.Text);
            if (index >= 0 && index == ComboBox.SelectedIndex)
                return;
            SetEditValue(ComboBox.Text, true);
            SetSelectedIndex(-1);
            OnTextChanged(EventArgs.Empty);
        }

        internal virtual void OnDropDown() { }
    }

    // Items carry a description, a value and an image; EditValue is the selected item's value.
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageComboBox(); }

        internal override Control CreateInnerEditor()
        {
            var combo = (ComboBox)base.CreateInnerEditor();
            combo.DrawMode = DrawMode.OwnerDrawFixed;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DrawItem += OnDrawItem;
            return combo;
        }

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)PropertiesCore;

        internal override IList ModelItems => Properties.Items;
        internal override object ValueOf(object item) { return (item as ImageComboBoxItem)?.Value; }
        internal override bool IsTextEditorDisabled => true;
        internal override void BeginItemsUpdate() { Properties.Items.BeginUpdate(); }
        internal override void EndItemsUpdate() { Properties.Items.EndUpdate(); }

        internal override void OnDropDown()
        {
            var e = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, e);
            if (e.Cancel)
                BeginInvoke((Action)(() => ComboBox.DroppedDown = false));
        }

        void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < ComboBox.Items.Count) {
                var item = ComboBox.Items[e.Index] as ImageComboBoxItem;
                int x = e.Bounds.Left + 2;
                var image = item == null ? null : ImageCollection.GetImage(Properties.SmallImages, item.ImageIndex);
                if (image != null) {
                    e.Graphics.DrawImage(image, x, e.Bounds.Top + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                    x += image.Width + 3;
                }
                TextRenderer.DrawText(e.Graphics, item?.Description ?? string.Empty, e.Font, new Rectangle(x, e.Bounds.Top, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
        }
    }

    // A date text box with a drop-down button that opens a calendar; raises Popup with itself as sender.
    public class DateEdit : PopupBaseEdit, IPopupControl
    {
        readonly Button dropButton = new Button { Text = "v", Width = 22, Dock = DockStyle.Right, FlatStyle = FlatStyle.System, TabStop = false };
        PopupDateEditForm popupForm;

        public DateEdit()
        {
            Controls.Add(dropButton);
            dropButton.SendToBack();
            dropButton.Click += (s, e) => ShowPopup();
        }

        internal override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)PropertiesCore;

        public Form PopupWindow => popupForm;

        public event EventHandler Popup;

        public DateTime DateTime
        {
            get => EditValue is DateTime dt ? dt : DateTime.MinValue;
            set => EditValue = value;
        }

        internal override void OnInnerTextChanged() { }

        internal override void OnInnerValidating(CancelEventArgs e) { ParseText(); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                ParseText();
            else if (e.KeyCode == Keys.Down && e.Alt)
                ShowPopup();
        }

        string shownText = string.Empty;

        internal override void UpdateDisplay()
        {
            shownText = EditValue is DateTime dt ? dt.ToString(DisplayFormatString, Properties.DisplayFormat.Format ?? CultureInfo.CurrentCulture) : string.Empty;
            Inner.Text = shownText;
        }

        string DisplayFormatString => string.IsNullOrEmpty(Properties.DisplayFormat.FormatString) ? "d" : Properties.DisplayFormat.FormatString;

        // Takes typed text; the text shown for the current value (which may drop the time) is left alone.
        void ParseText()
        {
            if (Inner.Text == shownText)
                return;
            var text = Inner.Text.Trim();
            if (text.Length == 0) {
                if (Properties.AllowNullInput != DefaultBoolean.False)
                    SetEditValue(null, true);
                else
                    RefreshDisplay();
                return;
            }
            var culture = Properties.EditFormat.Format ?? CultureInfo.CurrentCulture;
            var format = !string.IsNullOrEmpty(Properties.EditMask) ? Properties.EditMask : Properties.EditFormat.FormatString;
            if ((!string.IsNullOrEmpty(format) && DateTime.TryParseExact(text, format, culture, DateTimeStyles.AllowWhiteSpaces, out var dt))
                || DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out dt))
                SetEditValue(dt, false);
            else
                RefreshDisplay();
        }

        void ShowPopup()
        {
            if (Properties.ReadOnly || !Enabled)
                return;
            ParseText();
            popupForm?.Close();
            var form = new PopupDateEditForm(this);
            popupForm = form;
            form.Calendar.DateTime = EditValue is DateTime dt ? dt : DateTime.Now;
            Popup?.Invoke(this, EventArgs.Empty);
            form.Location = PointToScreen(new Point(0, Height));
            form.Show(FindForm());
        }

        internal void ClosePopup(bool accept)
        {
            var form = popupForm;
            if (form == null)
                return;
            if (accept)
                SetEditValue(form.Calendar.DateTime, false);
            form.Close();
        }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form
    {
        public PopupBaseForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
        }
    }

    // The calendar a DateEdit drops down: OK (or Enter) takes the date, Esc or leaving the form drops it.
    public class PopupDateEditForm : PopupBaseForm
    {
        readonly DateEdit owner;
        bool closing;

        public PopupDateEditForm(DateEdit owner)
        {
            this.owner = owner;
            Calendar = new CalendarControl { Dock = DockStyle.Top };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            // A date takes effect only through OK or Enter; in the DevExpress DateEdit, clicking a
            // day sets the value and closes the popup.
            ok.Click += (s, e) => Finish(true);
            Controls.Add(Calendar);
            Controls.Add(ok);
            ClientSize = new Size(Calendar.Width, Calendar.Height + ok.Height);
            Deactivate += (s, e) => Finish(false);
        }

        public CalendarControl Calendar { get; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
                Finish(false);
            else if (e.KeyCode == Keys.Enter)
                Finish(true);
        }

        void Finish(bool accept)
        {
            if (closing)
                return;
            closing = true;
            owner.ClosePopup(accept);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            closing = true;
            base.OnFormClosed(e);
        }
    }
}
