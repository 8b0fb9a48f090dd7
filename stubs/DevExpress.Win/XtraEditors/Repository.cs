// Stand-in for DevExpress.XtraEditors.Repository: editor settings shared by a stand-alone editor, a grid
// column (ColumnEdit) or a bar edit item. Each item builds the matching stand-in editor and formats cell text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        // A copy made for an in-place editor raises its events through the item it was copied from.
        RepositoryItem eventSource;

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        public string Name { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public bool AllowFocused { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }

        public event KeyEventHandler KeyDown;
        public event EventHandler EditValueChanged;

        internal event EventHandler PropertiesChanged;

        /// <summary>
        /// BeginInit does nothing in this stub, so every setter still raises PropertiesChanged at
        /// once during initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { OnPropertiesChanged(); }

        internal void OnPropertiesChanged() { PropertiesChanged?.Invoke(this, EventArgs.Empty); }

        RepositoryItem Handlers => eventSource ?? this;

        internal void RaiseKeyDown(object sender, KeyEventArgs e) { Handlers.KeyDown?.Invoke(sender, e); }
        internal void RaiseEditValueChanged(object sender) { Handlers.EditValueChanged?.Invoke(sender, EventArgs.Empty); }

        // The editor this item describes.
        internal virtual BaseEdit CreateEditor() { return new TextEdit(); }

        // Takes the settings of another item; events are then raised to that item's handlers.
        internal void AssignLinked(RepositoryItem source)
        {
            Assign(source);
            eventSource = source.Handlers;
            OnPropertiesChanged();
        }

        /// <summary>
        /// In this stub, Assign is internal and copies only part of an item. AccessibleName,
        /// AccessibleDescription, ShowNullValuePrompt, NullValuePromptShowForEmptyValue and the
        /// settings of memo, check, picture and progress-bar items are left as they were. The
        /// public DevExpress Assign copies an item's settings.
        /// </summary>
        internal virtual void Assign(RepositoryItem source)
        {
            Name = source.Name;
            AllowFocused = source.AllowFocused;
            AutoHeight = source.AutoHeight;
            BorderStyle = source.BorderStyle;
            Appearance.Assign(source.Appearance);
            DisplayFormat.FormatString = source.DisplayFormat.FormatString;
            DisplayFormat.Format = source.DisplayFormat.Format;
            DisplayFormat.FormatType = source.DisplayFormat.FormatType;
            EditFormat.FormatString = source.EditFormat.FormatString;
            EditFormat.Format = source.EditFormat.Format;
            EditFormat.FormatType = source.EditFormat.FormatType;
            readOnly = source.readOnly;
        }

        // Text shown for a value in a cell or a bar item.
        internal virtual string GetDisplayText(object value) { return DisplayFormat.FormatValue(value); }

        // Image shown beside the text in a cell.
        internal virtual Image GetDisplayImage(object value) { return null; }

        internal RepositoryItem EventSource => Handlers;
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;

        public MaskProperties Mask { get; } = new MaskProperties();
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public ShowNullValuePromptOptions ShowNullValuePrompt { get; set; }

        internal override BaseEdit CreateEditor() { return new TextEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemTextEdit t) {
                maxLength = t.maxLength;
                NullValuePrompt = t.NullValuePrompt;
                Mask.EditMask = t.Mask.EditMask;
                Mask.MaskType = t.Mask.MaskType;
                Mask.IgnoreMaskBlank = t.Mask.IgnoreMaskBlank;
            }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons.Changed += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ((RepositoryItemButtonEdit)EventSource).ButtonClick?.Invoke(sender, e); }

        internal override BaseEdit CreateEditor() { return new ButtonEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemButtonEdit b) {
                textEditStyle = b.textEditStyle;
                Buttons.Clear();
                Buttons.AddRange(new System.Collections.Generic.List<EditorButton>(b.Buttons).ToArray());
            }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemComboBox c) {
                Items.Clear();
                Items.AddRange(new System.Collections.Generic.List<object>(c.Items).ToArray());
            }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox()
        {
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        /// <summary>
        /// This hides the base Items with a second, separate collection. Code that reaches this
        /// item as a RepositoryItemComboBox therefore sees an empty or different list. In
        /// DevExpress, both properties return one collection.
        /// </summary>
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }

        public event CancelEventHandler QueryPopUp;

        internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { ((RepositoryItemImageComboBox)EventSource).QueryPopUp?.Invoke(sender, e); }

        internal override BaseEdit CreateEditor() { return new ImageComboBoxEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemImageComboBox c) {
                SmallImages = c.SmallImages;
                Items.Clear();
                foreach (var item in c.Items)
                    Items.Add(new ImageComboBoxItem(item.Description, item.Value, item.ImageIndex));
            }
        }

        internal override string GetDisplayText(object value)
        {
            var item = Items.FindByValue(value);
            return item != null ? item.Description ?? string.Empty : base.GetDisplayText(value);
        }

        internal override Image GetDisplayImage(object value)
        {
            var item = Items.FindByValue(value);
            return item == null ? null : ImageCollection.GetImage(SmallImages, item.ImageIndex);
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public DefaultBoolean AllowNullInput { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public string EditMask { get; set; }

        internal override BaseEdit CreateEditor() { return new DateEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemDateEdit d) {
                AllowNullInput = d.AllowNullInput;
                EditMask = d.EditMask;
            }
        }

        internal override string GetDisplayText(object value)
        {
            if (value is DateTime dt)
                return dt.ToString(string.IsNullOrEmpty(DisplayFormat.FormatString) ? "g" : DisplayFormat.FormatString, DisplayFormat.Format);
            return base.GetDisplayText(value);
        }
    }

    // Colour cells: shown as the colour's name beside a swatch.
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        internal override string GetDisplayText(object value)
        {
            if (value is Color c)
                return c.IsNamedColor ? c.Name : string.Format("{0}, {1}, {2}", c.R, c.G, c.B);
            return base.GetDisplayText(value);
        }

        internal override Image GetDisplayImage(object value)
        {
            if (!(value is Color c))
                return null;
            var bitmap = new Bitmap(16, 12);
            using (var g = Graphics.FromImage(bitmap)) {
                using (var b = new SolidBrush(c))
                    g.FillRectangle(b, 0, 0, 15, 11);
                g.DrawRectangle(Pens.Black, 0, 0, 15, 11);
            }
            return bitmap;
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal increment = 1, minValue, maxValue;
        bool isFloatValue = true;

        public decimal Increment { get => increment; set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnPropertiesChanged(); } }
        public decimal MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new SpinEdit(); }

        internal override void Assign(RepositoryItem source)
        {
            base.Assign(source);
            if (source is RepositoryItemSpinEdit s) {
                increment = s.increment;
                isFloatValue = s.isFloatValue;
                minValue = s.minValue;
                maxValue = s.maxValue;
            }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical;
        bool wordWrap = true;

        public ScrollBars ScrollBars { get => scrollBars; set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get => wordWrap; set { wordWrap = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new MemoEdit(); }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        internal override BaseEdit CreateEditor() { return new HyperLinkEdit(); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;

        public bool AutoWidth { get; set; }
        public string Caption { get => caption; set { caption = value; OnPropertiesChanged(); } }
        public object DisplayValueChecked { get; set; }
        public object DisplayValueGrayed { get; set; }
        public object DisplayValueUnchecked { get; set; }

        internal override BaseEdit CreateEditor() { return new CheckEdit(); }

        internal override string GetDisplayText(object value)
        {
            object shown = value is bool b ? (b ? DisplayValueChecked : DisplayValueUnchecked) : DisplayValueGrayed;
            return shown != null ? Convert.ToString(shown) : base.GetDisplayText(value);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;

        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public bool ShowMenu { get; set; } = true;
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new PictureEdit(); }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        int maximum = 100;

        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new ProgressBarControl(); }
    }

    public class RepositoryItemCollection : DxCollection<RepositoryItem>
    {
    }
}
