// Stand-in for DevExpress.XtraBars.BarManager and Bar: from the bars' link lists the manager builds a MenuStrip
// (main menu), a StatusStrip (status bar) and ToolStrips on its form; item clicks come back as ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    // Read from designer resources only.
    [Serializable]
    public class BarManagerCategory
    {
    }

    public class BarManagerCategoryCollection : DxCollection<BarManagerCategory>
    {
    }

    public class BarManagerOptionsLayout
    {
        public string LayoutVersion { get; set; }
    }

    public class OptionsBar
    {
        /// <summary>
        /// Of these options, this stub reads only DrawSizeGrip and MultiLine; the others have no
        /// effect here, while DevExpress applies them.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class LinksInfo : DxCollection<LinkPersistInfo>
    {
    }

    public class Bars : DxCollection<Bar>
    {
    }

    public class BarItems : DxCollection<BarItem>
    {
        readonly BarManager manager;

        internal BarItems(BarManager manager) { this.manager = manager; }

        protected override void OnItemAdded(BarItem item)
        {
            if (item != null)
                item.Manager = manager;
        }
    }

    public class BarDockControls : DxCollection<BarDockControl>
    {
    }

    public class Bar
    {
        string text;

        public Bar() { }

        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public Point FloatLocation { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        /// <summary>
        /// Visible is internal in this stub, whereas DevExpress's Bar.Visible is public; here it
        /// changes only through RestoreLayoutFromStream.
        /// </summary>
        internal bool Visible { get; set; } = true;

        public virtual string Text
        {
            get => text;
            set { text = value; if (Strip != null) Strip.Text = value; }
        }

        internal ToolStrip Strip { get; set; }
    }

    // Placeholder for DevExpress's dock areas; the strips are docked on the form itself.
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            TabStop = false;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarManager Manager { get; set; }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The dock control always stays at zero size in this stub, whereas DevExpress's dock
            // controls grow to hold their docked bars.
            base.SetBoundsCore(x, y, 0, 0, specified);
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        Control form;
        int initLevel;
        readonly List<ToolStrip> strips = new List<ToolStrip>();

        public BarManager()
        {
            Items = new BarItems(this);
        }

        public BarManager(IContainer container) : this() { container?.Add(this); }

        /// <summary>
        /// These customization flags are only stored; this stub offers no customization or toolbars
        /// menu, which DevExpress shows when they are set.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public Bars Bars { get; } = new Bars();
        public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarItems Items { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarManagerOptionsLayout OptionsLayout { get; } = new BarManagerOptionsLayout();
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public object Images { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public bool ShowFullMenus { get; set; }

        public Control Form
        {
            get => form;
            set {
                if (form != null)
                    form.ControlAdded -= OnFormControlAdded;
                form = value;
                if (form != null)
                    form.ControlAdded += OnFormControlAdded;
                if (initLevel == 0)
                    BuildBars();
            }
        }

        public int GetNewItemId() { return MaxItemId++; }

        public void BeginInit() { initLevel++; }

        public void EndInit()
        {
            if (initLevel > 0 && --initLevel == 0)
                BuildBars();
        }

        // Rebuilds the strips of all bars on the form.
        void BuildBars()
        {
            if (form == null)
                return;
            foreach (var strip in strips) {
                form.Controls.Remove(strip);
                strip.Dispose();
            }
            strips.Clear();
            var ordered = Bars.Where(b => b != null && b.Visible)
                .OrderBy(b => b == MainMenu ? 0 : 1).ThenBy(b => b.DockRow).ThenBy(b => b.DockCol).ToList();
            foreach (var bar in ordered)
                strips.Add(CreateStrip(bar));
            form.SuspendLayout();
            // The outermost strip must be docked first, so it goes to the back of the z-order last.
            for (int i = strips.Count - 1; i >= 0; i--)
                form.Controls.Add(strips[i]);
            KeepStripsOutside();
            if (form is Form f && MainMenu?.Strip is MenuStrip menu)
                f.MainMenuStrip = menu;
            form.ResumeLayout(true);
        }

        void OnFormControlAdded(object sender, ControlEventArgs e)
        {
            if (!strips.Contains(e.Control as ToolStrip))
                KeepStripsOutside();
        }

        void KeepStripsOutside()
        {
            for (int i = strips.Count - 1; i >= 0; i--)
                if (strips[i].Parent == form)
                    form.Controls.SetChildIndex(strips[i], form.Controls.Count - 1);
        }

        ToolStrip CreateStrip(Bar bar)
        {
            ToolStrip strip;
            LinkPlace place;
            if (bar == MainMenu) {
                strip = new MenuStrip();
                place = LinkPlace.Menu;
            } else if (bar == StatusBar) {
                strip = new StatusStrip { SizingGrip = bar.OptionsBar.DrawSizeGrip, ShowItemToolTips = false };
                place = LinkPlace.Status;
            } else {
                strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, ShowItemToolTips = false };
                place = LinkPlace.Toolbar;
            }
            strip.Text = bar.Text;
            // None, Standalone and Top all dock the strip at the top of the form, and
            // FloatLocation is never read, so no bar floats in this stub, unlike DevExpress.
            strip.Dock = bar == StatusBar || bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom
                : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
            if (bar.OptionsBar.MultiLine && strip.Dock == DockStyle.Top && !(strip is MenuStrip))
                strip.LayoutStyle = ToolStripLayoutStyle.Flow;
            strip.MouseMove += (s, e) => ShowItemHint(strip, e.Location);
            strip.MouseLeave += (s, e) => ToolTipController.DefaultController.HideHint(strip);
            BarItem.FillLinks(strip.Items, bar.LinksPersistInfo.Select(l => l == null ? null : Tuple.Create(l.Item, l.BeginGroup)), place);
            bar.Strip = strip;
            return strip;
        }

        // Hints of bar items go through the default tool tip controller, which reports the item's link.
        static void ShowItemHint(ToolStrip strip, Point location)
        {
            var item = strip.GetItemAt(location);
            if (item?.Tag is BarItemLink link)
                ToolTipController.DefaultController.ShowHint(strip, location, link, link.Item.SuperTipForHint());
            else
                ToolTipController.DefaultController.HideHint(strip);
        }

        // --- layout text: the visibility of the bars ---

        public void SaveLayoutToStream(Stream stream)
        {
            // Each bar is written as one tab-separated line of name and visibility, not as
            // DevExpress's XML layout with positions and links, and RestoreLayoutFromStream reads
            // only this text form.
            var writer = new StreamWriter(stream);
            foreach (var bar in Bars)
                if (bar != null)
                    writer.WriteLine((bar.BarName ?? string.Empty) + "\t" + (bar.Visible ? "1" : "0"));
            writer.Flush();
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            var reader = new StreamReader(stream);
            string line;
            bool changed = false;
            while ((line = reader.ReadLine()) != null) {
                var parts = line.Split('\t');
                var bar = parts.Length == 2 ? Bars.FirstOrDefault(b => b != null && (b.BarName ?? string.Empty) == parts[0]) : null;
                if (bar != null && bar.Visible != (parts[1] == "1")) {
                    bar.Visible = parts[1] == "1";
                    changed = true;
                }
            }
            // the strips are built again only when a bar was shown or hidden
            if (changed && initLevel == 0)
                BuildBars();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (form != null)
                    form.ControlAdded -= OnFormControlAdded;
                foreach (var strip in strips)
                    strip.Dispose();
                strips.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
