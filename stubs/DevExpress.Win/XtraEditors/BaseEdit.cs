// Stand-in for the DevExpress editor bases (BaseControl, BaseStyleControl, BaseEdit): a control that hosts one
// WinForms control, forwards its mouse and key events, and keeps an EditValue with Changing/Changed events.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control
    {
        Control inner;

        // As in DevExpress, a control without a controller of its own asks the default one for its tool tips.
        public BaseControl()
        {
            ToolTipController.DefaultController.Watch(this);
        }

        internal Control Inner => inner;

        protected override Size DefaultSize => new Size(100, 20);

        // Places the WinForms control over the whole client area and passes its input events on as ours.
        internal void HostInner(Control control)
        {
            inner = control;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            control.Click += (s, e) => OnClick(e);
            control.DoubleClick += (s, e) => OnDoubleClick(e);
            control.MouseDown += (s, e) => OnMouseDown(Translate(control, e));
            control.MouseUp += (s, e) => OnMouseUp(Translate(control, e));
            control.MouseMove += (s, e) => OnMouseMove(Translate(control, e));
            control.MouseEnter += (s, e) => OnMouseEnter(e);
            control.MouseLeave += (s, e) => OnMouseLeave(e);
            control.KeyDown += (s, e) => OnKeyDown(e);
            control.KeyUp += (s, e) => OnKeyUp(e);
            control.KeyPress += (s, e) => OnKeyPress(e);
        }

        static MouseEventArgs Translate(Control c, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + c.Left, e.Y + c.Top, e.Delta);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (inner != null && inner.CanFocus)
                inner.Focus();
        }
    }

    public class BaseStyleControl : BaseControl
    {
        public BaseStyleControl()
        {
            Appearance.Changed += (s, e) => OnAppearanceChanged();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        internal virtual void OnAppearanceChanged()
        {
            Appearance.ApplyTo(this);
            Invalidate();
        }
    }

    public class BaseEdit : BaseControl
    {
        object editValue;
        int displayUpdate;

        public BaseEdit()
        {
            PropertiesCore = CreateRepositoryItem();
            PropertiesCore.PropertiesChanged += (s, e) => OnPropertiesChanged();
            PropertiesCore.Appearance.Changed += (s, e) => PropertiesCore.Appearance.ApplyTo(Inner ?? this);
        }

        internal RepositoryItem PropertiesCore { get; }

        internal virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        public virtual object EditValue { get => editValue; set => SetEditValue(value, false); }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        internal bool IsUpdatingDisplay => displayUpdate > 0;

        // Takes a new value: cancelable through EditValueChanging; a value from code is also shown.
        internal bool SetEditValue(object value, bool fromUser)
        {
            if (Equals(value, editValue)) {
                if (!fromUser)
                    RefreshDisplay();
                return true;
            }
            var args = new ChangingEventArgs(value);
            EditValueChanging?.Invoke(this, args);
            if (args.Cancel) {
                RefreshDisplay();
                return false;
            }
            editValue = value;
            if (!fromUser)
                RefreshDisplay();
            OnEditValueChanged();
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            PropertiesCore.RaiseEditValueChanged(this);
            return true;
        }

        internal void RefreshDisplay() { DuringDisplayUpdate(UpdateDisplay); }

        // Runs an update of the hosted control whose change events are not taken as user input.
        internal void DuringDisplayUpdate(Action action)
        {
            displayUpdate++;
            try {
                action();
            } finally {
                displayUpdate--;
            }
        }

        // Shows the current EditValue in the hosted control.
        internal virtual void UpdateDisplay() { }

        internal virtual void OnEditValueChanged() { }

        internal virtual void OnPropertiesChanged() { RefreshDisplay(); }

        // Takes the settings of a repository item; its event handlers are raised with this editor as sender.
        internal void UseRepositoryItem(RepositoryItem item)
        {
            PropertiesCore.AssignLinked(item);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            PropertiesCore.RaiseKeyDown(this, e);
        }
    }
}
