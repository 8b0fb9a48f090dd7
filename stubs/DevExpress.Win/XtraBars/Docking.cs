// Stand-in for DevExpress.XtraBars.Docking and Docking2010: dock panels are captioned panels docked on the form
// with a splitter to resize them; the caption's close button hides a panel, its menu docks it to another side.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockingEventArgs : CancelEventArgs
    {
        public DockingEventArgs(DockPanel targetPanel, DockingStyle dock) { TargetPanel = targetPanel; Dock = dock; }
        public DockPanel TargetPanel { get; }
        public DockingStyle Dock { get; }
    }

    public delegate void DockingEventHandler(object sender, DockingEventArgs e);

    public class VisibilityChangedEventArgs : EventArgs
    {
    }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class DockPanelCollection : DxCollection<DockPanel>
    {
    }

    public class StringCollection : DxCollection<string>
    {
    }

    public class DockManagerSerializationOptions
    {
        public bool RestoreDockPanelsText { get; set; } = true;
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }

    public class DockPanel : Control
    {
        DockingStyle dock = DockingStyle.Left;
        DockVisibility visibility = DockVisibility.Visible;
        Size originalSize;
        readonly ContextMenuStrip captionMenu = new ContextMenuStrip();

        public DockPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(200, 200);
            base.Dock = DockStyle.Left;
            foreach (var style in new[] { DockingStyle.Left, DockingStyle.Top, DockingStyle.Right, DockingStyle.Bottom }) {
                var target = style;
                captionMenu.Items.Add(style.ToString(), null, (s, e) => DockTo(target));
            }
        }

        internal DockManager Manager { get; set; }
        internal Splitter Splitter { get; set; }

        public Size FloatSize { get; set; }
        public Guid ID { get; set; }

        // The docked extent: width for a side panel, height for a top or bottom one.
        public Size OriginalSize
        {
            get => originalSize;
            set {
                originalSize = value;
                if (dock == DockingStyle.Left || dock == DockingStyle.Right) {
                    if (value.Width > 0) Width = value.Width;
                } else if (dock == DockingStyle.Top || dock == DockingStyle.Bottom) {
                    if (value.Height > 0) Height = value.Height;
                }
            }
        }

        public new DockingStyle Dock
        {
            get => dock;
            set {
                dock = value;
                base.Dock = ToDockStyle(value);
                if (Splitter != null) {
                    // a splitter docks only to a side; a filling or floating panel hides it
                    if (base.Dock != DockStyle.Fill && base.Dock != DockStyle.None)
                        Splitter.Dock = base.Dock;
                    Splitter.Visible = Visible && value != DockingStyle.Fill && value != DockingStyle.Float;
                }
            }
        }

        public DockVisibility Visibility
        {
            get => visibility;
            set {
                if (visibility == value)
                    return;
                visibility = value;
                // In this stub AutoHide shows the panel just as Visible does. DevExpress instead
                // collapses an auto-hidden panel to a tab on the form's edge, and the panel slides
                // out from there on demand.
                base.SetVisibleCore(value != DockVisibility.Hidden);
                if (Splitter != null)
                    Splitter.Visible = value != DockVisibility.Hidden && dock != DockingStyle.Fill;
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs());
            }
        }

        public event VisibilityChangedEventHandler VisibilityChanged;

        protected override void SetVisibleCore(bool value)
        {
            if (value && visibility == DockVisibility.Hidden)
                Visibility = DockVisibility.Visible;
            else if (!value && visibility != DockVisibility.Hidden)
                Visibility = DockVisibility.Hidden;
            else
                base.SetVisibleCore(value);
        }

        static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style) {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Right: return DockStyle.Right;
                case DockingStyle.Fill: return DockStyle.Fill;
                // Float maps to DockStyle.None here, so a floating panel stays where it was inside
                // its parent. DevExpress instead moves a floating panel into a separate floating
                // window.
                default: return DockStyle.None;
            }
        }

        int CaptionHeight => Font.Height + 6;
        Rectangle CloseBox => new Rectangle(ClientSize.Width - CaptionHeight + 2, 2, CaptionHeight - 4, CaptionHeight - 4);

        // Docked children fill the area below the caption.
        public override Rectangle DisplayRectangle => new Rectangle(1, CaptionHeight + 1, Math.Max(0, ClientSize.Width - 2), Math.Max(0, ClientSize.Height - CaptionHeight - 2));

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); PerformLayout(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, caption.Width - CaptionHeight - 6, caption.Height), SystemColors.ActiveCaptionText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            var box = CloseBox;
            using (var pen = new Pen(SystemColors.ActiveCaptionText, 2)) {
                e.Graphics.DrawLine(pen, box.Left + 3, box.Top + 3, box.Right - 3, box.Bottom - 3);
                e.Graphics.DrawLine(pen, box.Right - 3, box.Top + 3, box.Left + 3, box.Bottom - 3);
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Y >= CaptionHeight)
                return;
            if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location))
                Visibility = DockVisibility.Hidden;
            else if (e.Button == MouseButtons.Right && dock != DockingStyle.Fill)
                captionMenu.Show(this, e.Location);
        }

        void DockTo(DockingStyle style)
        {
            var args = new DockingEventArgs(null, style);
            Manager?.RaiseDocking(args);
            if (!args.Cancel)
                Dock = style;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                captionMenu.Dispose();
            base.Dispose(disposing);
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        int initLevel;

        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }

        public ContainerControl Form { get; set; }
        public object MenuManager { get; set; }
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();
        public DockManagerSerializationOptions SerializationOptions { get; } = new DockManagerSerializationOptions();
        public StringCollection TopZIndexControls { get; } = new StringCollection();

        public event DockingEventHandler Docking;

        internal void RaiseDocking(DockingEventArgs e) { Docking?.Invoke(this, e); }

        public void BeginInit() { initLevel++; }

        public void EndInit()
        {
            if (initLevel > 0 && --initLevel > 0)
                return;
            // Each root panel gets a splitter on its inner edge, next to it in the docking order.
            foreach (var panel in RootPanels.Where(p => p != null)) {
                panel.Manager = this;
                var parent = panel.Parent;
                if (parent == null || panel.Splitter != null)
                    continue;
                var splitter = new Splitter { Dock = ((Control)panel).Dock, MinSize = 40 };
                parent.Controls.Add(splitter);
                parent.Controls.SetChildIndex(splitter, parent.Controls.GetChildIndex(panel));
                panel.Splitter = splitter;
                splitter.Visible = panel.Visibility != DockVisibility.Hidden && panel.Dock != DockingStyle.Fill && panel.Dock != DockingStyle.Float;
            }
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseView : Component, ISupportInitialize
    {
        /// <summary>
        /// Both methods do nothing in this stub. In DevExpress they mark the start and end of the
        /// view's initialization, so its settings are applied once at the end.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public interface ITabbedViewController
    {
        bool Dock(DevExpress.XtraBars.Docking.DockPanel panel);
    }

    // The document area is the rest of the form: a panel docked there fills it.
    public class TabbedView : BaseView
    {
        sealed class Controller_ : ITabbedViewController
        {
            public bool Dock(DevExpress.XtraBars.Docking.DockPanel panel)
            {
                if (panel == null)
                    return false;
                // Here a panel is only docked to fill the rest of the form and brought above its
                // siblings. DevExpress instead turns the dock panel into a tabbed document of the
                // view.
                panel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
                panel.BringToFront();
                return true;
            }
        }

        public TabbedView() { }
        public TabbedView(IContainer container) { container?.Add(this); }

        public ITabbedViewController Controller { get; } = new Controller_();
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public class ViewCollection : DxCollection<DevExpress.XtraBars.Docking2010.Views.BaseView>
    {
    }

    public class DocumentManager : Component, ISupportInitialize
    {
        public DocumentManager() { }
        public DocumentManager(IContainer container) { container?.Add(this); }

        public Form MdiParent { get; set; }
        public object MenuManager { get; set; }
        public DevExpress.XtraBars.Docking2010.Views.BaseView View { get; set; }
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        /// <summary>
        /// In this stub the MdiParent and View are only stored, and both init methods do nothing.
        /// In DevExpress the manager shows its documents in the chosen view inside the parent form.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
