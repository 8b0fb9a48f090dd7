/*
 * Routes mouse input for the map control. The wheel zooms by default and scrolls vertically with
 * Ctrl held. The default state is installed on reset, and a long press is passed to whichever
 * state is current. The scrolling helpers from the base class are created with no hot zones.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Portable.Input;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Controls;
using DevExpress.Utils.KeyboardHandler;
using RalleLor.GuardTracker.MapControls.ImageBased.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
    internal class ImageBaseMapControlMouseHandler : MouseHandler {
        private readonly ImageBasedMapControl control;

        public ImageBaseMapControlMouseHandler(ImageBasedMapControl control) {
            this.control = control;
        }

        public ImageBasedMapControl Control { get { return control; } }

        /// <summary>
        /// Restores the default cursor that the drag state replaced, then installs the idle state.
        /// </summary>
        public override void SwitchToDefaultState() {
            Control.Cursor = Cursors.Default;
            var state = new DefaultImageBaseMapControlMouseHandlerState(this);
            SwitchStateCore(state, Point.Empty);
        }
        protected override void CalculateAndSaveHitInfo(PortableMouseEventArgs e) { }
        /// <summary>
        /// A long press fires once: the timer is stopped first, and nothing reaches the state while
        /// the handler is suspended.
        /// </summary>
        protected override void HandleClickTimerTick() {
            StopClickTimer();
            if(Suspended)
                return;

            State.OnLongMouseDown();
        }
        /// <summary>
        /// A zero delta is treated like a negative one: it zooms out, or scrolls down with Ctrl
        /// held.
        /// </summary>
        protected override void HandleMouseWheel(PortableMouseEventArgs e) {
            if(!KeyboardHandler.IsControlPressed)
                PerformWheelZoom(e);
            else
                PerformWheelScroll(e);
        }
        protected internal virtual void PerformWheelScroll(PortableMouseEventArgs e) {
            if(e.Delta > 0)
                SmallScrollUp();
            else
                SmallScrollDown();
        }
        protected internal virtual void PerformWheelZoom(PortableMouseEventArgs e) {
            Command command = CreateZoomCommand(e);
            command.Execute();
        }
        protected internal virtual Command CreateZoomCommand(PortableMouseEventArgs e) {
            if(e.Delta > 0)
                return new ZoomInCommand(Control);
            return new ZoomOutCommand(Control);
        }
        /// <summary>
        /// One wheel notch moves a third of the visible extent in map pixels, so a LargeChange of
        /// 600 moves 200. ApplyValuesToScrollBar pushes the new value to the bar.
        /// </summary>
        protected internal virtual void SmallScrollDown() {
            Control.VerticalScrollbarAdapter.Value += Control.VerticalScrollbarAdapter.LargeChange / 3;
            Control.VerticalScrollbarAdapter.ApplyValuesToScrollBar();
        }
        protected internal virtual void SmallScrollUp() {
            Control.VerticalScrollbarAdapter.Value -= Control.VerticalScrollbarAdapter.LargeChange / 3;
            Control.VerticalScrollbarAdapter.ApplyValuesToScrollBar();
        }
        protected override void StartOfficeScroller(Point clientPoint) { }
        protected override AutoScroller CreateAutoScroller() {
            return new ImageBasedMapAutoScroller(this);
        }
        protected override IOfficeScroller CreateOfficeScroller() {
            return new ImageBasedMapOfficeScroller();
        }
    }
    public class ImageBasedMapAutoScroller : AutoScroller {
        public ImageBasedMapAutoScroller(MouseHandler mouseHandler)
            : base(mouseHandler) { }
        protected override void PopulateHotZones() { }
    }
    public class ImageBasedMapOfficeScroller : OfficeScroller {
    }
}
