// Stand-in for DevExpress.Utils.Menu (DXMenuItem, DXSubMenuItem, DXPopupMenu, MenuManagerHelper): plain menu
// descriptions shown as a WinForms ContextMenuStrip.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() : this(string.Empty, null, null) { }
        public DXMenuItem(string caption) : this(caption, null, null) { }
        public DXMenuItem(string caption, EventHandler click) : this(caption, click, null) { }

        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            Image = image;
            if (click != null)
                Click += click;
        }

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }

        public event EventHandler Click;

        internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image);
            item.Click += (s, e) => PerformClick();
            return item;
        }
    }

    public class DXMenuItemCollection : DxCollection<DXMenuItem>
    {
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }

        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image);
            DXPopupMenu.Fill(item.DropDownItems, Items);
            return item;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public event EventHandler BeforePopup;

        internal void RaiseBeforePopup() { BeforePopup?.Invoke(this, EventArgs.Empty); }

        // Adds the visible items, with a separator before each item that begins a group.
        internal static void Fill(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (var item in items) {
                if (item == null || !item.Visible)
                    continue;
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(item.CreateToolStripItem());
            }
        }

        internal ContextMenuStrip CreateContextMenu()
        {
            RaiseBeforePopup();
            var strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => strip.BeginInvoke((Action)strip.Dispose);
            return strip;
        }
    }

    public class MenuManagerHelper
    {
        /// <summary>
        /// The look-and-feel and manager arguments are ignored here, so the menu always appears as
        /// a plain WinForms ContextMenuStrip. DevExpress shows it through the given menu manager,
        /// such as a bar manager, in its own styled popup.
        /// </summary>
        public static void ShowMenu(DXPopupMenu menu, UserLookAndFeel lookAndFeel, object manager, Control control, Point point)
        {
            if (menu == null || control == null)
                return;
            var strip = menu.CreateContextMenu();
            if (strip.Items.Count == 0) {
                strip.Dispose();
                return;
            }
            strip.Show(control, point);
        }
    }
}
