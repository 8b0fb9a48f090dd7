// Stand-in for DevExpress.Utils tool tips (SuperToolTip, its items, ToolTipController): the items are shown as
// plain text in a WinForms ToolTip; simple formatting tags are dropped.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipLocation { Default, LeftCenter, RightBottom }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipImageAlignment { Default, Left, Right }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

    public class BaseToolTipItem
    {
        internal virtual string PlainText => null;
    }

    public class ToolTipItem : BaseToolTipItem
    {
        /// <summary>
        /// Image and ImageAlign are only stored in this stub, because only the text reaches the
        /// WinForms ToolTip; DevExpress draws the image beside the text.
        /// </summary>
        public Image Image { get; set; }
        public ToolTipImageAlignment ImageAlign { get; set; }
        public string Text { get; set; }

        static readonly Regex Tags = new Regex("</?(b|i|u|s|br|color|size|backcolor|href)(=[^>]*)?>", RegexOptions.IgnoreCase);

        internal override string PlainText => Text == null ? string.Empty : Tags.Replace(Text, string.Empty);
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipSeparatorItem : BaseToolTipItem
    {
        internal override string PlainText => "";
    }

    public class ToolTipItemCollection : DxCollection<BaseToolTipItem>
    {
        public void Add(string text) { Add(new ToolTipItem { Text = text }); }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    public class SuperToolTip
    {
        /// <summary>
        /// AllowHtmlText is only stored here, and tags are stripped from every item whatever its
        /// value; in DevExpress this setting decides whether the tags are read as formatting or
        /// shown as text.
        /// </summary>
        public DefaultBoolean AllowHtmlText { get; set; }
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        public void Setup(SuperToolTipSetupArgs a)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(a.Title.Text))
                Items.Add(a.Title);
            if (!string.IsNullOrEmpty(a.Contents.Text))
                Items.Add(a.Contents);
        }

        internal string ToPlainText()
        {
            var sb = new StringBuilder();
            foreach (var item in Items) {
                if (item == null)
                    continue;
                if (sb.Length > 0)
                    sb.Append("\r\n");
                // A separator item becomes a line of four dashes in this stub, while DevExpress
                // draws a horizontal line.
                sb.Append(item is ToolTipSeparatorItem ? "----" : item.PlainText);
            }
            return sb.ToString().Trim('\r', '\n');
        }
    }

    public class ToolTipControlInfo
    {
        public object Object { get; set; }
        public SuperToolTip SuperTip { get; set; }
        /// <summary>
        /// The controller in this stub never reads ToolTipType or ToolTipLocation and always places
        /// the tip below and to the right of the mouse; DevExpress uses both.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
    }

    public interface IToolTipControlClient
    {
        ToolTipControlInfo GetObjectInfo(Point point);
        bool ShowToolTips { get; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position) { SelectedControl = control; ControlMousePosition = position; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
        public Control SelectedControl { get; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs(object selectedObject, SuperToolTip superTip) { SelectedObject = selectedObject; SuperTip = superTip; }
        public object SelectedObject { get; }
        public bool Show { get; set; } = true;
        public SuperToolTip SuperTip { get; }
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    // Asks the event handlers (and registered clients) for the object under the mouse and shows its super tip.
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly Dictionary<Control, IToolTipControlClient> clients = new Dictionary<Control, IToolTipControlClient>();
        readonly HashSet<Control> watched = new HashSet<Control>();
        readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip { ShowAlways = true };
        Control shownOn;
        object shownObject;

        public static ToolTipController DefaultController => defaultController ?? (defaultController = new ToolTipController());

        public int AutoPopDelay { get => toolTip.AutoPopDelay; set => toolTip.AutoPopDelay = value; }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void AddClientControl(Control c, IToolTipControlClient client)
        {
            if (c == null)
                return;
            clients[c] = client;
            Watch(c);
        }

        public void RemoveClientControl(Control c)
        {
            if (c == null)
                return;
            clients.Remove(c);
            Unwatch(c);
        }

        // Stand-in controls that DevExpress serves through the default controller register here.
        internal void Watch(Control c)
        {
            if (!watched.Add(c))
                return;
            c.MouseMove += OnMouseMove;
            c.MouseLeave += OnMouseLeave;
            c.Disposed += OnControlDisposed;
        }

        void Unwatch(Control c)
        {
            if (!watched.Remove(c))
                return;
            c.MouseMove -= OnMouseMove;
            c.MouseLeave -= OnMouseLeave;
            c.Disposed -= OnControlDisposed;
            if (shownOn == c)
                Hide();
        }

        void OnControlDisposed(object sender, EventArgs e)
        {
            var c = (Control)sender;
            clients.Remove(c);
            Unwatch(c);
        }

        void OnMouseLeave(object sender, EventArgs e) { Hide(); }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            ToolTipControlInfo info = null;
            if (clients.TryGetValue(control, out var client) && client != null && client.ShowToolTips)
                info = client.GetObjectInfo(e.Location);
            if (info == null) {
                var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, e.Location);
                GetActiveObjectInfo?.Invoke(this, args);
                info = args.Info;
            }
            if (info == null || info.SuperTip == null) {
                Hide();
                return;
            }
            if (shownOn == control && Equals(shownObject, info.Object))
                return;
            var show = new ToolTipControllerShowEventArgs(info.Object, info.SuperTip);
            BeforeShow?.Invoke(this, show);
            if (!show.Show) {
                Hide();
                return;
            }
            Hide();
            shownOn = control;
            shownObject = info.Object;
            var text = info.SuperTip.ToPlainText();
            if (text.Length > 0)
                Show(text, control, e.Location);
        }

        // A hint for an object inside a control (a bar item): BeforeShow may change the super tip or cancel it.
        internal void ShowHint(Control control, Point location, object selectedObject, SuperToolTip superTip)
        {
            if (shownOn == control && Equals(shownObject, selectedObject))
                return;
            Hide();
            var show = new ToolTipControllerShowEventArgs(selectedObject, superTip ?? new SuperToolTip());
            BeforeShow?.Invoke(this, show);
            var text = show.SuperTip.ToPlainText();
            if (!show.Show || text.Length == 0)
                return;
            shownOn = control;
            shownObject = selectedObject;
            Show(text, control, location);
        }

        // Below the mouse; moved left to stay on the screen, as Windows keeps a tool tip there and Mono does not.
        void Show(string text, Control control, Point mouse)
        {
            int x = mouse.X + 12;
            int right = control.PointToScreen(new Point(x, 0)).X + TextRenderer.MeasureText(text, Control.DefaultFont).Width + 8;
            x -= Math.Max(0, right - Screen.FromControl(control).WorkingArea.Right);
            toolTip.Show(text, control, x, mouse.Y + 18, AutoPopDelay > 0 ? AutoPopDelay : 5000);
        }

        internal void HideHint(Control control)
        {
            if (shownOn == control)
                Hide();
        }

        void Hide()
        {
            if (shownOn != null && !shownOn.IsDisposed)
                toolTip.Hide(shownOn);
            shownOn = null;
            shownObject = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
