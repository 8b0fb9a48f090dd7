// Stand-in for DevExpress LabelControl, SimpleButton, PanelControl, GroupControl, SplitContainerControl,
// the scroll bars and ControlNavigator, built on Label-like painting, Button, Panel and SplitContainer.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum NavigatorButtonsTextLocation { None, Center, Begin, End }

    // Paints its text with the appearance's alignment and wrapping; sizes itself to the text unless
    // AutoSizeMode is None.
    public class LabelControl : BaseStyleControl
    {
        LabelAutoSizeMode autoSizeMode;
        bool lineVisible;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; FitToText(); Invalidate(); } }
        public bool LineVisible { get => lineVisible; set { lineVisible = value; Invalidate(); } }

        bool Wraps => Appearance.TextOptions.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical;

        TextFormatFlags Flags
        {
            get {
                var f = TextFormatFlags.NoPrefix;
                var h = Appearance.TextOptions.HAlignment;
                f |= h == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
                var v = Appearance.TextOptions.VAlignment;
                f |= v == VertAlignment.Center ? TextFormatFlags.VerticalCenter : v == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
                f |= Wraps ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
                return f;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var text = string.IsNullOrEmpty(Text) ? " " : Text;
            if (autoSizeMode == LabelAutoSizeMode.Vertical) {
                var s = TextRenderer.MeasureText(text, Font, new Size(Math.Max(1, Width), int.MaxValue), Flags);
                return new Size(Width, s.Height);
            }
            return TextRenderer.MeasureText(text, Font, Size.Empty, Flags);
        }

        void FitToText()
        {
            if (autoSizeMode != LabelAutoSizeMode.None && Dock == DockStyle.None)
                Size = GetPreferredSize(Size.Empty);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (autoSizeMode != LabelAutoSizeMode.None && Dock == DockStyle.None && !string.IsNullOrEmpty(Text)) {
                var s = GetPreferredSize(Size.Empty);
                if (autoSizeMode != LabelAutoSizeMode.Vertical)
                    width = s.Width;
                height = autoSizeMode == LabelAutoSizeMode.Vertical ? TextRenderer.MeasureText(Text, Font, new Size(Math.Max(1, width), int.MaxValue), Flags).Height : s.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitToText(); Invalidate(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitToText(); }

        internal override void OnAppearanceChanged()
        {
            base.OnAppearanceChanged();
            FitToText();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var color = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, color, Flags);
            if (lineVisible) {
                int textWidth = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Font, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix).Width;
                int y = Height / 2;
                if (textWidth + 4 < Width)
                    e.Graphics.DrawLine(SystemPens.ControlDark, textWidth + 4, y, Width - 1, y);
            }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// StyleController is only stored in this stub. DevExpress applies the appearance and
        /// look-and-feel of the assigned style controller to the button.
        /// </summary>
        public object StyleController { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Both methods do nothing in this stub, unlike the ISupportInitialize bracketing a
        /// DevExpress panel uses during designer initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    // A panel with its caption painted in a bar along the top; docked children start below the bar.
    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateCaptionPadding();
        }

        int CaptionHeight => Font.Height + 6;

        void UpdateCaptionPadding() { Padding = new Padding(2, CaptionHeight + 1, 2, 2); }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdateCaptionPadding(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bar = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, bar);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, bar.Bottom, bar.Right, bar.Bottom);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, bar.Width - 8, bar.Height), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = BorderStyles.NoBorder;
            Dock = DockStyle.Fill;
        }
    }

    // A SplitContainer whose two sides each hold a SplitGroupPanel.
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        SplitPanelVisibility panelVisibility;
        bool horizontal = true;
        int splitterPosition = 100;
        bool applying;

        public SplitContainerControl()
        {
            Controls.Add(split);
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            // Only the user's moves are read back (Mono reports a passing value for a distance set before
            // layout); SplitterPosition is the fixed panel's size, so with Panel2 fixed it is counted from the far side.
            split.SplitterMoved += (s, e) =>
            {
                if (!applying)
                    splitterPosition = fixedPanel == SplitFixedPanel.Panel2
                        ? (horizontal ? split.Width : split.Height) - split.SplitterDistance - split.SplitterWidth : split.SplitterDistance;
            };
            Size = new Size(400, 300);
            Apply();
        }

        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();

        public bool Horizontal { get => horizontal; set { horizontal = value; Apply(); } }
        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; Apply(); } }
        public SplitPanelVisibility PanelVisibility { get => panelVisibility; set { panelVisibility = value; Apply(); } }
        public int SplitterPosition { get => splitterPosition; set { splitterPosition = value; ApplySplitter(); } }

        void Apply()
        {
            split.Orientation = horizontal ? Orientation.Vertical : Orientation.Horizontal;
            split.FixedPanel = fixedPanel == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : fixedPanel == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
            split.Panel1Collapsed = panelVisibility == SplitPanelVisibility.Panel2;
            split.Panel2Collapsed = panelVisibility == SplitPanelVisibility.Panel1;
            ApplySplitter();
        }

        // The splitter moves only within the current size; SplitContainer throws outside it.
        void ApplySplitter()
        {
            int extent = horizontal ? split.Width : split.Height;
            int position = fixedPanel == SplitFixedPanel.Panel2 ? extent - splitterPosition - split.SplitterWidth : splitterPosition;
            int max = extent - split.Panel2MinSize - split.SplitterWidth;
            if (max < split.Panel1MinSize)
                return;
            position = Math.Max(split.Panel1MinSize, Math.Min(max, position));
            if (split.SplitterDistance != position)
            {
                applying = true;
                split.SplitterDistance = position;
                applying = false;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplySplitter();
        }

        public void BeginInit() { }
        public void EndInit() { Apply(); }
    }

    /// <summary>
    /// The LookAndFeel here is never applied to the WinForms scroll bar, so it keeps the system
    /// look. DevExpress paints its scroll bars with the chosen skin.
    /// </summary>
    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    // The grid's record navigator; the stand-in grid does not show it.
    public class ControlNavigator : Control
    {
        /// <summary>
        /// This navigator is hidden and has no buttons, and its tool tip and text settings are only
        /// stored. The DevExpress ControlNavigator shows record navigation buttons with those
        /// captions and tool tips.
        /// </summary>
        public ControlNavigator() { Visible = false; }

        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public NavigatorButtonsTextLocation TextLocation { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
    }
}
