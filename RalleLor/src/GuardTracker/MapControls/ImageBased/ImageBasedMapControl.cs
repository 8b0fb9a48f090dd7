/*
 * Shows an image map in a bordered WinForms control with its own scrollbars, and lets the user
 * zoom and pan it. The view state is a scale factor, clamped to at most 1.0, and an offset in
 * screen pixels that stays at or below zero. OnChanged recomputes the map area, clamps the offset
 * and derives the clip rectangle the image is drawn into. Then, unless a batch update is open, it
 * syncs the scrollbars and repaints. Scrollbar values are kept in unscaled map pixels and turned
 * back into an offset when the user scrolls. Mouse and keyboard input go to handler objects that
 * run zoom commands or change the offset, and geo lookups go through the map's pixel conversions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.Data.Utils;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.DatabasePacker.Localization;
using RalleLor.GuardTracker.MapControls.ImageBased.Commands;
using RalleLor.TileEngine;
using System.Threading;
using System.Xml.Serialization;
using DevExpress.LookAndFeel;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils.KeyboardHandler;
using DevExpress.Portable.Input;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Drawing.Animation;
using VScrollBar = DevExpress.XtraEditors.VScrollBar;
using HScrollBar = DevExpress.XtraEditors.HScrollBar;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
    /// <summary>
    /// Owns the current map and its shape. The previous map is closed when Map is replaced, and the
    /// current one when the control is disposed.
    /// </summary>
    internal class ImageBasedMapControl : Control, IMapControl, IGeoCoder, IBatchUpdateable, IBatchUpdateHandler {
        readonly DevExpress.Utils.BatchUpdateHelper batchUpdateHelper;
        /// <summary>
        /// Ratio of screen pixels to map pixels; 1.0 draws the image at native size, and the setter
        /// never stores a larger value.
        /// </summary>
        double scaleFactor = 1.0;
        BorderStyles borderStyle = BorderStyles.Default;
        ImageBasedMap map;
        /// <summary>
        /// The map actually drawn: the assigned map, or an EmptyImageBasedMap placeholder when Map
        /// is null, so members reading ActualMap have an object even with no map assigned.
        /// </summary>
        ImageBasedMap actualMap;
        readonly VScrollBar verticalScrollbar;
        readonly HScrollBar horizontalScrollbar;
        ScrollBarAdapter verticalScrollbarAdapter;
        ScrollBarAdapter horizontalScrollbarAdapter;
        /// <summary>
        /// Area inside the border minus the scrollbar strips, set in OnResizeCore.
        /// </summary>
        Rectangle clientBounds;
        /// <summary>
        /// Square left over between the two scrollbars at the bottom right; OnPaint fills it.
        /// </summary>
        Rectangle cornerBounds;
        IMapShape mapShape;
        /// <summary>
        /// Shift of the scaled image relative to the clip origin, in screen pixels. ValidateOffset
        /// keeps each coordinate at or below zero, so a negative value means the view is scrolled
        /// right or down.
        /// </summary>
        Point offset;
        Rectangle mapBounds;
        /// <summary>
        /// Part of mapBounds actually covered by the scaled image, centred when the image is
        /// smaller. Painting, drag hit testing and coordinate conversion are all relative to it.
        /// </summary>
        Rectangle clipBounds;
        readonly MouseHandler mouseHandler;
        readonly CommandBasedKeyboardHandler<Type> keyboardHandler;
        UserLookAndFeel lookAndFeel;
        string mapFileName = string.Empty;
        /// <summary>
        /// The look and feel is created first because both scrollbars take it as their parent.
        /// OnMapChanged runs last so a map shape exists before any resize or paint reads
        /// MapSizeInPixels.
        /// </summary>
        public ImageBasedMapControl() {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.lookAndFeel = new ControlUserLookAndFeel(this);
            SubscribeLookAndFeelEvents();
            this.verticalScrollbar = new VScrollBar();
            this.verticalScrollbar.LookAndFeel.ParentLookAndFeel = this.lookAndFeel;
            this.horizontalScrollbar = new HScrollBar();
            this.horizontalScrollbar.LookAndFeel.ParentLookAndFeel = this.lookAndFeel;
            Controls.Add(verticalScrollbar);
            Controls.Add(horizontalScrollbar);
            this.verticalScrollbarAdapter = new ScrollBarAdapter(verticalScrollbar);
            this.horizontalScrollbarAdapter = new ScrollBarAdapter(horizontalScrollbar);
            verticalScrollbarAdapter.Activate();
            horizontalScrollbarAdapter.Activate();
            this.batchUpdateHelper = new DevExpress.Utils.BatchUpdateHelper(this);

            this.mouseHandler = new ImageBaseMapControlMouseHandler(this);
            this.mouseHandler.Initialize();
            this.keyboardHandler = new NormalKeyboardHandler(this);
            InitializeKeyboardHandler();
            OnMapChanged();
        }
        public ImageBasedMap Map {
            get { return map; }
            // Assigning the same instance is ignored. Otherwise the previous map is closed, and
            // OnMapChanged swaps in the new shape and resets the view to the top-left corner.
            set {
                if (map == value)
                    return;
                if (map != null)
                    map.Close();
                this.map = value;
                OnMapChanged();
            }
        }
        protected internal ImageBasedMap ActualMap { get { return actualMap; } }
        protected internal Rectangle ClipBounds { get { return clipBounds; } }
        public Point Offset { get { return offset; } }
        public double ScaleFactor {
            get { return scaleFactor; }
            set {
                if (scaleFactor == value)
                    return;
                // With no actual map the lower bound falls back to 0.001. The value is clamped to
                // the range from minZoomFactor to 1.0: with a minimum of 0.25, setting 0.1 stores
                // 0.25 and setting 2.0 stores 1.0.
                double minZoomFactor = ActualMap != null ? ActualMap.MinZoomFactor : 0.001;
                this.scaleFactor = Math.Min(1.0, Math.Max(minZoomFactor, value));
                OnChanged(true);
            }
        }

        /// <summary>
        /// Unscaled image size taken from the current shape; this needs mapShape to be set, which
        /// OnMapChanged ensures.
        /// </summary>
        protected internal virtual Size MapSizeInPixels {
            get {
                return mapShape.GetMapSizeInPixels();
            }
        }
        protected internal Rectangle MapBounds { get { return mapBounds; } }
        public ScrollBarAdapter VerticalScrollbarAdapter { get { return verticalScrollbarAdapter; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        [DefaultValue(BorderStyles.Default)]
        public BorderStyles BorderStyle {
            get { return borderStyle; }
            set {
                if (borderStyle == value)
                    return;
                borderStyle = value;
                OnBorderStyleChanged();
            }
        }
        #region IBatchUpdateable Members
        public void BeginUpdate() {
            batchUpdateHelper.BeginUpdate();
        }

        public void EndUpdate() {
            batchUpdateHelper.EndUpdate();
        }

        public void CancelUpdate() {
            batchUpdateHelper.CancelUpdate();
        }

        DevExpress.Utils.BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper {
            get { return batchUpdateHelper; }
        }
        #endregion

        #region IBatchUpdateHandler Members

        public bool IsUpdateLocked { get { return batchUpdateHelper.IsUpdateLocked; } }

        void IBatchUpdateHandler.OnFirstBeginUpdate() {
        }
        void IBatchUpdateHandler.OnBeginUpdate() {
        }
        void IBatchUpdateHandler.OnEndUpdate() {
        }
        /// <summary>
        /// The last EndUpdate and the last CancelUpdate both run one full OnChanged, so geometry
        /// changes made while locked reach the scrollbars and screen even on cancel.
        /// </summary>
        void IBatchUpdateHandler.OnLastEndUpdate() {
            OnLastEndUpdateCore();
        }
        void IBatchUpdateHandler.OnCancelUpdate() {
        }
        void IBatchUpdateHandler.OnLastCancelUpdate() {
            OnLastEndUpdateCore();
        }
        protected internal virtual void OnLastEndUpdateCore() {
            OnChanged(true);
        }
        #endregion
        #region Disposable
        /// <summary>
        /// Disposes the shape first, which also unhooks its Changed event, then closes the map and
        /// releases the look and feel. Base disposal runs even if one of these steps throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if (disposing) {
                    DisposeMapBrush();
                    if (this.map != null)
                        this.map.Close();
                    if (lookAndFeel != null) {
                        UnsubscribeLookAndFeelEvents();
                        lookAndFeel.Dispose();
                        lookAndFeel = null;
                    }
                }
            } finally {
                base.Dispose(disposing);
            }
        }
        #endregion
        protected internal virtual void SubscribeMapImageEvents() {
            mapShape.Changed += OnMapImageChanged;
        }
        protected internal virtual void UnsubscribeMapImageEvents() {
            mapShape.Changed -= OnMapImageChanged;
        }
        /// <summary>
        /// A change to the shape's content only needs a repaint; bounds and scrollbars stay as they
        /// are.
        /// </summary>
        void OnMapImageChanged(object sender, EventArgs e) {
            Invalidate();
        }
        /// <summary>
        /// Stores the raw offset; OnChanged then clamps it, so callers may pass values that are out
        /// of range.
        /// </summary>
        protected internal void SetOffset(Point value) {
            if(this.offset == value)
                return;
            this.offset = value;
            OnChanged(false);
        }
        /// <summary>
        /// The old shape is disposed before the new one is taken. The new shape's Changed event is
        /// hooked so its updates repaint the control.
        /// </summary>
        protected internal virtual void OnMapChanged() {
            DisposeMapBrush();
            if(Map == null)
                this.actualMap = new EmptyImageBasedMap();
            else
                this.actualMap = this.map;
            if(mapShape != null)
                UnsubscribeMapImageEvents();
            this.mapShape = this.actualMap.Shape;
            SubscribeMapImageEvents();
            this.offset = Point.Empty;
            OnChanged(false);
        }
        /// <summary>
        /// Order matters: the map bounds feed ValidateOffset, and the clamped offset feeds
        /// UpdateClipBounds. While a batch update is open only these fields are recomputed; the
        /// scrollbar sync and the synchronous Refresh wait for the last EndUpdate.
        /// </summary>
        protected internal virtual void OnChanged(bool keepCenterOfView) {
            UpdateMapBounds();
            ValidateOffset();
            UpdateClipBounds();
            if (IsUpdateLocked) return;
            UpdateScrollbars();
            Refresh();
        }
        protected internal virtual void DisposeMapBrush() {
            if(mapShape != null) {
                UnsubscribeMapImageEvents();
                mapShape.Dispose();
                mapShape = null;
            }
        }
        /// <summary>
        /// Draws the border and background first, then clips to clipBounds. The graphics is
        /// translated and scaled so the shape can draw in map pixels. When Draw reports failure,
        /// the transform is reset and a localized error message is drawn instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
                BorderPainter painter = BorderHelper.GetPainter(BorderStyle, LookAndFeel);
                painter.DrawObject(new BorderObjectInfoArgs(cache, ClientRectangle, null, ObjectState.Normal));
                cache.FillRectangle(LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Control), mapBounds);
                cache.FillRectangle(LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Control), cornerBounds);
                e.Graphics.Clip = new Region(clipBounds);

                // The clip corners are converted to map pixels to get the visible source area. For
                // example, clipBounds (3,3,299,199), offset (-200,0) and scale 0.5 give map pixels
                // (400,0) to (998,398).
                Point leftTopMapPixelPoint = ControlPointToMapPixelPoint(clipBounds.Location);
                Point rightBottomMapPixelPoint = ControlPointToMapPixelPoint(new Point(clipBounds.Right, clipBounds.Bottom));

                Rectangle actualMapPixelRect = new Rectangle(leftTopMapPixelPoint.X, leftTopMapPixelPoint.Y,
                    rightBottomMapPixelPoint.X - leftTopMapPixelPoint.X, rightBottomMapPixelPoint.Y - leftTopMapPixelPoint.Y);

                e.Graphics.TranslateTransform(offset.X + clipBounds.X, offset.Y + clipBounds.Y);
                e.Graphics.ScaleTransform((float)ScaleFactor, (float)ScaleFactor);
                if (!mapShape.Draw(e.Graphics, Rectangle.Round(actualMapPixelRect), ScaleFactor))
                {
                    e.Graphics.ResetTransform();
                    DrawMapError(e.Graphics, clipBounds);
                }
                e.Graphics.ResetTransform();
                base.OnPaint(e);
            }
        }
        void DrawMapError(Graphics gr, Rectangle bounds) {
            gr.ResetTransform();
            using(Font font = new Font("Arial", 16)) {
                string text = GuardTrackerImageMapPluginLocalizer.GetString(GuardTrackerImageMapPluginStringId.Msg_MapLoadError);
                SizeF textSize = gr.MeasureString(text, font);
                RectangleF textRect = new RectangleF(new PointF((bounds.Width - textSize.Width) / 2, (bounds.Height - textSize.Height) / 2), textSize);
                gr.DrawString(text, font, Brushes.Black, textRect, StringFormat.GenericTypographic);
            }
        }
        protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);
            OnResizeCore();
        }
        /// <summary>
        /// Scrollbar strips use the system scrollbar sizes and are always reserved, even when the
        /// map fits. The vertical bar goes to the right of the client area and the horizontal bar
        /// below it. The corner square fills the rest, up to the original client edges.
        /// </summary>
        protected internal virtual void OnResizeCore() {
            this.clientBounds = CalculateInitialClientBounds();
            int verticalScrollbarWidth = CalculateVerticalScrollbarWidth();
            int horizontalScrollbarHeight = CalculateHorizontalScrollbarHeight();
            this.clientBounds.Width -= verticalScrollbarWidth;
            this.clientBounds.Height -= horizontalScrollbarHeight;
            this.verticalScrollbar.Bounds = new Rectangle(this.clientBounds.Right, this.clientBounds.Top,
                this.verticalScrollbar.Width, this.clientBounds.Height);
            this.horizontalScrollbar.Bounds = new Rectangle(this.clientBounds.Left, this.clientBounds.Bottom,
                this.clientBounds.Width, this.horizontalScrollbar.Height);
            this.cornerBounds = Rectangle.FromLTRB(this.horizontalScrollbar.Right, this.verticalScrollbar.Bottom,
                this.clientBounds.Right + verticalScrollbarWidth, this.clientBounds.Bottom + horizontalScrollbarHeight);
            OnChanged(true);
        }
        /// <summary>
        /// Asks the border painter for the rectangle inside the current border style; the screen
        /// graphics is used only for measuring.
        /// </summary>
        protected internal virtual Rectangle CalculateInitialClientBounds() {
            using (GraphicsCache cache = new GraphicsCache(Graphics.FromHwnd(IntPtr.Zero))) {
                BorderPainter painter = BorderHelper.GetPainter(BorderStyle, LookAndFeel);
                BorderObjectInfoArgs info = new BorderObjectInfoArgs(cache, ClientRectangle, null, ObjectState.Normal);
                return painter.GetObjectClientRectangle(info);
            }
        }
        /// <summary>
        /// Moves the left and top edges in by one pixel and keeps the right and bottom edges, so
        /// clientBounds (2,2,300,200) becomes (3,3,299,199).
        /// </summary>
        protected internal void UpdateMapBounds() {
            Rectangle mapBounds = clientBounds;
            this.mapBounds = mapBounds;
            this.mapBounds.X++;
            this.mapBounds.Y++;
            this.mapBounds.Width--;
            this.mapBounds.Height--;
        }
        /// <summary>
        /// Places the scaled image at mapBounds.Location plus the offset and keeps only the part
        /// inside mapBounds. When a scaled side is shorter than mapBounds, the clip shifts by half
        /// the gap: mapBounds X 3 and width 299 with a scaled width of 200 give clip X = 3 + 49 =
        /// 52.
        /// </summary>
        protected internal void UpdateClipBounds() {
            RectangleF rectangleInMapCoordinates = new RectangleF(mapBounds.Location, MapSizeInPixels);
            rectangleInMapCoordinates.X += offset.X;
            rectangleInMapCoordinates.Y += offset.Y;
            rectangleInMapCoordinates.Width = (float)(rectangleInMapCoordinates.Width * ScaleFactor);
            rectangleInMapCoordinates.Height = (float)(rectangleInMapCoordinates.Height * ScaleFactor);

            Rectangle rectangle = Rectangle.Round(rectangleInMapCoordinates);
            this.clipBounds = Rectangle.Intersect(mapBounds, rectangle);
            //center the image if it is smaller then the control
            if (rectangle.Width < mapBounds.Width)
                clipBounds.X += (mapBounds.Width - rectangle.Width) / 2;
            if (rectangle.Height < mapBounds.Height)
                clipBounds.Y += (mapBounds.Height - rectangle.Height) / 2;
        }
        int CalculateHorizontalScrollbarHeight() {
            return SystemInformation.HorizontalScrollBarHeight;
        }
        int CalculateVerticalScrollbarWidth() {
            return SystemInformation.VerticalScrollBarWidth;
        }
        /// <summary>
        /// Scroll events are unhooked while values are written, so updating the bars does not feed
        /// back into OnMapScrolled and SetOffset. The finally block hooks them again even if an
        /// update fails.
        /// </summary>
        protected internal virtual void UpdateScrollbars() {
            UnsubscribeScrollbarsEvents();
            try {
                UpdateScrollbarCore(horizontalScrollbarAdapter, MapSizeInPixels.Width, mapBounds.Width, offset.X);
                UpdateScrollbarCore(verticalScrollbarAdapter, MapSizeInPixels.Height, mapBounds.Height, offset.Y);
            } finally {
                SubscribeScrollbarsEvents();
            }
        }
        /// <summary>
        /// Works in unscaled map pixels: Maximum is the image size minus one, LargeChange is the
        /// visible extent and Value is the amount scrolled off. For example, image 1000, client
        /// 300, scale 0.5 and offset -200 give Maximum 999, LargeChange 600 and Value 400.
        /// </summary>
        protected internal virtual void UpdateScrollbarCore(ScrollBarAdapter scrollbarAdapter, int imageSize, int clientBoundsSize, int offset) {
            scrollbarAdapter.BeginUpdate();
            try {
                int updatedLargeChange = (int)Math.Max(1, Math.Round(clientBoundsSize / ScaleFactor));

                scrollbarAdapter.Maximum = imageSize - 1;
                scrollbarAdapter.LargeChange = updatedLargeChange;
                scrollbarAdapter.Value = (int)Math.Round(-offset / ScaleFactor);
            } finally {
                scrollbarAdapter.EndUpdate();
            }
            scrollbarAdapter.ApplyValuesToScrollBar();
        }

        protected internal virtual void SubscribeScrollbarsEvents() {
            horizontalScrollbarAdapter.ValueChanged += OnMapScrolled;
            verticalScrollbarAdapter.ValueChanged += OnMapScrolled;
        }
        protected internal virtual void UnsubscribeScrollbarsEvents() {
            horizontalScrollbarAdapter.ValueChanged -= OnMapScrolled;
            verticalScrollbarAdapter.ValueChanged -= OnMapScrolled;
        }

        /// <summary>
        /// Inverse of UpdateScrollbarCore: a value of 400 at scale 0.5 gives offset -200. SetOffset
        /// then clamps it and repaints.
        /// </summary>
        void OnMapScrolled(object sender, EventArgs e) {
            int newOffsetX = (int)Math.Round(-horizontalScrollbarAdapter.Value * ScaleFactor);
            int newOffsetY = (int)Math.Round(-verticalScrollbarAdapter.Value * ScaleFactor);
            SetOffset(new Point(newOffsetX, newOffsetY));
        }

        protected internal virtual void ValidateOffset() {
            offset.X = ValidateOffset(offset.X, MapSizeInPixels.Width, mapBounds.Width);
            offset.Y = ValidateOffset(offset.Y, MapSizeInPixels.Height, mapBounds.Height);
        }
        /// <summary>
        /// Clamps one axis so the image never leaves a gap at the far edge and never starts past
        /// the near edge. An image of 1000 at scale 0.5 is 500 wide; with a client of 300, an
        /// offset of -250 becomes -200. For a narrower image, such as 200 in 300, the first step
        /// gives 100 and Math.Min returns 0, so UpdateClipBounds centres it instead.
        /// </summary>
        protected internal virtual int ValidateOffset(int offset, int imageSize, int clientBoundsSize)
        {
            int actualImageSize = (int)Math.Floor(imageSize * ScaleFactor);
            if (-offset + clientBoundsSize > actualImageSize)
                offset = clientBoundsSize - actualImageSize;
            return Math.Min(0, offset);
        }
        /// <summary>
        /// Control coordinate = clip origin + offset + map coordinate * scale, rounded. Clip X 3,
        /// offset -200, scale 0.5 and map X 400 give 3. ControlPointToMapPixelPoint is the inverse,
        /// up to rounding.
        /// </summary>
        public Point MapPixelPointToControlPoint(Point mapPixelPoint) {
            int x = (int)Math.Round(clipBounds.X + offset.X + mapPixelPoint.X * ScaleFactor);
            int y = (int)Math.Round(clipBounds.Y + offset.Y + mapPixelPoint.Y * ScaleFactor);
            return new Point(x, y);
        }
        public Point ControlPointToMapPixelPoint(Point point) {
            int x = (int)Math.Round((point.X - clipBounds.X - offset.X) / ScaleFactor);
            int y = (int)Math.Round((point.Y - clipBounds.Y - offset.Y) / ScaleFactor);
            return new Point(x, y);
        }
        /// <summary>
        /// Centre of the drawn image area, not of the whole control, so a small centred map reports
        /// its own centre.
        /// </summary>
        protected internal virtual Point GetCenterControlPoint() {
            int centerX = clipBounds.Left + (clipBounds.Width / 2);
            int centerY = clipBounds.Top + (clipBounds.Height / 2);
            return new Point(centerX, centerY);
        }
        public GeoPoint GeoPointFromPoint(Point point) {
            Point pixelPoint = ControlPointToMapPixelPoint(point);
            return ActualMap.GeoPointFromPoint(pixelPoint);
        }
        public Point PointFromGeoPoint(GeoPoint point) {
            Point pixelPoint = ActualMap.PointFromGeoPoint(point);
            return MapPixelPointToControlPoint(pixelPoint);
        }
        /// <summary>
        /// The zoom methods run the same command classes that the keyboard and the mouse wheel use.
        /// </summary>
        public void ZoomIn() {
            ZoomInCommand command = new ZoomInCommand(this);
            command.Execute();
        }
        public void ZoomOut() {
            ZoomOutCommand command = new ZoomOutCommand(this);
            command.Execute();
        }
        public void ZoomFitToView() {
            ZoomFitToViewCommand command = new ZoomFitToViewCommand(this);
            command.Execute();
        }
        public void SetZoom(float scaleFactor) {
            ZoomCommand command = new ZoomCommand(this, scaleFactor);
            command.Execute();
        }
        public GeoPoint GetCenterOfView() {
            return GeoPointFromPoint(GetCenterControlPoint());
        }
        /// <summary>
        /// Moves the view so the map pixel for point lands on the current clip centre, shifting the
        /// offset by (current centre - target) * scale. A centre at map X 500, a target of 600 and
        /// scale 0.5 shift offset X by -50. OnChanged clamps the result, so targets near an edge
        /// cannot be fully centred. The IsDisposed check covers calls marshalled back after a
        /// background search.
        /// </summary>
        public void SetCenterOfView(GeoPoint point) {
            if (IsDisposed)
                return;
            Point rawPoint = ControlPointToMapPixelPoint(GetCenterControlPoint());
            Point newCenterOfView = ActualMap.PointFromGeoPoint(point);
            SetOffset(new Point(Offset.X + (int)Math.Round((rawPoint.X - newCenterOfView.X) * ScaleFactor), Offset.Y + (int)Math.Round((rawPoint.Y - newCenterOfView.Y) * ScaleFactor)));
        }
        public string MapFileName {
            get {
                return mapFileName;
            }
            set {
                mapFileName = value;
            }
        }
        
        #region M751
        /// <summary>
        /// Reads the assigned map rather than ActualMap, so Map must be set.
        /// </summary>
        public string MapTitle {
            get { return map.Title; }
        }

        /// <summary>
        /// Same as ScaleFactor, including its clamping.
        /// </summary>
        public double RawScaleFactor {
            get {
                return ScaleFactor;
            }
            set {
                ScaleFactor = value;
            }
        }

        public Rectangle MapClientBounds {
            get {
                return ClipBounds;
            }
        }

        public Control ControlForToolTips {
            get {
                return this;
            }
        }

        public ToolTipLocation ToolTipLocation {
            get {
                return ToolTipLocation.RightBottom;
            }
        }
        /// <summary>
        /// The search runs on a new thread so a slow FindLocation does not block the UI; empty
        /// input starts no thread.
        /// </summary>
        public void ShowLocation(string locationSearchString) {
            if (string.IsNullOrEmpty(locationSearchString))
                return;
            Thread t = new Thread(new ParameterizedThreadStart(ShowLocationThread));
            t.Start(locationSearchString);
        }

        /// <summary>
        /// A found point is centred through SyncUtils.InvokeInUIThread because SetCenterOfView
        /// changes control state. When nothing is found, the view stays as it is.
        /// </summary>
        protected internal virtual void ShowLocationThread(object parameter) {
            string locationSearchString = parameter as string;
            if (string.IsNullOrEmpty(locationSearchString))
                return;
            // Uses the assigned map, not ActualMap; with no map set there is nothing to search.
            ImageBasedMap currentMap = this.map;
            if (currentMap == null)
                return;
            GeoPoint point = currentMap.FindLocation(locationSearchString);
            if(point != null)
                SyncUtils.InvokeInUIThread(delegate() { SetCenterOfView(point); });
        }

        /// <summary>
        /// Calls the assigned map on the caller's thread; Map must be set.
        /// </summary>
        public GeoPoint FindLocation(string locationSearchString) {
            return map.FindLocation(locationSearchString); ;
        }

        public bool ZoomLevelSupported { get; set; }
        #endregion
        /// <summary>
        /// Mouse events are converted to portable arguments and passed to the mouse handler before
        /// the base raises the usual events.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            this.mouseHandler.OnMouseDown(PortableHelper.ConvertMouseEventArgs(e));
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            this.mouseHandler.OnMouseUp(PortableHelper.ConvertMouseEventArgs(e));
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            this.mouseHandler.OnMouseMove(PortableHelper.ConvertMouseEventArgs(e));
            base.OnMouseMove(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e) {
            this.mouseHandler.OnMouseWheel(PortableHelper.ConvertMouseEventArgs(e));
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Base processing and KeyDown subscribers only see keys that the handler did not consume.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if(!this.keyboardHandler.HandleKey(e.KeyData))
                base.OnKeyDown(e);
        }
        /// <summary>
        /// Ctrl with numpad plus, minus and asterisk maps to zoom in, zoom out and fit to view.
        /// Command types are registered here, not instances.
        /// </summary>
        void InitializeKeyboardHandler() {
            SimpleKeyHashCodeProvider hashProvider = new SimpleKeyHashCodeProvider();
            keyboardHandler.RegisterKeyHandler(hashProvider, PortableKeys.Add, PortableKeys.Control, typeof(ZoomInCommand));
            keyboardHandler.RegisterKeyHandler(hashProvider, PortableKeys.Subtract, PortableKeys.Control, typeof(ZoomOutCommand));
            keyboardHandler.RegisterKeyHandler(hashProvider, PortableKeys.Multiply, PortableKeys.Control, typeof(ZoomFitToViewCommand));
        }
        protected internal virtual void SubscribeLookAndFeelEvents() {
            lookAndFeel.StyleChanged += OnLookAndFeelChanged;
        }
        protected internal virtual void UnsubscribeLookAndFeelEvents() {
            lookAndFeel.StyleChanged -= OnLookAndFeelChanged;
        }
        /// <summary>
        /// Skin or border style changes can alter the border thickness, so the whole layout is
        /// recomputed and the view refreshed.
        /// </summary>
        protected internal virtual void OnLookAndFeelChanged(object sender, EventArgs e) {
            OnResizeCore();
        }
        protected internal virtual void OnBorderStyleChanged() {
            OnResizeCore();
        }
    }
}
