/*
 * Holds the two mouse states of the map control. The idle state reacts only to a left press inside
 * the drawn map; the dragging state pans by changing the control's offset. The idle state hands
 * off through BeginMouseDragHelperState, giving it the drag state and the press point. Releasing
 * the button returns to the idle state.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Portable.Input;
using DevExpress.Utils;
using DevExpress.Utils.KeyboardHandler;
using RalleLor.GuardTracker.MapControls.ImageBased.Commands;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
    internal class DefaultImageBaseMapControlMouseHandlerState : MouseHandlerState {
        public DefaultImageBaseMapControlMouseHandlerState(ImageBaseMapControlMouseHandler handler)
            : base(handler) { }
        public ImageBaseMapControlMouseHandler MouseHandler { get { return (ImageBaseMapControlMouseHandler)base.MouseHandler; } }
        public ImageBasedMapControl Control { get { return MouseHandler.Control; } }
        public override void OnMouseDown(PortableMouseEventArgs e) {
            var point = new Point(e.X, e.Y);
            // Presses outside ClipBounds, such as in the margin around a centred map, start
            // nothing.
            if(e.Button == PortableMouseButtons.Left && Control.ClipBounds.Contains(point)) {
                var dragState = new ImageBaseMapControlMouseHandlerDragState(MouseHandler, point);
                var beginDragHelper = new BeginMouseDragHelperState(MouseHandler, dragState, point);
                MouseHandler.SwitchStateCore(beginDragHelper, point);
            }
        }
    }
    internal class ImageBaseMapControlMouseHandlerDragState : MouseHandlerState {
        private readonly Point dragStartPoint;
        /// <summary>
        /// Offset at press time. Each move sets this start offset plus the total mouse movement
        /// rather than adding steps, so rounding does not accumulate. A start of (-100,0) moved by
        /// (130,0) requests (30,0), which OnChanged clamps to (0,0).
        /// </summary>
        private readonly Point dragStartOffset;
        public ImageBaseMapControlMouseHandlerDragState(ImageBaseMapControlMouseHandler handler, Point dragStartPoint)
            : base(handler) {
            this.dragStartPoint = dragStartPoint;
            this.dragStartOffset = Control.Offset;
        }
        public ImageBaseMapControlMouseHandler MouseHandler { get { return (ImageBaseMapControlMouseHandler)base.MouseHandler; } }
        public ImageBasedMapControl Control { get { return MouseHandler.Control; } }

        public override void Start() {
            base.Start();
            Control.Cursor = Cursors.Hand;
        }
        public override void OnMouseUp(PortableMouseEventArgs e) {
            MouseHandler.SwitchToDefaultState();
        }

        public override void OnMouseMove(PortableMouseEventArgs e) {
            var deltaX = e.X - dragStartPoint.X;
            var deltaY = e.Y - dragStartPoint.Y;
            Control.SetOffset(new Point(dragStartOffset.X + deltaX, dragStartOffset.Y + deltaY));
        }
    }
}
