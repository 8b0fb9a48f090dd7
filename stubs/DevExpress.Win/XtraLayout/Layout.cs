// Stand-in for DevExpress.XtraLayout: a panel that places each layout item's control at the item's designed
// bounds (its caption to the left) and spreads extra width and height over the items without a fixed size.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public int TextToControlDistance { get; set; } = 5;
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }

    public class LayoutGroupItemCollection : DxCollection<BaseLayoutItem>
    {
    }

    public class LayoutGroup : BaseLayoutItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public LayoutGroupItemCollection Items { get; } = new LayoutGroupItemCollection();
        public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
    }

    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; }
    }

    public class LayoutControl : Control, ISupportInitialize
    {
        sealed class Placed
        {
            public BaseLayoutItem Item;
            public Rectangle Design;
            public Rectangle Bounds;
        }

        LayoutControlGroup root;
        readonly List<Placed> placed = new List<Placed>();
        int initLevel;

        public LayoutControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public OptionsView OptionsView { get; } = new OptionsView();

        public LayoutControlGroup Root
        {
            get => root;
            set { root = value; ArrangeItems(); }
        }

        public void BeginInit() { initLevel++; }

        public void EndInit()
        {
            if (initLevel > 0)
                initLevel--;
            ArrangeItems();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangeItems();
        }

        void Collect(LayoutGroup group, Point offset)
        {
            foreach (var item in group.Items) {
                if (item == null)
                    continue;
                var location = new Point(offset.X + item.Location.X, offset.Y + item.Location.Y);
                if (item is LayoutGroup sub)
                    Collect(sub, location);
                else
                    placed.Add(new Placed { Item = item, Design = new Rectangle(location, item.Size) });
            }
        }

        /// <summary>
        /// An item counts as fixed-width whenever its MaxSize width is positive, whatever
        /// SizeConstraintsType says, and it then keeps its designed width rather than MaxSize,
        /// unlike DevExpress, which applies MinSize and MaxSize only when SizeConstraintsType is
        /// Custom.
        /// </summary>
        static bool FixedWidth(BaseLayoutItem item) { return item is LayoutControlItem c && c.MaxSize.Width > 0; }
        /// <summary>
        /// Empty space items never take a share of extra height here, though in DevExpress they
        /// stretch to fill free space like other unconstrained items.
        /// </summary>
        static bool FixedHeight(BaseLayoutItem item) { return item is EmptySpaceItem || (item is LayoutControlItem c && c.MaxSize.Height > 0); }

        void ArrangeItems()
        {
            if (initLevel > 0 || root == null)
                return;
            placed.Clear();
            Collect(root, root.Location);
            if (placed.Count == 0)
                return;
            var design = root.Size.IsEmpty ? new Size(placed.Max(p => p.Design.Right), placed.Max(p => p.Design.Bottom)) : root.Size;
            int dx = ClientSize.Width - design.Width;
            int dy = ClientSize.Height - design.Height;
            foreach (var p in placed) {
                var d = p.Design;
                // Extra width goes in equal parts to the flexible items of the same row, height likewise per column.
                var row = placed.Where(o => o.Design.Top < d.Bottom && d.Top < o.Design.Bottom && !FixedWidth(o.Item)).ToList();
                var col = placed.Where(o => o.Design.Left < d.Right && d.Left < o.Design.Right && !FixedHeight(o.Item)).ToList();
                int shareX = row.Count == 0 ? 0 : dx / row.Count;
                int shareY = col.Count == 0 ? 0 : dy / col.Count;
                int x = d.X + shareX * row.Count(o => o.Design.Right <= d.Left);
                int y = d.Y + shareY * col.Count(o => o.Design.Bottom <= d.Top);
                int w = Math.Max(0, d.Width + (FixedWidth(p.Item) ? 0 : shareX));
                int h = Math.Max(0, d.Height + (FixedHeight(p.Item) ? 0 : shareY));
                p.Bounds = new Rectangle(x, y, w, h);
                if (p.Item is LayoutControlItem item && item.Control != null) {
                    var r = p.Bounds;
                    if (item.TextVisible && !string.IsNullOrEmpty(item.Text)) {
                        int textWidth = (item.TextSize.Width > 0 ? item.TextSize.Width : TextRenderer.MeasureText(item.Text, Font).Width) + item.TextToControlDistance;
                        r.X += textWidth;
                        r.Width = Math.Max(0, r.Width - textWidth);
                    }
                    if (item.Control.Parent != this)
                        Controls.Add(item.Control);
                    item.Control.Bounds = Rectangle.Inflate(r, -2, -2);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Only item captions are painted, and group borders and captions are never drawn even when
        /// GroupBordersVisible is true, unlike DevExpress, which frames such groups and shows their
        /// captions.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var p in placed) {
                if (p.Item is LayoutControlItem item && item.TextVisible && !string.IsNullOrEmpty(item.Text))
                    TextRenderer.DrawText(e.Graphics, item.Text, Font, new Rectangle(p.Bounds.X + 2, p.Bounds.Y, item.TextSize.Width > 0 ? item.TextSize.Width : p.Bounds.Width, p.Bounds.Height),
                        ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            }
        }
    }
}
