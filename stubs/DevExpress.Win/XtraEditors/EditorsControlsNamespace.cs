// Stand-in for DevExpress.XtraEditors.Controls, .Mask, .DXErrorProvider and .ViewInfo: editor buttons, item
// types and collections, event arguments and enums used by the stand-in editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Buttons show these text marks in place of the skin images that DevExpress paints for
    /// predefined button kinds.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Ellipsis, Combo, Close, Plus, Minus, Delete, OK, Search, Clear, Undo, Redo, Down, Up, Left, Right, SpinUp, SpinDown, SpinLeft, SpinRight, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum CameraMenuItemVisibility { Auto, Always, Never }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; set; }

        internal string Glyph
        {
            get {
                switch (Kind) {
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    case ButtonPredefines.Search: return "?";
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown: return "v";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "^";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
                    case ButtonPredefines.Undo: return "<-";
                    case ButtonPredefines.Redo: return "->";
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : DxCollection<EditorButton>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; }
        public CheckState State { get; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

    /// <summary>
    /// Carries only the new value, and read-only; the DevExpress ChangingEventArgs also gives
    /// OldValue and lets a handler replace NewValue.
    /// </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this(string.Empty, null, -1) { }
        public ImageComboBoxItem(object value, int imageIndex) : this(null, value, imageIndex) { }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public ImageComboBoxItem(string description) : this(description, description, -1) { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() { return Description ?? Convert.ToString(Value) ?? string.Empty; }
    }

    public class ImageComboBoxItemCollection : DxCollection<ImageComboBoxItem>
    {
        internal ImageComboBoxItem FindByValue(object value)
        {
            foreach (var item in this)
                if (item != null && Equals(item.Value, value))
                    return item;
            return null;
        }
    }

    public class ComboBoxItemCollection : DxCollection<object>
    {
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }

        public object Value { get; set; }

        public override string ToString() { return Convert.ToString(Value) ?? string.Empty; }
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        public CheckedListBoxItem(object value, string description, CheckState state, bool enabled) : base(value)
        {
            Description = description;
            CheckState = state;
            Enabled = enabled;
        }

        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }

        public override string ToString() { return Description ?? base.ToString(); }
    }

    public class ListBoxItemCollection : DxCollection<object>
    {
    }

    public class CheckedListBoxItemCollection : ListBoxItemCollection
    {
        public new CheckedListBoxItem this[int index] => (CheckedListBoxItem)base[index];

        public int Add(object value, string description, CheckState state, bool enabled)
        {
            Add(new CheckedListBoxItem(value, description, state, enabled));
            return Count - 1;
        }
    }

    // Month calendar with a time box; DateTime joins the picked day and the time.
    public class CalendarControl : Control
    {
        readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };
        readonly DateTimePicker time = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Dock = DockStyle.Bottom };

        public CalendarControl()
        {
            calendar.Location = Point.Empty;
            Controls.Add(calendar);
            Controls.Add(time);
            Size = new Size(calendar.Width, calendar.Height + time.Height);
        }

        public DateTime DateTime
        {
            get => calendar.SelectionStart.Date + time.Value.TimeOfDay;
            set {
                if (value < calendar.MinDate || value > calendar.MaxDate)
                    return;
                calendar.SetDate(value.Date);
                time.Value = DateTime.Today + value.TimeOfDay;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum AutoCompleteType { Default, None, Strong, Optimistic }
    public enum MaskType { None, RegEx, Numeric, DateTime, Simple, Regular, Custom }

    // Only regular-expression masks are checked: text that does not match the whole pattern is refused.
    public class MaskProperties
    {
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public string EditMask { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public MaskType MaskType { get; set; }
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }

        internal bool Accepts(string text)
        {
            // Numeric, DateTime and Simple masks pass any text here, while DevExpress enforces
            // them as well.
            if (MaskType != MaskType.RegEx || string.IsNullOrEmpty(EditMask))
                return true;
            if (string.IsNullOrEmpty(text))
                return IgnoreMaskBlank;
            try {
                return System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + EditMask + ")$");
            } catch (ArgumentException) {
                return true;
            }
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    public class ErrorInfo
    {
        public string ErrorText { get; set; } = string.Empty;
        public ErrorType ErrorType { get; set; }
    }

    public interface IDXDataErrorInfo
    {
        void GetError(ErrorInfo info);
        void GetPropertyError(string propertyName, ErrorInfo info);
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo
    {
        readonly ListBox listBox;

        internal BaseListBoxViewInfo(ListBox listBox) { this.listBox = listBox; }

        public int ItemHeight => listBox.ItemHeight;
    }
}
