// Stand-in for DevExpress.Utils appearance types (AppearanceObject, AppearanceOptions, TextOptions, FormatInfo
// and their enums): plain settings objects that the stand-in controls copy onto their WinForms parts.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum GroupElementLocation { Default, BeforeText, AfterText }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        internal bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        internal event EventHandler Changed;
        HorzAlignment hAlignment;
        VertAlignment vAlignment;
        WordWrap wordWrap;

        public HorzAlignment HAlignment { get => hAlignment; set { hAlignment = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public VertAlignment VAlignment { get => vAlignment; set { vAlignment = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public WordWrap WordWrap { get => wordWrap; set { wordWrap = value; Changed?.Invoke(this, EventArgs.Empty); } }

        internal DataGridViewContentAlignment ToGridAlignment()
        {
            int h = hAlignment == HorzAlignment.Center ? 1 : hAlignment == HorzAlignment.Far ? 2 : 0;
            int v = vAlignment == VertAlignment.Top ? 0 : vAlignment == VertAlignment.Bottom ? 2 : 1;
            return (DataGridViewContentAlignment)(1 << (v * 4 + h));
        }
    }

    public class AppearanceObject
    {
        Color backColor = Color.Empty;
        Color foreColor = Color.Empty;
        Font font;
        Image image;
        LinearGradientMode gradientMode;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            TextOptions.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get => gradientMode; set { gradientMode = value; OnChanged(); } }
        public Image Image { get => image; set { image = value; OnChanged(); } }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        internal bool HasFont => font != null;

        public void Assign(AppearanceObject a)
        {
            if (a == null)
                return;
            backColor = a.backColor;
            foreColor = a.foreColor;
            font = a.font;
            image = a.image;
            gradientMode = a.gradientMode;
            Options.UseBackColor = a.Options.UseBackColor;
            Options.UseFont = a.Options.UseFont;
            Options.UseForeColor = a.Options.UseForeColor;
            Options.UseTextOptions = a.Options.UseTextOptions;
            TextOptions.HAlignment = a.TextOptions.HAlignment;
            TextOptions.VAlignment = a.TextOptions.VAlignment;
            TextOptions.WordWrap = a.TextOptions.WordWrap;
            OnChanged();
        }

        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            if (!backColor.IsEmpty && backColor.A > 0)
                cache.FillRectangle(backColor, bounds);
        }

        public void DrawString(GraphicsCache cache, string s, Rectangle bounds, Font f, Color fore, StringFormat sf)
        {
            cache.Graphics.DrawString(s ?? string.Empty, f ?? Font, cache.GetSolidBrush(fore.IsEmpty ? SystemColors.ControlText : fore), bounds, sf);
        }

        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        // Copies the set colours and font onto a WinForms control.
        internal void ApplyTo(Control c)
        {
            if (c == null)
                return;
            if (font != null)
                c.Font = font;
            if (!foreColor.IsEmpty)
                c.ForeColor = foreColor;
            if (!backColor.IsEmpty) {
                try {
                    c.BackColor = backColor;
                } catch (ArgumentException) {
                    // The control does not take a transparent colour; it keeps its own.
                }
            }
        }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }
        public FormatType FormatType { get; set; }

        internal string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            // A custom format hands every value to the provider's formatter, with or without a format string.
            if (FormatType == FormatType.Custom && Format?.GetFormat(typeof(ICustomFormatter)) is ICustomFormatter formatter)
                return formatter.Format(FormatString, value, Format);
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable f) {
                try {
                    return FormatString.Contains("{") ? string.Format(Format, FormatString, value) : f.ToString(FormatString, Format);
                } catch (FormatException) {
                }
            }
            return Convert.ToString(value, Format ?? System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
