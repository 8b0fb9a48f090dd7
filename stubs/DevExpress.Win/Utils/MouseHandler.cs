// Stand-in for the DevExpress mouse-handling framework (MouseHandler, MouseHandlerState,
// BeginMouseDragHelperState, AutoScroller, OfficeScroller) and DevExpress.Portable.Input: a small state machine
// fed with the control's mouse events, with a long-press timer.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Portable.Input;
using DevExpress.Utils.Controls;

namespace DevExpress.Portable.Input
{
    public enum PortableMouseButtons { None, Left, Right, Middle, XButton1, XButton2 }

    /// <summary>
    /// Only a few keys are defined in this stub, each with the value of the matching WinForms Keys
    /// member, which lets RegisterKeyHandler cast them to Keys. The DevExpress enum lists the full
    /// key set.
    /// </summary>
    public enum PortableKeys { None = 0, Multiply = 106, Add = 107, Subtract = 109, Control = 0x20000 }

    public class PortableMouseEventArgs : EventArgs
    {
        public PortableMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
        {
            Button = ToPortable(button);
            Clicks = clicks;
            X = x;
            Y = y;
            Delta = delta;
        }

        public PortableMouseButtons Button { get; }
        public int Clicks { get; }
        public int X { get; }
        public int Y { get; }
        public int Delta { get; }

        static PortableMouseButtons ToPortable(MouseButtons b)
        {
            if ((b & MouseButtons.Left) != 0) return PortableMouseButtons.Left;
            if ((b & MouseButtons.Right) != 0) return PortableMouseButtons.Right;
            if ((b & MouseButtons.Middle) != 0) return PortableMouseButtons.Middle;
            if ((b & MouseButtons.XButton1) != 0) return PortableMouseButtons.XButton1;
            if ((b & MouseButtons.XButton2) != 0) return PortableMouseButtons.XButton2;
            return PortableMouseButtons.None;
        }
    }
}

namespace DevExpress.Utils.Controls
{
    public interface IOfficeScroller
    {
    }

    public class OfficeScroller : IOfficeScroller
    {
    }
}

namespace DevExpress.Utils
{
    public abstract class MouseHandler
    {
        readonly Timer clickTimer = new Timer { Interval = SystemInformation.DoubleClickTime };
        AutoScroller autoScroller;
        IOfficeScroller officeScroller;

        protected MouseHandler() { clickTimer.Tick += (s, e) => HandleClickTimerTick(); }

        public MouseHandlerState State { get; private set; }
        public bool Suspended { get; private set; }

        public virtual void Initialize()
        {
            autoScroller = CreateAutoScroller();
            officeScroller = CreateOfficeScroller();
            SwitchToDefaultState();
        }

        public virtual void SwitchToDefaultState() { SwitchStateCore(new MouseHandlerState(this), Point.Empty); }

        public virtual void SwitchStateCore(MouseHandlerState newState, Point mousePosition)
        {
            State = newState;
            State?.Start();
        }

        public virtual void OnMouseDown(PortableMouseEventArgs e)
        {
            if (Suspended)
                return;
            CalculateAndSaveHitInfo(e);
            if (e.Button == PortableMouseButtons.Middle) {
                StartOfficeScroller(new Point(e.X, e.Y));
                return;
            }
            StartClickTimer();
            State?.OnMouseDown(e);
        }

        public virtual void OnMouseMove(PortableMouseEventArgs e)
        {
            if (Suspended)
                return;
            CalculateAndSaveHitInfo(e);
            State?.OnMouseMove(e);
        }

        public virtual void OnMouseUp(PortableMouseEventArgs e)
        {
            StopClickTimer();
            if (Suspended)
                return;
            CalculateAndSaveHitInfo(e);
            State?.OnMouseUp(e);
        }

        public virtual void OnMouseWheel(PortableMouseEventArgs e)
        {
            if (Suspended)
                return;
            HandleMouseWheel(e);
        }

        protected virtual void CalculateAndSaveHitInfo(PortableMouseEventArgs e) { }
        protected virtual AutoScroller CreateAutoScroller() { return new AutoScroller(this); }
        protected virtual IOfficeScroller CreateOfficeScroller() { return new OfficeScroller(); }
        protected virtual void HandleMouseWheel(PortableMouseEventArgs e) { }
        /// <summary>
        /// This does nothing in this stub, so a middle-button press starts no scrolling. DevExpress
        /// uses it to start office-style scrolling.
        /// </summary>
        protected virtual void StartOfficeScroller(Point clientPoint) { }

        protected virtual void HandleClickTimerTick()
        {
            StopClickTimer();
            State?.OnLongMouseDown();
        }

        protected void StartClickTimer()
        {
            clickTimer.Stop();
            clickTimer.Start();
        }

        protected void StopClickTimer() { clickTimer.Stop(); }
    }

    public class MouseHandlerState
    {
        public MouseHandlerState(MouseHandler mouseHandler) { MouseHandler = mouseHandler; }

        public MouseHandler MouseHandler { get; }

        public virtual void Start() { }
        public virtual void OnMouseDown(PortableMouseEventArgs e) { }
        public virtual void OnMouseMove(PortableMouseEventArgs e) { }
        public virtual void OnMouseUp(PortableMouseEventArgs e) { }
        public virtual void OnLongMouseDown() { }
    }

    // Waits until the mouse has moved past the system drag size, then hands over to the drag state.
    public class BeginMouseDragHelperState : MouseHandlerState
    {
        readonly MouseHandlerState dragState;
        readonly Point startPoint;

        public BeginMouseDragHelperState(MouseHandler mouseHandler, MouseHandlerState dragState, Point startPoint)
            : base(mouseHandler)
        {
            this.dragState = dragState;
            this.startPoint = startPoint;
        }

        public override void OnMouseMove(PortableMouseEventArgs e)
        {
            var size = SystemInformation.DragSize;
            if (Math.Abs(e.X - startPoint.X) <= size.Width / 2 && Math.Abs(e.Y - startPoint.Y) <= size.Height / 2)
                return;
            MouseHandler.SwitchStateCore(dragState, new Point(e.X, e.Y));
            dragState.OnMouseMove(e);
        }

        public override void OnMouseUp(PortableMouseEventArgs e) { MouseHandler.SwitchToDefaultState(); }

        public override void OnLongMouseDown() { dragState.OnLongMouseDown(); }
    }

    /// <summary>
    /// This stub only calls PopulateHotZones when it is built and never scrolls. The DevExpress
    /// auto scroller scrolls the view while the mouse is dragged inside a hot zone near the edge.
    /// </summary>
    public class AutoScroller
    {
        public AutoScroller(MouseHandler mouseHandler)
        {
            MouseHandler = mouseHandler;
            PopulateHotZones();
        }

        protected MouseHandler MouseHandler { get; }

        protected virtual void PopulateHotZones() { }
    }
}
