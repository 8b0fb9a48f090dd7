// Stand-in for DevExpress.XtraTab: XtraTabControl hosts a WinForms TabControl, each XtraTabPage (a panel) sits in
// one of its tab pages; tabs can carry a close button that calls OnCloseButtonClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders }

    /// <summary>
    /// These arguments carry no pages, unlike DevExpress's TabPageChangedEventArgs, which gives the
    /// previous and the newly selected page, so handlers must read SelectedTabPage.
    /// </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabPage : Panel
    {
        bool pageVisible = true;

        public XtraTabPage()
        {
            Dock = DockStyle.Fill;
        }

        internal XtraTabControl Owner { get; set; }
        internal TabPage Holder { get; set; }

        public bool PageVisible
        {
            get => pageVisible;
            set {
                if (pageVisible == value)
                    return;
                pageVisible = value;
                Owner?.SyncPages();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Holder != null)
                Holder.Text = Owner != null && Owner.ShowsCloseButtons ? Text + "      " : Text;
        }
    }

    public class XtraTabPageCollection : DxCollection<XtraTabPage>
    {
        readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
            Changed += (s, e) => owner.SyncPages();
        }

        protected override void OnItemAdded(XtraTabPage item)
        {
            if (item != null)
                item.Owner = owner;
        }
    }

    public class XtraTabControl : Control, ISupportInitialize
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        ClosePageButtonShowMode closeMode;
        XtraTabPage current;
        int initLevel;
        bool syncing;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            Controls.Add(tabs);
            Size = new Size(300, 200);
            tabs.Selecting += OnSelecting;
            tabs.SelectedIndexChanged += (s, e) => { if (!syncing) UpdateCurrent(); };
            tabs.DrawItem += OnDrawItem;
            tabs.MouseDown += OnTabsMouseDown;
        }

        public XtraTabPageCollection TabPages { get; }

        // Mono drops the docking of the hosted tabs when the size changes while layout is suspended.
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); tabs.Bounds = ClientRectangle; }

        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;

        public ClosePageButtonShowMode ClosePageButtonShowMode
        {
            get => closeMode;
            set {
                closeMode = value;
                tabs.DrawMode = ShowsCloseButtons ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
                foreach (var page in TabPages.Where(p => p?.Holder != null))
                    page.Holder.Text = ShowsCloseButtons ? page.Text + "      " : page.Text;
            }
        }

        internal bool ShowsCloseButtons => closeMode == ClosePageButtonShowMode.InAllTabPageHeaders || closeMode == ClosePageButtonShowMode.InActiveTabPageHeader;

        public XtraTabPage SelectedTabPage
        {
            get => current;
            set {
                if (value?.Holder != null && tabs.TabPages.Contains(value.Holder))
                    tabs.SelectedTab = value.Holder;
            }
        }

        /// <summary>
        /// A click on a tab's close box only calls this empty virtual method, and no
        /// CloseButtonClick event is raised, unlike DevExpress, where the click raises
        /// CloseButtonClick so handlers can close the page.
        /// </summary>
        protected virtual void OnCloseButtonClick(object sender, EventArgs e) { }

        public void BeginInit() { initLevel++; }

        public void EndInit()
        {
            if (initLevel > 0 && --initLevel == 0)
                SyncPages();
        }

        // Makes the tab pages follow the collection (in order, visible pages only).
        internal void SyncPages()
        {
            if (initLevel > 0)
                return;
            syncing = true;
            try {
                var wanted = TabPages.Where(p => p != null && !p.IsDisposed && p.PageVisible).ToList();
                foreach (var page in wanted) {
                    if (page.Holder == null || page.Holder.IsDisposed) {
                        page.Holder = new TabPage();
                        page.Holder.Controls.Add(page);
                    }
                    page.Holder.Text = ShowsCloseButtons ? page.Text + "      " : page.Text;
                }
                var holders = wanted.Select(p => p.Holder).ToList();
                foreach (var old in tabs.TabPages.Cast<TabPage>().ToList()) {
                    if (holders.Contains(old))
                        continue;
                    tabs.TabPages.Remove(old);
                    var page = old.Controls.OfType<XtraTabPage>().FirstOrDefault();
                    if (page == null || !TabPages.Contains(page)) {
                        if (page != null)
                            page.Holder = null;
                        old.Controls.Clear();
                        old.Dispose();
                    }
                }
                for (int i = 0; i < holders.Count; i++) {
                    int at = tabs.TabPages.IndexOf(holders[i]);
                    if (at == i)
                        continue;
                    if (at >= 0)
                        tabs.TabPages.Remove(holders[i]);
                    tabs.TabPages.Insert(i, holders[i]);
                }
            } finally {
                syncing = false;
            }
            UpdateCurrent();
        }

        XtraTabPage PageOf(TabPage holder) { return holder?.Controls.OfType<XtraTabPage>().FirstOrDefault(); }

        void OnSelecting(object sender, TabControlCancelEventArgs e)
        {
            if (syncing || SelectedPageChanging == null)
                return;
            var args = new TabPageChangingEventArgs(PageOf(e.TabPage));
            SelectedPageChanging(this, args);
            e.Cancel = args.Cancel;
        }

        void UpdateCurrent()
        {
            var page = PageOf(tabs.SelectedTab);
            if (page == current)
                return;
            current = page;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs());
        }

        Rectangle CloseBox(int index)
        {
            var r = tabs.GetTabRect(index);
            return new Rectangle(r.Right - 16, r.Top + (r.Height - 12) / 2, 12, 12);
        }

        void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= tabs.TabPages.Count)
                return;
            var page = PageOf(tabs.TabPages[e.Index]);
            var bounds = tabs.GetTabRect(e.Index);
            TextRenderer.DrawText(e.Graphics, page?.Text ?? string.Empty, Font, new Rectangle(bounds.Left + 4, bounds.Top, bounds.Width - 22, bounds.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (closeMode == ClosePageButtonShowMode.InActiveTabPageHeader && e.Index != tabs.SelectedIndex)
                return;
            var box = CloseBox(e.Index);
            e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 2, box.Right - 2, box.Bottom - 2);
            e.Graphics.DrawLine(SystemPens.ControlText, box.Right - 2, box.Top + 2, box.Left + 2, box.Bottom - 2);
        }

        void OnTabsMouseDown(object sender, MouseEventArgs e)
        {
            if (!ShowsCloseButtons || e.Button != MouseButtons.Left)
                return;
            for (int i = 0; i < tabs.TabPages.Count; i++) {
                if (closeMode == ClosePageButtonShowMode.InActiveTabPageHeader && i != tabs.SelectedIndex)
                    continue;
                if (CloseBox(i).Contains(e.Location)) {
                    OnCloseButtonClick(this, new ClosePageButtonEventArgs(PageOf(tabs.TabPages[i])));
                    return;
                }
            }
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; }
    }
}
