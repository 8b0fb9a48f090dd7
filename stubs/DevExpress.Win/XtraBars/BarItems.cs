// Stand-in for the DevExpress bar items (BarButtonItem, BarCheckItem, BarStaticItem, BarSubItem, BarEditItem),
// their links and PopupMenu: each link of an item becomes a ToolStripItem kept in step with the item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    [Flags] public enum BarLinkUserDefines { None = 0, PaintStyle = 1 }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarStaticItemSize { None, Content, Spring }

    internal enum LinkPlace { Menu, Toolbar, Status }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        /// <summary>
        /// Hovered is never read in this stub, so items do not change their look on hover and only
        /// Normal.ForeColor is applied, unlike DevExpress.
        /// </summary>
        public AppearanceObject Hovered { get; } = new AppearanceObject();
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarStaticItemLink : BarItemLink
    {
        internal BarStaticItemLink(BarItem item) : base(item) { }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }

        // The paint style is DevExpress drawing; the stand-in shows the caption in menus anyway.
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }

        internal BarItem Item { get; }
        internal bool BeginGroup { get; }
    }

    public class BarItemLinkCollection : DxCollection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            var link = item is BarStaticItem ? new BarStaticItemLink(item) : new BarItemLink(item);
            Add(link);
            return link;
        }
    }

    public class BarItem : Component
    {
        string caption;
        bool enabled = true;
        BarItemVisibility visibility;
        int imageIndex = -1;
        SuperToolTip superTip;
        BarManager manager;
        readonly List<ToolStripItem> shown = new List<ToolStripItem>();

        public BarItem()
        {
            ItemAppearance.Normal.Changed += (s, e) => UpdateLinks();
        }

        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public Guid CategoryGuid { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();

        public virtual string Caption { get => caption ?? string.Empty; set { caption = value; UpdateLinks(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateLinks(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateLinks(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; UpdateLinks(); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateLinks(); } }

        public event ItemClickEventHandler ItemClick;

        internal BarManager Manager
        {
            get => manager;
            set {
                manager = value;
                if (value != null && !value.Items.Contains(this))
                    value.Items.Add(this);
                UpdateLinks();
            }
        }

        internal Image Image => ImageCollection.GetImage(manager?.Images, imageIndex);

        internal SuperToolTip SuperTipForHint()
        {
            if (superTip != null)
                return superTip;
            var tip = new SuperToolTip();
            if (this is BarStaticItem || Image != null)
                tip.Items.Add(Caption);
            return tip;
        }

        // Adds one ToolStripItem per (item, begins group) pair; a separator goes before a group.
        internal static void FillLinks(ToolStripItemCollection target, IEnumerable<Tuple<BarItem, bool>> links, LinkPlace place)
        {
            foreach (var link in links) {
                if (link?.Item1 == null)
                    continue;
                if (link.Item2 && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(link.Item1.CreateLink(place));
            }
        }

        internal ToolStripItem CreateLink(LinkPlace place)
        {
            var item = CreateToolStripItem(place);
            // Each shown ToolStripItem gets a new link object here, so the link that tool tip
            // handlers receive is not one held in any BarItemLinkCollection; in DevExpress it is
            // the bar's own link.
            item.Tag = this is BarStaticItem ? new BarStaticItemLink(this) : new BarItemLink(this);
            item.Disposed += (s, e) => shown.Remove((ToolStripItem)s);
            shown.Add(item);
            UpdateLink(item);
            return item;
        }

        internal virtual ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            ToolStripItem item = place == LinkPlace.Menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            item.Click += (s, e) => OnLinkClicked((ToolStripItem)s);
            return item;
        }

        internal void OnLinkClicked(ToolStripItem item)
        {
            if (!enabled)
                return;
            PerformClick();
        }

        internal virtual void PerformClick() { RaiseItemClick(); }

        internal void RaiseItemClick() { ItemClick?.Invoke((object)manager ?? this, new ItemClickEventArgs(this)); }

        internal IEnumerable<ToolStripItem> Shown => shown.ToList();

        internal void UpdateLinks()
        {
            foreach (var item in shown.ToList())
                UpdateLink(item);
        }

        internal virtual void UpdateLink(ToolStripItem item)
        {
            item.Text = Caption;
            item.Enabled = enabled;
            item.Available = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
            var image = Image;
            item.Image = image;
            bool inMenu = item is ToolStripMenuItem;
            // In this stub, a toolbar item with an image shows only the image and one without
            // shows its caption, and no paint style is read; in DevExpress the item's PaintStyle
            // decides this.
            item.DisplayStyle = image == null || inMenu ? (image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText) : ToolStripItemDisplayStyle.Image;
            if (!ItemAppearance.Normal.ForeColor.IsEmpty)
                item.ForeColor = ItemAppearance.Normal.ForeColor;
        }
    }

    public class BarBaseButtonItem : BarItem
    {
        BarButtonStyle buttonStyle;
        bool down;

        public BarButtonStyle ButtonStyle { get => buttonStyle; set { buttonStyle = value; UpdateLinks(); } }
        public int GroupIndex { get; set; }

        public bool Down
        {
            get => down;
            set {
                if (down == value)
                    return;
                down = value;
                if (down && GroupIndex != 0 && Manager != null)
                    foreach (var other in Manager.Items.OfType<BarBaseButtonItem>())
                        if (other != this && other.GroupIndex == GroupIndex)
                            other.Down = false;
                UpdateLinks();
            }
        }

        bool IsCheckStyle => buttonStyle == BarButtonStyle.Check || buttonStyle == BarButtonStyle.CheckDropDown;

        internal override void PerformClick()
        {
            if (IsCheckStyle)
                Down = GroupIndex != 0 || !Down;
            RaiseItemClick();
        }

        internal override void UpdateLink(ToolStripItem item)
        {
            base.UpdateLink(item);
            if (item is ToolStripButton b)
                b.Checked = IsCheckStyle && down;
            else if (item is ToolStripMenuItem m)
                m.Checked = IsCheckStyle && down;
        }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            Manager = manager;
        }

        /// <summary>
        /// Only a PopupMenu opens as a drop-down in this stub, and only on toolbar links; any other
        /// PopupControl, or a link in a menu, gives a plain button, while DevExpress also shows
        /// other drop-down controls.
        /// </summary>
        public PopupControl DropDownControl { get; set; }

        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            if (place == LinkPlace.Menu || !(DropDownControl is PopupMenu popup))
                return base.CreateToolStripItem(place);
            var split = new ToolStripSplitButton { DropDown = popup.CreateDropDown() };
            // Mono opens an item's drop-down only when it has items already, so they are filled first.
            split.DropDownOpening += (s, e) => popup.FillDropDown(split.DropDown);
            split.ButtonClick += (s, e) => OnLinkClicked((ToolStripItem)s);
            return split;
        }

        internal override void UpdateLink(ToolStripItem item)
        {
            base.UpdateLink(item);
            if (item is ToolStripSplitButton split)
                split.DropDownButtonWidth = ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown ? 11 : 0;
        }
    }

    public class BarCheckItem : BarBaseButtonItem
    {
        bool isChecked;

        public bool Checked
        {
            get => isChecked;
            set {
                if (isChecked == value)
                    return;
                isChecked = value;
                UpdateLinks();
                CheckedChanged?.Invoke((object)Manager ?? this, new ItemClickEventArgs(this));
            }
        }

        public event ItemClickEventHandler CheckedChanged;

        internal override void PerformClick()
        {
            Checked = !Checked;
            RaiseItemClick();
        }

        internal override void UpdateLink(ToolStripItem item)
        {
            base.UpdateLink(item);
            if (item is ToolStripButton b)
                b.Checked = isChecked;
            else if (item is ToolStripMenuItem m)
                m.Checked = isChecked;
        }
    }

    public class BarStaticItem : BarItem
    {
        BarStaticItemSize autoSize = BarStaticItemSize.Content;
        StringAlignment textAlignment = StringAlignment.Near;
        int width;

        public BarStaticItem()
        {
            Appearance.Changed += (s, e) => UpdateLinks();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarStaticItemSize AutoSize { get => autoSize; set { autoSize = value; UpdateLinks(); } }
        public StringAlignment TextAlignment { get => textAlignment; set { textAlignment = value; UpdateLinks(); } }
        public int Width { get => width; set { width = value; UpdateLinks(); } }

        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            if (place == LinkPlace.Menu)
                return base.CreateToolStripItem(place);
            return place == LinkPlace.Status ? new ToolStripStatusLabel() : new ToolStripLabel();
        }

        internal override void UpdateLink(ToolStripItem item)
        {
            base.UpdateLink(item);
            item.TextAlign = textAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (item is ToolStripStatusLabel label)
                label.Spring = autoSize == BarStaticItemSize.Spring;
            item.AutoSize = autoSize != BarStaticItemSize.None || width <= 0;
            if (!item.AutoSize)
                item.Width = width;
            if (!Appearance.ForeColor.IsEmpty)
                item.ForeColor = Appearance.ForeColor;
            if (Appearance.HasFont)
                item.Font = Appearance.Font;
        }
    }

    public class BarLinkContainerItem : BarItem
    {
    }

    public class BarCustomContainerItem : BarLinkContainerItem
    {
    }

    // A sub-menu: its designer links, then the links added at run time.
    public class BarSubItem : BarCustomContainerItem
    {
        public BarSubItem()
        {
            LinksPersistInfo.Changed += (s, e) => RebuildChildren();
            ItemLinks.Changed += (s, e) => RebuildChildren();
        }

        public BarSubItem(BarManager manager, string caption) : this()
        {
            Caption = caption;
            Manager = manager;
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        IEnumerable<Tuple<BarItem, bool>> Children =>
            LinksPersistInfo.Where(l => l != null).Select(l => Tuple.Create(l.Item, l.BeginGroup))
                .Concat(ItemLinks.Where(l => l != null).Select(l => Tuple.Create(l.Item, false)));

        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            ToolStripDropDownItem item = place == LinkPlace.Menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            FillLinks(item.DropDownItems, Children, LinkPlace.Menu);
            return item;
        }

        void RebuildChildren()
        {
            foreach (var item in Shown.OfType<ToolStripDropDownItem>()) {
                var old = item.DropDownItems.Cast<ToolStripItem>().ToList();
                item.DropDownItems.Clear();
                foreach (var o in old)
                    o.Dispose();
                FillLinks(item.DropDownItems, Children, LinkPlace.Menu);
            }
        }
    }

    // Hosts the editor made from Edit; the item's repository events are raised with that editor as sender.
    public class BarEditItem : BarItem
    {
        RepositoryItem edit;

        /// <summary>
        /// Setting Edit only runs UpdateLinks, which leaves the hosted editor as it is, so links
        /// created earlier keep the old editor, or the label made when Edit was null; DevExpress
        /// shows the new repository item.
        /// </summary>
        public RepositoryItem Edit { get => edit; set { edit = value; UpdateLinks(); } }
        /// <summary>
        /// Width is read only when a link is created, so a later change does not resize links
        /// already shown, unlike DevExpress.
        /// </summary>
        public int Width { get; set; } = 150;

        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            if (edit == null)
                return new ToolStripLabel();
            var editor = edit.CreateEditor();
            editor.UseRepositoryItem(edit);
            editor.Width = Width;
            return new ToolStripControlHost(editor) { AutoSize = false, Width = Width };
        }

        internal override void UpdateLink(ToolStripItem item)
        {
            item.Enabled = Enabled;
            item.Available = Visibility != BarItemVisibility.Never && Visibility != BarItemVisibility.OnlyInCustomizing;
            item.ToolTipText = Caption;
        }
    }

    public class PopupControl : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PopupMenuBase : PopupControl
    {
    }

    // A context menu of bar items, built from its links each time it opens.
    public class PopupMenu : PopupMenuBase
    {
        readonly BarItemLinkCollection links = new BarItemLinkCollection();

        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }

        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public BarItemLink AddItem(BarItem item)
        {
            if (item.Manager == null && Manager != null)
                item.Manager = Manager;
            return links.Add(item);
        }

        public void ClearLinks() { links.Clear(); }

        internal ContextMenuStrip CreateDropDown()
        {
            var strip = new ContextMenuStrip();
            strip.Opening += (s, e) => e.Cancel = !FillDropDown(strip);
            return strip;
        }

        internal bool FillDropDown(ToolStripDropDown strip)
        {
            foreach (var old in strip.Items.Cast<ToolStripItem>().ToList())
                old.Dispose();
            strip.Items.Clear();
            BarItem.FillLinks(strip.Items, links.Where(l => l != null).Select(l => Tuple.Create(l.Item, false)), LinkPlace.Menu);
            return strip.Items.Count != 0;
        }
    }
}
