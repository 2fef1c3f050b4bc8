/*
 * Draws one DataSource as a graph strip inside a PlotterGraphPaneEx, and turns mouse input on the
 * strip into changes of the shared horizontal view. PaintGraphs first writes the mapping values it
 * needs: the parent's DX, CurXD0 and CurXD1, the source's Y range, off_Y and CurGraphWidth, and
 * this control's off_X. It then layers cursors, grid, curve, caption, labels, box and cursor
 * readouts, and finally sets the control's height from its place in the stack. Every x pixel is
 * computed as x * scale_x + off_X - starting_idx * scale_x plus the left offset, so panning
 * through starting_idx and zooming through SetDisplayRangeX both take effect on the parent's next
 * repaint. Cursor positions come from the parent display's axis bars, and paint writes their time
 * and value readouts back to the display, so helpers called between paints read the mapping of the
 * last paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// One strip of the plotter, tied for its whole life to a single parent pane and a single data
    /// source; the parent holds the X range and pan offset that every strip reads and that this
    /// one's mouse handlers change.
    /// </summary>
    public class SinglePlotterGraphPane : UserControl
    {
        /// <summary>
        /// When true, OnPaint adds a one-pixel black frame and DrawBackground fills with Cornsilk
        /// instead of the parent's background colours.
        /// </summary>
        public bool Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }
        /// <summary>
        /// Replacing the source does not recompute CurGraphWidth on the new source; that happens on
        /// the next resize or paint.
        /// </summary>
        public DataSource Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }
        /// <summary>
        /// Supplies padding, fonts, colours, grid settings and the shared X range (XD0, XD1,
        /// CurXD0, CurXD1, DX, starting_idx), which this control both reads and writes.
        /// </summary>
        private PlotterGraphPaneEx parentPane;
        private DataSource source;
        /// <summary>
        /// Pixel offset of CurXD0, recomputed on each paint. GetXNum and CheckSnap use the value
        /// left by the last paint.
        /// </summary>
        private float off_X = 0;
        /// <summary>
        /// Backing field for Border; read by OnPaint and DrawBackground.
        /// </summary>
        private bool border = false;
        /// <summary>
        /// True only while OnPaint runs; wheel notches that arrive meanwhile are counted in
        /// savedDelta instead of being applied.
        /// </summary>
        private bool painting = false;
        /// <summary>
        /// Mouse position at the previous drag step, so each move pans by the distance since the
        /// last event rather than since the button went down.
        /// </summary>
        private Point mousePos = new Point();
        /// <summary>
        /// Net count of wheel notches received during a paint, forward positive; it is added to the
        /// next notch handled outside a paint, then reset to zero.
        /// </summary>
        private int savedDelta = 0;
        /// <summary>
        /// Set by any mouse button going down and cleared on release; mouse moves pan only while it
        /// is set.
        /// </summary>
        private bool mouseDown = false;
        /// <summary>
        /// Owns toolTip1, so Dispose releases the tooltip through it.
        /// </summary>
        private IContainer components;
        private ToolTip toolTip1;

        #region Constructor
        /// <summary>
        /// Needs a non-null parentPane and source, since both are used at once. The initial plot
        /// width is the control width minus left padding, label width and right padding; with width
        /// 775, pad_left 10, label width 40 and pad_right 10 it is 715.
        /// </summary>
        public SinglePlotterGraphPane(PlotterGraphPaneEx parentPane, DataSource source)
        {
            // Must run first: it creates the tooltip, sets the size that Width reports below, and
            // wires the mouse handlers other than the wheel.
            InitializeComponent();
            this.parentPane = parentPane;
            this.source = source;
            // The label width depends on font measurement, so a temporary Graphics is made and
            // disposed right after use.
            Graphics g = this.CreateGraphics();
            float labelWidth = parentPane.CalcLabelWidth(g);
            g.Dispose();
            source.CurGraphWidth = this.Width - parentPane.pad_left - labelWidth - parentPane.pad_right;
            // The wheel handler is attached here because InitializeComponent does not wire it.
            this.MouseWheel += SinglePlotterGraphPane_MouseWheel;
        }
        #endregion

        #region Private Event Handler
        /// <summary>
        /// Acts only while Ctrl is held. It records which samples the two vertical cursors sit on,
        /// widens or narrows the X range by whole zoom steps, then moves each cursor to where its
        /// sample now falls.
        /// </summary>
        private void SinglePlotterGraphPane_MouseWheel(object sender, EventArgs e)
        {
            // The wheel event always delivers MouseEventArgs or a subclass, so this cast holds for
            // that event.
            MouseEventArgs me = (MouseEventArgs)e;
            if (Control.ModifierKeys.HasFlag(Keys.Control))
            {
                Graphics g = this.CreateGraphics();
                float labelWidth = parentPane.CalcLabelWidth(g);
                g.Dispose();
                // The plot's left edge in pixels, computed the same way as offset_x in
                // PaintGraphs, so the indices below match what is on screen.
                float newOffset = parentPane.pad_left + labelWidth;
                // GetXNum maps with off_X from the last paint, so these are the samples under the
                // cursors as currently drawn, or -1 when no sample is visible.
                int oldAxis1 = GetXNum(source, source.Samples, newOffset, parentPane.parentDisplay.axisBar.Axis1Value);
                int oldAxis2 = GetXNum(source, source.Samples, newOffset, parentPane.parentDisplay.axisBar.Axis2Value);
                // The step starts at a twentieth of maxXValue and is quartered while the visible
                // span is under four steps, stopping once it is 100 or less. With maxXValue 20000
                // the step is 1000; a span of 2000 makes it 250 and stops; a span of 300 gives
                // 250, then 62.5, then stops.
                double zoomStep = parentPane.maxXValue / 20;

                while (parentPane.XD1 - parentPane.XD0 < zoomStep * 4)
                {
                    zoomStep = zoomStep / 4;
                    if (zoomStep <= 100)
                    {
                        break;
                    }
                }
                // The pan offset is saved here and written back after the range change, so zooming
                // keeps the same starting_idx.
                double cd = parentPane.starting_idx;

                // During a paint only the direction of the notch is recorded, one unit per event
                // whatever the size of Delta; nothing is zoomed or redrawn until a later notch
                // arrives outside a paint.
                if (painting)
                {
                    if (me.Delta > 0)
                    {
                        savedDelta += 1;
                    }
                    else
                    {
                        savedDelta -= 1;
                    }
                }
                else
                {
                    {
                        // Saved notches are combined with the current one. With savedDelta 2, a
                        // forward notch gives 3 and a backward notch gives 1, so the earlier
                        // forward turns still win.
                        double delta = 0;
                        if (me.Delta > 0)
                        {
                            delta = savedDelta + 1;
                        }
                        else
                        {
                            delta = savedDelta - 1;
                        }
                        savedDelta = 0;
                        // Zoom in: both ends move inward by zoomStep * delta, only if the left end
                        // stays below the right end. XD0 0, XD1 10000, step 1000, delta 2 gives
                        // 2000 to 8000; delta 5 would give 5000 to 5000 and is refused.
                        if (delta > 0)
                        {
                            if (parentPane.XD0 + zoomStep * delta < parentPane.XD1 - zoomStep * delta)
                            {
                                parentPane.parentDisplay.SetDisplayRangeX(parentPane.XD0 + zoomStep * delta, parentPane.XD1 - zoomStep * delta);
                                parentPane.starting_idx = cd;
                            }
                        }
                        else
                        {
                            // Zoom out: both ends move outward by zoomStep * |delta| when the test
                            // against maxXValue passes. XD0 2000, XD1 8000, step 1000, |delta| 1:
                            // 6000 + 1000 - 1000 = 6000 is below 20000 + 2000, so the range
                            // becomes 1000 to 9000.
                            if (parentPane.XD1 + zoomStep - parentPane.XD0 - (zoomStep * Math.Abs(delta)) < parentPane.maxXValue + (zoomStep * Math.Abs(delta)) * 2)
                            {
                                parentPane.parentDisplay.SetDisplayRangeX(parentPane.XD0 - zoomStep * Math.Abs(delta), parentPane.XD1 + zoomStep * Math.Abs(delta));
                                parentPane.starting_idx = cd;
                            }
                        }

                        // A cursor whose sample is no longer on the plot gets -1; cursor 1 then
                        // goes to pixel 0, the control's left edge.
                        int newAxis1 = GetAxisVal(source, source.Samples, newOffset, oldAxis1);
                        if (newAxis1 >= this.Width || newAxis1 < 0)
                        {
                            newAxis1 = 0;
                        }
                        parentPane.parentDisplay.axisBar.Axis1Value = newAxis1;
                        // Cursor 2 falls back to the control's right edge (Width). Its test also
                        // treats 0 as out of range, unlike cursor 1's test.
                        int newAxis2 = GetAxisVal(source, source.Samples, newOffset, oldAxis2);
                        if (newAxis2 > this.Width || newAxis2 <= 0)
                        {
                            newAxis2 = this.Width;
                        }
                        parentPane.parentDisplay.axisBar.Axis2Value = newAxis2;
                        // The whole parent is repainted so every strip picks up the new range and
                        // cursor positions.
                        parentPane.Refresh();
                    }
                }
                // Marking the wheel event handled stops default handling from also scrolling.
                // Plain wheel turns without Ctrl are left unhandled. Mono passes a plain
                // MouseEventArgs, which has no such mark.
                HandledMouseEventArgs et = e as HandledMouseEventArgs;
                if (et != null)
                    et.Handled = true;
            }
        }

        /// <summary>
        /// parentPane is null when the Size set inside InitializeComponent raises a resize, because
        /// the constructor assigns the field only afterwards; the check skips that early call.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (parentPane != null)
            {
                Graphics g = this.CreateGraphics();
                float labelWidth = parentPane.CalcLabelWidth(g);
                g.Dispose();
                // Keeps the plot width in step with the control between paints, using the same
                // formula as the constructor.
                source.CurGraphWidth = this.Width - parentPane.pad_left - labelWidth - parentPane.pad_right;
            }
        }

        /// <summary>
        /// Draws the graph only when the control sits on a form. An exception thrown while painting
        /// the graph is written to the console and swallowed, so the border and base painting still
        /// run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            painting = true;
            try
            {
                if (this.ParentForm != null)
                {
                    Graphics g = e.Graphics;
                    g.SmoothingMode = parentPane.smoothing;
                    // Screen painting: background on, no vertical print offset, width 0 so the
                    // control's own width is used, cursors shown, curves drawn.
                    PaintControl(g, true, 0, 0, false, true);
                }
            }
            catch (Exception ex)
            {
                System.Console.Write("exception : " + ex.Message);
            }
            if (border)
            {
                // With width 1, pos is 0 through integer division, and the rectangle is one pixel
                // narrower and shorter than the client area, so its right and bottom edges land on
                // the last visible row and column.
                int borderWidth = 1;
                int pos = borderWidth / 2;
                using (Pen borderPen = new Pen(Color.Black, borderWidth))
                {
                    e.Graphics.DrawRectangle(borderPen, new Rectangle(pos, pos, this.ClientSize.Width - borderWidth, this.ClientSize.Height - borderWidth));
                }
            }
            base.OnPaint(e);
            painting = false;
        }

        /// <summary>
        /// Ends a drag and restores the default cursor; a release without a prior press does
        /// nothing.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                mouseDown = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Any mouse button starts a drag. A second press while one is held does not reset the
        /// start point.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (!mouseDown)
            {
                mouseDown = true;
                mousePos = e.Location;
                this.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Converts horizontal mouse travel into X units with dx * visible span / control width.
        /// Dragging left makes dx positive and moves starting_idx forward: 10 pixels over a span of
        /// 5000 on a 775-pixel control pans about 64.5 units. The ratio uses the full control
        /// width, not just the plot width.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                float dx = (float)(mousePos.X - e.Location.X);
                mousePos = e.Location;
                float tDX = (float)(parentPane.CurXD1 - parentPane.CurXD0);
                float min_x_val = dx * tDX / this.Width;
                if (Math.Abs(min_x_val) > 0)
                {
                    if (min_x_val > 0)
                    {
                        // Forward pans are allowed only while |starting_idx + XD0 + step| stays
                        // under 99% of maxXValue. A step that would cross the limit is dropped
                        // entirely, not shortened.
                        if ((parentPane.maxXValue - parentPane.maxXValue / 100) > Math.Abs(parentPane.starting_idx + parentPane.XD0 + min_x_val))
                        {
                            parentPane.starting_idx += min_x_val;
                        }
                    }
                    else
                    {
                        // Backward pans are checked against 99% of XD1 using |starting_idx +
                        // step|, so the limit works on the magnitude of the new offset.
                        if ((parentPane.XD1 - parentPane.XD1 / 100) > Math.Abs(parentPane.starting_idx + min_x_val))
                        {
                            parentPane.starting_idx += min_x_val;
                        }
                    }
                }
                // The parent is repainted on every move during a drag, even when both limits
                // refused the step.
                parentPane.Refresh();
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Shared entry for screen painting and other output. printOffset shifts all drawing down,
        /// and a width of zero or less means the control's own width. hideAxis leaves out cursor
        /// lines and readouts. paintCurves false skips analog and sum curves, but digital bars are
        /// still drawn.
        /// </summary>
        public void PaintControl(Graphics CurGraphics, bool PaintBgnd, Int32 printOffset, int width, bool hideAxis, bool paintCurves)
        {
            if (PaintBgnd)
            {
                DrawBackground(CurGraphics);
            }
            if (width <= 0)
            {
                width = this.Width;
            }
            PaintGraphs(CurGraphics, printOffset, width, hideAxis, paintCurves);
        }
        #endregion

        #region Private Drawing Functions
        /// <summary>
        /// A bordered strip is always Cornsilk. Otherwise a vertical gradient is used only when the
        /// parent's top and bottom colours differ, and a solid fill when they are equal.
        /// </summary>
        private void DrawBackground(Graphics g)
        {
            Rectangle BackgroundRect = new Rectangle(0, 0, this.Width, this.Height);
            if (border)
            {
                using (SolidBrush brush = new SolidBrush(Color.Cornsilk))
                {
                    g.FillRectangle(brush, BackgroundRect);
                }
            }
            else if (parentPane.BgndColorTop != parentPane.BgndColorBot)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), parentPane.BgndColorTop, parentPane.BgndColorBot))
                {
                    g.FillRectangle(brush, BackgroundRect);
                }
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(parentPane.BgndColorTop))
                {
                    g.FillRectangle(brush, BackgroundRect);
                }
            }
        }

        /// <summary>
        /// Draws the two vertical cursors over the full control height at the axis bar's pixel
        /// values, Axis1 red and Axis2 dark green, then updates the time readouts. The readouts
        /// depend on off_X, so this must follow the mapping set up in PaintGraphs.
        /// </summary>
        private void DrawAxes(Graphics g, float offset_x)
        {
            using (Pen p = new Pen(Color.Red))
            {
                g.DrawLine(p, new Point(parentPane.ParentDisplay.axisBar.Axis1Value, 0), new Point(parentPane.ParentDisplay.axisBar.Axis1Value, this.Height));
            }
            using (Pen p = new Pen(Color.DarkGreen))
            {
                g.DrawLine(p, new Point(parentPane.ParentDisplay.axisBar.Axis2Value, 0), new Point(parentPane.ParentDisplay.axisBar.Axis2Value, this.Height));
            }
            DrawAxisTimeValues(offset_x);
        }

        /// <summary>
        /// The horizontal cursor values are in the parent's coordinates, so each is converted with
        /// value - Location.Y - scrollOffset and drawn only when strictly inside this strip. With
        /// Location.Y 300, scrollOffset -100 and a value of 250, the bounds are 200 to 200 + Height
        /// and the line is drawn at y 50.
        /// </summary>
        private void DrawVAxes(Graphics g)
        {
            int scrollOffset = parentPane.AutoScrollPosition.Y;
            if (parentPane.ParentDisplay.vAxisBar.Axis1Value > this.Location.Y + scrollOffset)
            {
                if (parentPane.ParentDisplay.vAxisBar.Axis1Value < this.Location.Y + scrollOffset + this.Height)
                {
                    using (Pen p = new Pen(Color.DarkViolet))
                    {
                        g.DrawLine(p, new Point(0, parentPane.ParentDisplay.vAxisBar.Axis1Value - this.Location.Y - scrollOffset), new Point(this.Width, parentPane.ParentDisplay.vAxisBar.Axis1Value - this.Location.Y - scrollOffset));
                    }
                }
            }
            if (parentPane.ParentDisplay.vAxisBar.Axis2Value > this.Location.Y + scrollOffset)
            {
                if (parentPane.ParentDisplay.vAxisBar.Axis2Value < this.Location.Y + scrollOffset + this.Height)
                {
                    using (Pen p = new Pen(Color.Blue))
                    {
                        g.DrawLine(p, new Point(0, parentPane.ParentDisplay.vAxisBar.Axis2Value - this.Location.Y - scrollOffset), new Point(this.Width, parentPane.ParentDisplay.vAxisBar.Axis2Value - this.Location.Y - scrollOffset));
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: the mapping values are written before any helper reads them, and
        /// cursor readouts and the horizontal cursor values are computed after the curve so they
        /// use the same mapping. The height refresh comes last because it depends on the strip's
        /// position in the stack.
        /// </summary>
        public void PaintGraphs(Graphics CurGraphics, Int32 printOffset, int width, bool hideAxis, bool paintCurves)
        {
            float labelWidth = parentPane.CalcLabelWidth(CurGraphics);
            float offset_y = 0;
            // The plot area starts after the left padding and the label column; the Y labels are
            // drawn right-aligned against this edge.
            float offset_x = parentPane.pad_left + labelWidth;

            bool first, last, firstDigital, lastDigital;
            parentPane.GetLocationInfo(this, out first, out last, out firstDigital, out lastDigital, false);
            // Only the first strip in the stack reserves top padding.
            if (first)
            {
                offset_y = parentPane.pad_top;
            }
            offset_y += printOffset;
            GraphType type = source.GraphType;

            // The current Y range is reset from the source on every paint, so any Y change must be
            // made on YD0 and YD1.
            source.Cur_YD0 = source.YD0;
            source.Cur_YD1 = source.YD1;
            // Uses the paint width, not the control width, so painting at a different width leaves
            // CurGraphWidth at that width afterwards.
            source.CurGraphWidth = width - parentPane.pad_left - labelWidth - parentPane.pad_right;

            // These are parent values shared by all strips; each strip's paint rewrites them from
            // XD0 and XD1.
            parentPane.DX = (float)(parentPane.XD1 - parentPane.XD0);
            parentPane.CurXD0 = parentPane.XD0;
            parentPane.CurXD1 = parentPane.XD1;
            
            // A hidden strip still draws its start marker and updates its height.
            if (this.Visible)
            {
                // DY is YD0 - YD1, negative when YD1 is larger, which flips the axis so larger
                // values sit higher. Pixel y = (value - YD1) * H / DY: with YD0 -10, YD1 10 and H
                // 100, value 10 maps to 0 and value -10 to 100.
                source.DY = source.Cur_YD0 - source.Cur_YD1;

                if (parentPane.DX != 0 && source.DY != 0)
                {
                    source.off_Y = -source.Cur_YD1 * source.CurGraphHeight / source.DY;
                    // Gives pixel x = (x - CurXD0) * W / DX before panning. With CurXD0 1000,
                    // CurXD1 6000 and W 500, off_X is -100, so x 1000 maps to 0 and 6000 to 500.
                    // When DX or DY is zero, both offsets keep the values of the previous paint.
                    off_X = (float)(-parentPane.CurXD0 * source.CurGraphWidth / parentPane.DX);
                }
                // The cursors' time readouts read the range and offsets just set.
                if (!hideAxis)
                {
                    DrawAxes(CurGraphics, offset_x);
                    DrawVAxes(CurGraphics);
                }
                // Analog and sum plots sit half a caption line lower to leave room for the
                // caption; digital strips have no caption line.
                if (type == GraphType.ANALOG || type == GraphType.SUM)
                {
                    DrawGrid(CurGraphics, source, type, offset_x, offset_y + parentPane.GraphCaptionLineHeight / 2);
                }
                else if (type == GraphType.DIGITAL)
                {
                    DrawGrid(CurGraphics, source, type, offset_x, offset_y);
                }
                // Holds sample indices that get X labels. It stays empty when analog curves are
                // not painted, and for a sum only the last member's markers survive the loop.
                List<int> markerPositions = new List<int>();
                if (type == GraphType.ANALOG && paintCurves == true)
                {
                    markerPositions = DrawGraphCurve(CurGraphics, source, source.Samples, source.GraphColor, offset_x, offset_y + parentPane.GraphCaptionLineHeight / 2, hideAxis);
                }
                else if (type == GraphType.DIGITAL)
                {
                    markerPositions = DrawDigitalGraphCurve(CurGraphics, source, offset_x, offset_y);
                }
                else if (type == GraphType.SUM)
                {
                    if (paintCurves)
                    {
                        for (int i = 0; i < source.Sum.Length; i++)
                        {
                            markerPositions = DrawGraphCurve(CurGraphics, source, source.Sum[i].Samples, source.Sum[i].GraphColor, offset_x, offset_y + parentPane.GraphCaptionLineHeight / 2, hideAxis);
                        }
                    }
                }
                if (type == GraphType.ANALOG || type == GraphType.SUM)
                {
                    DrawGraphCaption(CurGraphics, source, offset_x, offset_y);
                }
                else if (type == GraphType.DIGITAL)
                {
                    // A digital caption starts at the left padding, inside the label column, since
                    // digital strips have no Y labels.
                    DrawGraphCaption(CurGraphics, source, offset_x - labelWidth, offset_y);
                }
                // Digital strips get no X or Y labels.
                if (type != GraphType.DIGITAL)
                {
                    DrawXLabels(CurGraphics, source, markerPositions, offset_x, offset_y);
                    DrawYLabels(CurGraphics, source, type, offset_x, offset_y);
                }
                if (type == GraphType.ANALOG || type == GraphType.SUM)
                {
                    DrawGraphBox(CurGraphics, source, offset_x, offset_y, parentPane.GraphCaptionLineHeight);
                }
                else
                {
                    DrawDigitalGraphBox(CurGraphics, offset_x, offset_y, parentPane.GraphCaptionLineHeight, firstDigital, lastDigital);
                }
                // Axis2's value is drawn before Axis1's, so Axis1's box covers it where they
                // overlap.
                if (!hideAxis)
                {
                    DrawAxisValue(CurGraphics, source.Samples, offset_x, offset_y, parentPane.ParentDisplay.axisBar.Axis2Value);
                    DrawAxisValue(CurGraphics, source.Samples, offset_x, offset_y, parentPane.ParentDisplay.axisBar.Axis1Value);
                }
                // Runs even when hideAxis is set. Every visible strip writes these values, using
                // NaN when the cursor lies outside it, so the result comes from whichever strip
                // painted last.
                parentPane.parentDisplay.VAxis1Value = GetVAxisVal(source, offset_y + parentPane.GraphCaptionLineHeight / 2, parentPane.ParentDisplay.vAxisBar.Axis1Value);
                parentPane.parentDisplay.VAxis2Value = GetVAxisVal(source, offset_y + parentPane.GraphCaptionLineHeight / 2, parentPane.ParentDisplay.vAxisBar.Axis2Value);
            }
            DrawStart(CurGraphics, offset_x, first, printOffset);
            // false makes hidden strips count as absent when working out first and last positions.
            RefreshHeight(false);
        }
        /// <summary>
        /// Height is the plot plus a caption line (non-digital), plus padding by position. Example:
        /// analog plot 100, caption 14, first pane, pad_top 10 gives 124 before the last and
        /// lastDigital additions.
        /// </summary>
        public void RefreshHeight(bool ignoreVisible)
        {
            bool first, last, firstDigital, lastDigital;

            // ignoreVisible is passed through to GetLocationInfo, which decides first, last and
            // the digital flags.
            parentPane.GetLocationInfo(this, out first, out last, out firstDigital, out lastDigital, ignoreVisible);
            int height = 0;

            // Adding 0.5 before truncation rounds the plot height to the nearest pixel.
            if (source.GraphType == GraphType.DIGITAL)
            {
                height = (int)(source.CurGraphHeight + 0.5);
            }
            else
            {
                height = (int)(source.CurGraphHeight + parentPane.GraphCaptionLineHeight + 0.5);
            }
            if (first)
            {
                if (source.GraphType == GraphType.DIGITAL)
                {
                    // A first digital strip also takes pad_inter, matching the digital box, which
                    // extends pad_inter below its plot.
                    height += (int)(parentPane.pad_top) + (int)(parentPane.pad_inter);
                }
                else
                {
                    height += (int)(parentPane.pad_top);
                }
            }
            else
            {
                height += (int)(parentPane.pad_inter);
            }
            // last and lastDigital each add another pad_top, so a strip that is both gets it
            // twice.
            if (last)
            {
                height += (int)(parentPane.pad_top);
            }
            if (lastDigital)
            {
                height += (int)(parentPane.pad_top);
            }
            this.Height = height;
        }
        /// <summary>
        /// Marks DistStart with a vertical black line using the panned X mapping. If that point
        /// lies off the plot, xPos stays 0 and the line is drawn at the control's left edge. The
        /// DistStartInfo text is written only on the first strip, at the top.
        /// </summary>
        private void DrawStart(Graphics g, float CurOffX, bool first, int printOffset)
        {
            int xPos = 0;
            float scale = source.CurGraphWidth / parentPane.DX;

            double off_x = off_X - parentPane.starting_idx * scale;
            double tmpX = parentPane.DistStart * scale + off_x;
            // Example: W 500, DX 5000 gives scale 0.1; with off_X -100, starting_idx 0 and
            // DistStart 3000, tmpX is 200, so the line sits 200 pixels right of CurOffX.
            if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
            {
                xPos = (int)(tmpX + CurOffX + 0.5);
            }

            using (Pen p = new Pen(Color.Black))
            {
                g.DrawLine(p, new Point(xPos, printOffset), new Point(xPos, printOffset + this.Height));
            }
            if (first)
            {
                using (Brush brush = new SolidBrush(Color.Black))
                {
                    g.DrawString(parentPane.DistStartInfo, parentPane.legendFont, brush, new Point(xPos, 0));
                }
            }
        }

        /// <summary>
        /// Stacked digital strips share one outline: only the first draws the top edge and only the
        /// last draws the bottom. Each strip draws both sides down to pad_inter below its plot, so
        /// the sides of neighbouring strips join.
        /// </summary>
        private void DrawDigitalGraphBox(Graphics g, float offset_x, float offset_y, float GraphCaptionLineHeight, bool first, bool last)
        {
            using (Pen p = new Pen(parentPane.GraphBoxColor))
            {
                if (first)
                {
                    g.DrawLine(p, new Point((int)(offset_x + 0.5), (int)(offset_y + 0.5)),
                        new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + 0.5)));
                }
                g.DrawLine(p, new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + 0.5)),
                    new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + source.CurGraphHeight + parentPane.pad_inter + 0.5)));
                if (last)
                {
                    g.DrawLine(p, new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + source.CurGraphHeight + parentPane.pad_inter + 0.5)),
                        new Point((int)(offset_x + 0.5), (int)(offset_y + source.CurGraphHeight + parentPane.pad_inter + 0.5)));
                }
                g.DrawLine(p, new Point((int)(offset_x + 0.5), (int)(offset_y + source.CurGraphHeight + parentPane.pad_inter + 0.5)),
                    new Point((int)(offset_x + 0.5), (int)(offset_y + 0.5)));
            }
        }
        /// <summary>
        /// The bottom edge is half a caption line below the plot height, matching the downward
        /// shift given to the analog grid and curve.
        /// </summary>
        private void DrawGraphBox(Graphics g, DataSource source, float offset_x, float offset_y, float GraphCaptionLineHeight)
        {
            using (Pen p = new Pen(parentPane.GraphBoxColor))
            {
                g.DrawLine(p, new Point((int)(offset_x + 0.5), (int)(offset_y + 0.5)),
                    new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + 0.5)));
                g.DrawLine(p, new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + 0.5)),
                    new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + source.CurGraphHeight + GraphCaptionLineHeight / 2 + 0.5)));
                g.DrawLine(p, new Point((int)(offset_x + source.CurGraphWidth - 0.5), (int)(offset_y + source.CurGraphHeight + GraphCaptionLineHeight / 2 + 0.5)),
                    new Point((int)(offset_x + 0.5), (int)(offset_y + source.CurGraphHeight + GraphCaptionLineHeight / 2 + 0.5)));
                g.DrawLine(p, new Point((int)(offset_x + 0.5), (int)(offset_y + source.CurGraphHeight + GraphCaptionLineHeight / 2 + 0.5)),
                    new Point((int)(offset_x + 0.5), (int)(offset_y + 0.5)));
            }
        }
        /// <summary>
        /// Writes each marker sample's x, divided by 1000 for ms or s and by 60 for min, truncated
        /// to an integer and followed by the unit. With unit s, x 125000 gives "125 s". The text is
        /// centred on the sample's pixel, shifted right by 4, and placed 14 pixels above the bottom
        /// of the plot plus caption line.
        /// </summary>
        private void DrawXLabels(Graphics g, DataSource source, List<int> marker_pos, float offset_x, float offset_y)
        {
            using (Brush brush = new SolidBrush(source.GraphColor))
            {
                using (Pen p = new Pen(brush))
                {
                    p.DashPattern = new float[] { 2, 2 };
                    if (parentPane.DX != 0 && source.DY != 0 && source.Samples != null && source.Samples.Length > 1)
                    {
                        cPoint[] data = source.Samples;
                        float scale_y = source.CurGraphHeight / source.DY;
                        float scale_x = source.CurGraphWidth / parentPane.DX;
                        double off_x = off_X - parentPane.starting_idx * scale_x;
                        for (int i = 0; i < marker_pos.Count; i++)
                        {
                            double x = data[marker_pos[i]].x * scale_x + off_x;
                            int m = 1;
                            // Any other unit leaves the divisor at 1, so x is printed as is.
                            if (parentPane.unit == "ms" || parentPane.unit == "s")
                            {
                                m = 1000;
                            }
                            else if (parentPane.unit == "min")
                            {
                                m = 60;
                            }
                            String l = (int)(data[marker_pos[i]].x / m) + " " + parentPane.unit;
                            // For minutes, the label also shows DistStartInfoDT plus that many
                            // whole minutes, as day/month and time.
                            if (parentPane.unit == "min")
                            {
                                DateTime dt = parentPane.DistStartInfoDT;
                                dt = dt.AddMinutes((int)(data[marker_pos[i]].x / m));
                                l = l + " (" + dt.ToString("dd/MM HH:mm:ss") + ")";
                            }
                            SizeF size = g.MeasureString(l, parentPane.legendFont);
                            g.DrawString(l, parentPane.legendFont, brush, new PointF((int)(x + offset_x + 0.5 + 4 - (size.Width / 2)),
                                parentPane.GraphCaptionLineHeight + offset_y + source.CurGraphHeight - 14));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes a label at grid_off_y, then steps down by grid_distance_y while above Cur_YD0 and
        /// up while below Cur_YD1, skipping the origin drawn first. Each label is right-aligned to
        /// the plot edge and placed half its height below its grid line.
        /// </summary>
        private void DrawYLabels(Graphics g, DataSource source, GraphType type, float offset_x, float offset_y)
        {
            using (Brush brush = new SolidBrush(source.GraphColor))
            {
                using (Pen p = new Pen(brush))
                {
                    p.DashPattern = new float[] { 2, 2 };
                    if (source.DY != 0)
                    {
                        double a = source.grid_off_y;
                        float l = (float)(source.grid_off_y * source.CurGraphHeight / source.DY + source.off_Y);
                        float diff = source.YD1 - source.YD0;
                        // Decimal places follow the range: 100 or more gives N0, 10 to 100 N1, 1
                        // to 10 N2, 0.1 to 1 N3, under 0.1 N4. A range of 5 gives N2, so a label
                        // 2.5 becomes "2.00" after RoundScale.
                        String digit = "0";
                        if (diff < 100)
                        {
                            digit = "1";
                        }
                        if (diff < 10)
                        {
                            digit = "2";
                        }
                        if (diff < 1)
                        {
                            digit = "3";
                        }
                        if (diff < 0.1)
                        {
                            digit = "4";
                        }
                        var label = RoundScale(a).ToString("N" + digit);
                        SizeF labelSize = g.MeasureString(label, parentPane.legendFont);
                        g.DrawString(label, parentPane.legendFont, brush, new PointF((int)offset_x - labelSize.Width, (int)(offset_y + l + 0.5 + labelSize.Height / 2)));

                        float distance_y = source.grid_distance_y;
                        a = source.grid_off_y;

                        while (a > source.Cur_YD0)
                        {
                            if (a != source.grid_off_y)
                            {
                                float y = (float)(a * source.CurGraphHeight) / source.DY + source.off_Y;
                                var str = RoundScale(a).ToString("N" + digit);
                                SizeF sz = g.MeasureString(str, parentPane.legendFont);
                                g.DrawString(str, parentPane.legendFont, brush, new PointF((int)offset_x - sz.Width, (int)(offset_y + y + 0.5 + sz.Height / 2)));
                            }
                            a = a - distance_y;
                        }
                        a = source.grid_off_y;
                        while (a < source.Cur_YD1)
                        {
                            if (a != source.grid_off_y)
                            {
                                float y = (float)(a * source.CurGraphHeight) / source.DY + source.off_Y;
                                var str = RoundScale(a).ToString("N" + digit);
                                SizeF sz = g.MeasureString(str, parentPane.legendFont);
                                g.DrawString(str, parentPane.legendFont, brush, new PointF((int)offset_x - sz.Width, (int)(offset_y + y + 0.5 + sz.Height / 2)));
                            }
                            a = a + distance_y;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rounds to two decimals below 0.1, one decimal below 1, a whole number below 10, and
        /// leaves larger values as they are. Math.Round rounds halves to even, so 2.5 becomes 2 and
        /// 3.5 becomes 4.
        /// </summary>
        private double RoundScale(double number)
        {
            double result = number;
            if (Math.Abs(number) < 0.1)
            {
                result = Math.Round(number * 100) / 100;
            }
            else if (Math.Abs(number) < 1)
            {
                result = Math.Round(number * 10) / 10;
            }
            else if (Math.Abs(number) < 10)
            {
                result = Math.Round(number);
            }
            return result;
        }

        private void DrawGraphCaption(Graphics g, DataSource source, float offset_x, float offset_y)
        {
            // For a sum, one caption per member is drawn in that member's colour, each starting
            // where the previous measured text ended.
            if (source.GraphType == GraphType.SUM)
            {
                for (int i = 0; i < source.Sum.Length; i++)
                {
                    using (Brush brush = new SolidBrush(source.Sum[i].GraphColor))
                    {
                        using (Pen p = new Pen(brush))
                        {
                            p.DashPattern = new float[] { 2, 2 };
                            String s = "";
                            if (source.Sum[i].GraphType != GraphType.DIGITAL)
                            {
                                // The winding suffix, Strings.StronaPierwotna or
                                // Strings.StronaWtórna by SelectedWinding, is added only when the
                                // analog data has a unit prefix, units, or different primary and
                                // secondary values.
                                if (source.Sum[i].AnalogData.UnitPrefix != "" ||
                                    source.Sum[i].AnalogData.Units != "" ||
                                    source.Sum[i].AnalogData.Primary != source.Sum[i].AnalogData.Secondary)
                                {
                                    s += " - ";
                                    if (source.Sum[i].SelectedWinding == Winding.Primary)
                                    {
                                        s += Strings.StronaPierwotna;
                                    }
                                    else
                                    {
                                        s += Strings.StronaWtórna;
                                    }
                                }
                            }
                            double max, min;
                            // The max and min of each member go into the caption with three
                            // decimals.
                            source.Sum[i].AnalogData.GetMaxAndMin(out max, out min, source.Sum[i].SelectedWinding, true, false, 0, 0);
                            g.DrawString(source.Sum[i].Name + s + " (Max: " + min.ToString("F3") + ", Min: " + max.ToString("F3") + ")", parentPane.legendFont, brush, new PointF(offset_x + 12, offset_y + 1));
                            SizeF sz = g.MeasureString(source.Sum[i].Name + s + " (Max: " + min.ToString("F3") + ", Min: " + max.ToString("F3") + ")", parentPane.legendFont);
                            offset_x = offset_x + sz.Width;
                        }
                    }
                }
                return;
            }
            // Non-sum captions use the source's own colour; the pen with the dash pattern is only
            // created, never drawn with.
            using (Brush brush = new SolidBrush(source.GraphColor))
            {
                using (Pen p = new Pen(brush))
                {
                    p.DashPattern = new float[] { 2, 2 };
                    String s = "";
                    if (source.GraphType != GraphType.DIGITAL)
                    {
                        if (source.AnalogData.UnitPrefix != "" ||
                            source.AnalogData.Units != "" ||
                            source.AnalogData.Primary != source.AnalogData.Secondary)
                        {
                            s += " - ";
                            if (source.SelectedWinding == Winding.Primary)
                            {
                                s += Strings.StronaPierwotna;
                            }
                            else
                            {
                                s += Strings.StronaWtórna;
                            }
                        }
                        double max, min;
                        source.AnalogData.GetMaxAndMin(out max, out min, source.SelectedWinding, true, false, 0, 0);
                        g.DrawString(source.Name + s + " (Max: " + min.ToString("F3") + ", Min: " + max.ToString("F3") + ")", parentPane.legendFont, brush, new PointF(offset_x + 12, offset_y + 1));
                    }
                    else
                    {
                        int charsFitted, linesFilled;
                        // A digital name is fitted into a 220-pixel-wide box; when it does not
                        // fit, the fitted part minus two characters is shown followed by "...".
                        g.MeasureString(source.Name, parentPane.legendFont, new SizeF(220, this.Height), StringFormat.GenericDefault, out charsFitted, out linesFilled);
                        if (charsFitted < source.Name.Length)
                        {
                            g.DrawString(source.Name.Substring(0, charsFitted - 2) + "...", parentPane.legendFont, brush, new PointF(offset_x, offset_y + 1));
                        }
                        else
                        {
                            g.DrawString(source.Name, parentPane.legendFont, brush, new PointF(offset_x, offset_y + 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each run of non-zero samples as a 10-pixel-thick bar at y 5. A run opens at its
        /// first visible non-zero sample and closes at the next zero sample or at the
        /// second-to-last sample, with the end clamped to the plot width. The returned list is
        /// always empty.
        /// </summary>
        private List<int> DrawDigitalGraphCurve(Graphics g, DataSource source, float offset_x, float offset_y)
        {
            List<int> marker_positions = new List<int>();
            if (parentPane.DX != 0 && source.DY != 0)
            {
                List<Point> points = new List<Point>();
                if (source.Samples != null)
                {
                    if (source.Samples.Length > 1)
                    {
                        cPoint[] data = source.Samples;
                        float scale_x = source.CurGraphWidth / parentPane.DX;
                        double off_x = off_X - parentPane.starting_idx * scale_x;
                        // PointF.Empty means no run is open. A real point can never equal it,
                        // because every stored x includes offset_x + 0.5.
                        PointF first = PointF.Empty;
                        PointF last = PointF.Empty;
                        // The loop stops before the final sample, so the last index is never
                        // examined.
                        for (int i = 0; i < data.Length - 1; i++)
                        {
                            if (data[i].y == 0 || i == data.Length - 2)
                            {
                                if (!first.Equals(PointF.Empty))
                                {
                                    double tmpX = data[i].x * scale_x + off_x;
                                    if (tmpX > source.CurGraphWidth)
                                    {
                                        tmpX = source.CurGraphWidth;
                                    }
                                    float tmpY = 5;
                                    last = new PointF((float)tmpX + offset_x + 0.5f, tmpY + offset_y + 0.5f);
                                    using (Pen pen = new Pen(source.GraphColor))
                                    {
                                        pen.Width = 10;
                                        // A run that opens and closes on the same pixel is widened
                                        // to one pixel so it still shows.
                                        if (first.X == last.X)
                                        {
                                            last.X += 1;
                                        }
                                        g.DrawLine(pen, first, last);
                                    }
                                    first = PointF.Empty;
                                    last = PointF.Empty;
                                }
                            }
                            else
                            {
                                if (first.Equals(PointF.Empty))
                                {
                                    double tmpX = data[i].x * scale_x + off_x;
                                    float tmpY = 5;
                                    if (tmpX >= 0 && tmpX < source.CurGraphWidth)
                                    {
                                        // When the previous sample was 1, the run began before the
                                        // visible area, so the bar starts at the plot's left edge.
                                        if (i > 0 && data[i - 1].y == 1)
                                        {
                                            tmpX = 0;
                                        }
                                        first = new PointF((float)tmpX + offset_x + 0.5f, tmpY + offset_y + 0.5f);
                                    }
                                }
                            }
                        }


                    }
                }
            }
            return marker_positions;
        }

        /// <summary>
        /// Maps samples to pixels, keeps those inside the plot as one polyline, and stops at the
        /// first sample past the right edge, so x must be ascending. A NaN sample marks a gap; the
        /// next visible point gets a thick red line from the last point before the gap. The
        /// returned indices mark where X labels go.
        /// </summary>
        private List<int> DrawGraphCurve(Graphics g, DataSource source, cPoint[] data, Color color, float offset_x, float offset_y, bool hideAxis)
        {
            int startIndex = 0;
            List<int> marker_positions = new List<int>();

            if (parentPane.DX != 0 && source.DY != 0)
            {
                List<Point> points = new List<Point>();
                if (data != null)
                {
                    if (data.Length > 1)
                    {
                        // Rounded samples per line cycle; with a 1000 Hz sample rate and 50 Hz
                        // line frequency it is 20, used for the second phasor marker.
                        int distance_x = (int)Math.Round((float)parentPane.parentDisplay.ComData.SamplingRates[0].SampleRate / parentPane.parentDisplay.ComData.LineFrequency);
                        float scale_y = source.CurGraphHeight / source.DY;
                        float scale_x = source.CurGraphWidth / parentPane.DX;
                        double off_x = off_X - parentPane.starting_idx * scale_x;

                        Point lastBeforeGap = new Point();
                        bool afterGap = false;
                        for (int i = 0; i < data.Length; i++)
                        {
                            if (Single.IsNaN(data[i].y))
                            {
                                afterGap = true;
                                lastBeforeGap = points.LastOrDefault();
                                continue;
                            }
                            double tmpX = data[i].x * scale_x + off_x;
                            float tmpY = data[i].y * scale_y + source.off_Y;
                            long timeStamp = (long)data[i].x;
                            // A sample becomes a marker when its truncated x reaches the next
                            // multiple of grid_distance_x and lies within pad_xlabel of the plot.
                            // The first marker sets startIndex: with grid 1000, a first marker at
                            // x 3020 gives startIndex 3, and the next needs x of at least 4000.
                            if (timeStamp >= parentPane.grid_distance_x * (marker_positions.Count + startIndex) &&
                                tmpX >= 0 - parentPane.pad_xlabel && tmpX <= source.CurGraphWidth + parentPane.pad_xlabel)
                            {
                                if (marker_positions.Count == 0)
                                {
                                    startIndex = (int)(timeStamp / parentPane.grid_distance_x);
                                }
                                marker_positions.Add(i);
                            }
                            if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                            {
                                int posx = (int)(tmpX + offset_x + 0.5);
                                int posy = (int)(tmpY + offset_y + 0.5);

                                // The point is clamped vertically so values outside the Y range
                                // are drawn on the plot edge.
                                posy = NormalizeY(posy, offset_y);
                                
                                points.Add(new Point(posx, posy));
                                if (parentPane.PhasorLoc != -1)
                                {
                                    if (parentPane.PhasorLoc == i)
                                    {
                                        using (Pen p = new Pen(Color.Orange))
                                        {
                                            // Point(int) takes x from the low 16 bits and y from
                                            // the high 16 bits, so for ordinary pixel values this
                                            // is (posx, 0) and the orange line spans the full
                                            // control height.
                                            g.DrawLine(p, new Point(posx), new Point(posx, this.Height));
                                        }
                                    }
                                    if ((parentPane.PhasorLoc + distance_x) == i)
                                    {
                                        using (Pen p = new Pen(Color.Orange))
                                        {
                                            g.DrawLine(p, new Point(posx), new Point(posx, this.Height));
                                        }
                                    }
                                }
                                // Points not directly after a gap need no extra drawing; the red
                                // connector is drawn once, at the first visible point after the
                                // gap.
                                if (!afterGap)
                                {
                                    continue;
                                }
                                using (Pen pen = new Pen(Color.Red, 5))
                                {
                                    g.DrawLine(pen, lastBeforeGap, points.Last());
                                }
                                afterGap = false;
                            }
                            else if (tmpX > source.CurGraphWidth)
                            {
                                break;
                            }
                        }
                        using (Pen pen = new Pen(color))
                        using (Brush brush = new SolidBrush(color))
                        {
                            // A single visible point draws nothing. Sample dots, 7-pixel circles
                            // centred on each point, appear only when ShowSamples is on and fewer
                            // than 200 points are visible.
                            if (points.Count > 1)
                            {
                                g.DrawLines(pen, points.ToArray());
                                if (parentPane.ShowSamples)
                                {
                                    if (points.Count < 200)
                                    {
                                        foreach (Point p in points)
                                        {
                                            g.FillEllipse(brush, p.X - 3, p.Y - 3, 7, 7);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return marker_positions;
        }
        /// <summary>
        /// Clamps y to the range from half a caption line above offset_y down to offset_y plus the
        /// plot height. With offset_y 20, plot height 100 and caption 14, results fall between 13
        /// and 120.
        /// </summary>
        private int NormalizeY(int tmpY, float offset_y)
        {
            int closeH = (int)(offset_y + source.CurGraphHeight + 0.5);
            int lowH = (int)(offset_y + 0.5 - parentPane.GraphCaptionLineHeight / 2);

            if (tmpY < lowH)
            {
                tmpY = lowH;
            }
            if (tmpY > (closeH))
            {
                tmpY = (int)(closeH);
            }
            return tmpY;
        }
        /// <summary>
        /// Shows the y value of the visible sample nearest to a cursor, one font height below the
        /// point, on a translucent white box, clamped into the plot. The text is moved to the left
        /// of the point when it would pass the control's right edge. A NaN sample shows
        /// Strings.BrakDanych at the top instead, and a cursor with no visible sample draws
        /// nothing.
        /// </summary>
        private void DrawAxisValue(Graphics g, cPoint[] data, float offset_x, float offset_y, int value)
        {
            float scale_y = source.CurGraphHeight / source.DY;
            float scale_x = source.CurGraphWidth / parentPane.DX;
            double off_x = off_X - parentPane.starting_idx * scale_x;
            int xNum = GetXNum(source, data, offset_x, value);
            if (xNum != -1)
            {
                double tmpX = data[xNum].x * scale_x + off_x;
                float tmpY = data[xNum].y * scale_y + source.off_Y;
                if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                {
                    int posx = (int)(tmpX + offset_x + 0.5);
                    int posy = (int)(tmpY + offset_y + 0.5 + parentPane.legendFont.Height);
                    double posXvalue = data[xNum].x;
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        posy = NormalizeY(posy, offset_y);

                        SizeF sz = g.MeasureString(data[xNum].y + "", parentPane.legendFont);
                        if ((posx + sz.Width) > this.Width)
                        {
                            posx = (int)(posx - sz.Width);
                        }
                        if (Single.IsNaN(data[xNum].y))
                        {
                            g.DrawString(Strings.BrakDanych, parentPane.legendFont, brush, new Point(posx, 0));
                        }
                        else
                        {
                            using (Brush bgbrush = new SolidBrush(Color.FromArgb(200, Color.White)))
                            {
                                g.FillRectangle(bgbrush, new Rectangle(posx, posy, (int)(sz.Width), (int)(sz.Height)));
                                g.DrawString(data[xNum].y + "", parentPane.legendFont, brush, new Point(posx, posy));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans for the visible sample whose pixel is nearest axisValue and stops at the first
        /// sample past the right edge, so x must be ascending. On a tie the earlier index wins. It
        /// returns -1 when no sample is visible and uses off_X and DX from the last paint.
        /// </summary>
        private int GetXNum(DataSource source, cPoint[] data, float offset_x, int axisValue)
        {
            int foundNum = -1;
            float min_diff = float.MaxValue;
            float scale_x = source.CurGraphWidth / parentPane.DX;
            double off_x = off_X - parentPane.starting_idx * scale_x;
            for (int i = 0; i < data.Length; i++)
            {
                double tmpX = data[i].x * scale_x + off_x;
                if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                {
                    float posx = (float)(tmpX + offset_x + 0.5);
                    float dif = Math.Abs(posx - (float)axisValue);
                    if (dif < min_diff)
                    {
                        min_diff = dif;
                        foundNum = i;
                    }
                }
                else
                {
                    if (tmpX > source.CurGraphWidth)
                    {
                        break;
                    }
                }
            }
            return foundNum;
        }
        /// <summary>
        /// Inverse of GetXNum: gives the pixel of a sample index, with the index clamped into the
        /// array, or -1 when that sample is outside the plot. data must not be empty. It maps with
        /// the range just set, which no paint has used yet.
        /// </summary>
        private int GetAxisVal(DataSource source, cPoint[] data, float offset_x, int xNum)
        {
            int foundNum = -1;
            float min_diff = float.MaxValue;
            // The span comes from CurXD0 and CurXD1 rather than DX, which holds the span of the
            // last paint.
            float scale_x = source.CurGraphWidth / (float)(parentPane.CurXD1 - parentPane.CurXD0);
            double off_x = -parentPane.CurXD0 * scale_x - parentPane.starting_idx * scale_x;
            if (xNum >= data.Length)
            {
                xNum = data.Length - 1;
            }
            if (xNum < 0)
            {
                xNum = 0;
            }
            double tmpX = (data[xNum].x) * scale_x + off_x;
            if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
            {
                float posx = (float)(tmpX + offset_x + 0.5);
                // Picks the integer from 0 to 1999 nearest to posx, which rounds the pixel and
                // caps it at 1999: posx 412.7 gives 413, posx 2500 gives 1999.
                for (int i = 0; i < 2000; i++)
                {
                    float dif = Math.Abs(posx - (float)i);
                    if (dif < min_diff)
                    {
                        min_diff = dif;
                        foundNum = i;
                    }
                }
            }
            return foundNum;
        }
        /// <summary>
        /// Converts a horizontal cursor's parent coordinate into a data value. It returns NaN
        /// outside this strip, and YD1 at or above the plot's top line (offset_y). Otherwise it
        /// gives YD1 + distance * DY / height, floored at YD0. With YD0 -10, YD1 10 and height 100,
        /// 25 pixels down gives 5.
        /// </summary>
        private float GetVAxisVal(DataSource source, float offset_y, int yNum)
        {
            int scrollOffset = parentPane.AutoScrollPosition.Y;
            if (yNum > this.Location.Y + scrollOffset)
            {
                if (yNum < this.Location.Y + scrollOffset + this.Height)
                {
                    int tmpy = yNum - this.Location.Y - scrollOffset;
                    if (tmpy > offset_y)
                    {
                        float dist = tmpy - offset_y;
                        float step = source.DY / source.CurGraphHeight;
                        float val = source.YD1 + dist * step;
                        if (val < source.YD0)
                        {
                            val = source.YD0;
                        }
                        return val;
                    }
                    else
                    {
                        return source.YD1;
                    }
                }
            }
            return Single.NaN;
        }
        /// <summary>
        /// Snaps a cursor to the nearest change in value near a pixel: starting at the nearest
        /// sample, it searches up to 1000 samples each way, within 8 pixels' worth of X units, for
        /// a sample whose y differs from its neighbour. It returns that change's pixel, or -1 when
        /// none is found. The label width is taken from LastLabelWidth instead of being measured
        /// again.
        /// </summary>
        public double CheckSnap(int axisValue)
        {
            float offset_x = parentPane.pad_left + parentPane.LastLabelWidth;
            int xNum = GetXNum(source, source.Samples, offset_x, axisValue);
            if (xNum >= 0 && parentPane.DX > 0 && xNum < (source.Samples.Length - 1))
            {
                float scale_x = source.CurGraphWidth / parentPane.DX;
                double off_x = off_X - parentPane.starting_idx * scale_x;
                double tmpX = source.Samples[xNum].x;
                // The window is 8 pixels in X units, truncated: at 0.5 pixels per unit it is 16
                // units; above 8 pixels per unit it becomes 0 and nothing can snap.
                int snapAccuracy = (int)(8 / scale_x);
                int front = 0;
                int back = 0;
                for (int distance = 0; distance < 1000; distance++)
                {
                    bool bigger = false;
                    bool smaller = false;
                    front = xNum + distance;
                    back = xNum - distance;
                    // The forward side is tested before the backward one at each distance, so an
                    // equally near forward change wins. Both sides return the later sample of the
                    // changing pair.
                    if (front < source.Samples.Length
                        && front > 0
                        && source.Samples[front].x < tmpX + snapAccuracy)
                    {
                        bigger = true;
                        if (source.Samples[front].y != source.Samples[front - 1].y)
                        {
                            tmpX = source.Samples[front].x * scale_x + off_x;
                            tmpX += offset_x + 0.5;
                            return tmpX;
                        }
                    }
                    if (back > 0
                        && back < source.Samples.Length - 1
                        && source.Samples[back].x > tmpX - snapAccuracy)
                    {
                        smaller = true;
                        if (source.Samples[back].y != source.Samples[back + 1].y)
                        {
                            tmpX = source.Samples[back + 1].x * scale_x + off_x;
                            tmpX += offset_x + 0.5;
                            return tmpX;
                        }
                    }
                    // The search ends once neither side is still inside the window.
                    if (!bigger && !smaller)
                    {
                        break;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Works only when both cursors map to visible samples. It then writes the cursors' scaled
        /// x values and their difference to the display, and converts them to absolute times from
        /// FirstDataTime. Units other than ms, s and min leave the display values unchanged.
        /// </summary>
        private void DrawAxisTimeValues(float offset_x)
        {
            if (source.Samples != null)
            {
                int xNum1 = GetXNum(source, source.Samples, offset_x, parentPane.parentDisplay.axisBar.Axis1Value);
                int xNum2 = GetXNum(source, source.Samples, offset_x, parentPane.parentDisplay.axisBar.Axis2Value);

                if (xNum2 >= 0 && xNum1 >= 0)
                {
                    float scale_x = source.CurGraphWidth / parentPane.DX;
                    double off_x = off_X - parentPane.starting_idx * scale_x;
                    long axisVal1 = -1;
                    long axisVal2 = -1;
                    // TimeDifference is cursor 2 minus cursor 1.
                    double tmpX = source.Samples[xNum2].x * scale_x + off_x;
                    if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                    {
                        axisVal2 = (long)source.Samples[xNum2].x;
                    }
                    tmpX = source.Samples[xNum1].x * scale_x + off_x;
                    if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                    {
                        axisVal1 = (long)source.Samples[xNum1].x;
                    }
                    if (axisVal1 != -1 && axisVal2 != -1)
                    {
                        // ms and s both divide x by 1000, and min divides by 60, with integer
                        // truncation. For min, x 90000 gives 1500.
                        if (parentPane.unit == "ms" || parentPane.unit == "s")
                        {
                            parentPane.parentDisplay.TimeDifference = (int)((axisVal2 - axisVal1) / 1000);
                            parentPane.parentDisplay.Axis1Value = (int)(axisVal1 / 1000);
                            parentPane.parentDisplay.Axis2Value = (int)(axisVal2 / 1000);
                        }
                        else if (parentPane.unit == "min")
                        {
                            parentPane.parentDisplay.TimeDifference = (int)((axisVal2 - axisVal1) / 60);
                            parentPane.parentDisplay.Axis1Value = (int)(axisVal1 / 60);
                            parentPane.parentDisplay.Axis2Value = (int)(axisVal2 / 60);
                        }
                        if (parentPane.unit == "ms")
                        {
                            // For ms, x / 1000 is added as milliseconds; for s, x / 1000 is added
                            // as seconds; for min, the raw x is added as seconds. Each call passes
                            // a date-time pattern and a second pattern written with TimeSpan-style
                            // escapes.
                            DateTime ax1 = parentPane.parentDisplay.ComData.FirstDataTime.AddMilliseconds((int)(axisVal1 / 1000));
                            DateTime ax2 = parentPane.parentDisplay.ComData.FirstDataTime.AddMilliseconds((int)(axisVal2 / 1000));

                            parentPane.parentDisplay.SetTimeValues(ax1, ax2, @"HH:mm:ss.fff", @"ss\.fff");
                        }
                        else if (parentPane.unit == "s")
                        {
                            DateTime ax1 = parentPane.parentDisplay.ComData.FirstDataTime.AddSeconds((int)(axisVal1 / 1000));
                            DateTime ax2 = parentPane.parentDisplay.ComData.FirstDataTime.AddSeconds((int)(axisVal2 / 1000));

                            parentPane.parentDisplay.SetTimeValues(ax1, ax2, @"yyyy-MM-dd HH:mm:ss", @"mm\:ss");
                        }
                        else if (parentPane.unit == "min")
                        {
                            DateTime ax1 = parentPane.parentDisplay.ComData.FirstDataTime.AddSeconds((int)(axisVal1));
                            DateTime ax2 = parentPane.parentDisplay.ComData.FirstDataTime.AddSeconds((int)(axisVal2));
                            parentPane.parentDisplay.SetTimeValues(ax1, ax2, @"yyyy-MM-dd HH:mm:ss", @"dd\d\ hh\:mm\:ss");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shades the parts of the plot before the first sample and after the last with the major
        /// grid colour. It marks the sides where data continues beyond the view for arrow caps,
        /// then draws vertical minor lines at grid_off_x + i * grid_distance_x for analog and sum
        /// only. Finally it draws the zero or digital baseline with the major pen and horizontal
        /// minor lines at grid_distance_y steps from grid_off_y.
        /// </summary>
        private void DrawGrid(Graphics g, DataSource source, GraphType type, float CurrOffX, float CurOffY)
        {
            double i = 0;
            float scale_x = source.CurGraphWidth / parentPane.DX;
            double off_x = off_X - parentPane.starting_idx * scale_x;
            Color MGridColor = parentPane.MajorGridColor;
            Color mGridColor = parentPane.MinorGridColor;
            bool drawArrowCapXMin = false;
            bool drawArrowCapXMax = false;

            if (parentPane.DX != 0 && source.DY != 0)
            {
                List<Point> points = new List<Point>();
                if (source.Samples != null)
                {
                    if (source.Samples.Length > 1)
                    {
                        double tmpX = source.Samples[0].x * scale_x + off_x;
                        if (tmpX < 0)
                        {
                            drawArrowCapXMin = true;
                        }
                        if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                        {
                            int posx = (int)(tmpX + CurrOffX + 0.5);
                            using (SolidBrush MGridBrush = new SolidBrush(MGridColor))
                            {
                                // The shaded strip runs from the plot's left edge to the first
                                // sample's pixel.
                                g.FillRectangle(MGridBrush, (int)CurrOffX, (int)(CurOffY + 0.5), posx - CurrOffX, source.CurGraphHeight);
                            }
                        }
                        tmpX = source.Samples[source.Samples.Length - 1].x * scale_x + off_x;
                        if (tmpX > source.CurGraphWidth)
                        {
                            drawArrowCapXMax = true;
                        }
                        if (tmpX >= 0 && tmpX <= source.CurGraphWidth)
                        {
                            int posx = (int)(tmpX + CurrOffX + 0.5);
                            using (SolidBrush MGridBrush = new SolidBrush(MGridColor))
                            {
                                // The shaded strip runs from the last sample's pixel to the plot's
                                // right edge.
                                g.FillRectangle(MGridBrush, posx, (int)(CurOffY + 0.5), source.CurGraphWidth + CurrOffX - posx, source.CurGraphHeight);
                            }
                        }
                    }
                }
            }

            using (AdjustableArrowCap cap = new AdjustableArrowCap(4, 4))
            using (Pen mGridPen = new Pen(mGridColor))
            {
                mGridPen.DashPattern = parentPane.MinorGridPattern;
                mGridPen.DashStyle = parentPane.MinorGridDashStyle;
                using (Pen MGridPen = new Pen(MGridColor))
                {
                    MGridPen.DashPattern = parentPane.MajorGridPattern;
                    MGridPen.DashStyle = parentPane.MajorGridDashStyle;
                    // The caps on the major pen affect only the baseline drawn below.
                    if (drawArrowCapXMin)
                    {
                        MGridPen.CustomStartCap = cap;
                    }
                    if (drawArrowCapXMax)
                    {
                        MGridPen.CustomEndCap = cap;
                    }
                    if (parentPane.DX != 0)
                    {
                        // Counting starts at i 0, so no vertical line is drawn left of grid_off_x.
                        // Lines at or left of the visible left edge are skipped without stopping
                        // the loop, which ends once a line passes the right edge or the plot has
                        // zero width.
                        while (true)
                        {
                            double tmpX = i * parentPane.grid_distance_x * (double)source.CurGraphWidth / parentPane.DX + (double)parentPane.grid_off_x * (double)source.CurGraphWidth / parentPane.DX;
                            tmpX = tmpX + off_x;
                            if (tmpX > 0 && tmpX < source.CurGraphWidth)
                            {
                                if (type == GraphType.ANALOG)
                                {
                                    g.DrawLine(mGridPen, new Point((int)(tmpX + CurrOffX - 0.5), (int)CurOffY),
                                        new Point((int)(tmpX + CurrOffX - 0.5), (int)(CurOffY + source.CurGraphHeight)));
                                }
                                else if (type == GraphType.SUM)
                                {
                                    g.DrawLine(mGridPen, new Point((int)(tmpX + CurrOffX - 0.5), (int)CurOffY),
                                        new Point((int)(tmpX + CurrOffX - 0.5), (int)(CurOffY + source.CurGraphHeight)));
                                }
                            }
                            if (tmpX > source.CurGraphWidth || (tmpX == 0 && source.CurGraphWidth == 0))
                            {
                                break;
                            }
                            i = i + 1;
                        }
                    }

                    // From here on the minor pen also carries the caps, so the horizontal minor
                    // lines get them while the vertical ones already drawn do not.
                    if (drawArrowCapXMin)
                    {
                        mGridPen.CustomStartCap = cap;
                    }
                    if (drawArrowCapXMax)
                    {
                        mGridPen.CustomEndCap = cap;
                    }
                    if (source.DY != 0)
                    {
                        float level_y = (float)(source.grid_off_y * source.CurGraphHeight / source.DY + source.off_Y);
                        if (type == GraphType.ANALOG || type == GraphType.SUM)
                        {
                            if (source.grid_off_y == 0)
                            {
                                g.DrawLine(MGridPen, new Point((int)CurrOffX, (int)(CurOffY + level_y + 0.5)), new Point((int)(CurrOffX + source.CurGraphWidth + 0.5), (int)(CurOffY + level_y + 0.5)));
                            }
                        }
                        else if (type == GraphType.DIGITAL)
                        {
                            g.DrawLine(MGridPen, new Point((int)CurrOffX, (int)(CurOffY + 10 + 0.5)), new Point((int)(CurrOffX + source.CurGraphWidth + 0.5), (int)(CurOffY + 10 + 0.5)));
                        }
                        if (type == GraphType.ANALOG || type == GraphType.SUM)
                        {
                            i = source.grid_off_y;
                            while (i > source.YD0)
                            {
                                float tmpY = (float)(i * source.CurGraphHeight) / source.DY + source.off_Y;
                                // Only lines that fall inside the plot height are drawn, though
                                // stepping continues to the ends of the Y range.
                                if (tmpY >= 0 && tmpY < source.CurGraphHeight)
                                {
                                    g.DrawLine(mGridPen, new Point((int)CurrOffX, (int)(CurOffY + tmpY + 0.5)), new Point((int)(CurrOffX + source.CurGraphWidth + 0.5), (int)(0.5 + CurOffY + tmpY)));
                                }
                                i = i - source.grid_distance_y;
                            }
                            i = source.grid_off_y;
                            while (i < source.YD1)
                            {
                                float tmpY = (float)(i * source.CurGraphHeight) / source.DY + source.off_Y;
                                if (tmpY >= 0 && tmpY < source.CurGraphHeight)
                                {
                                    g.DrawLine(mGridPen, new Point((int)CurrOffX, (int)(CurOffY + tmpY + 0.5)), new Point((int)(CurrOffX + source.CurGraphWidth + 0.5), (int)(0.5 + CurOffY + tmpY)));
                                }
                                i = i + source.grid_distance_y;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the source name for 5 seconds, only for sources that have DigitalData.
        /// </summary>
        private void SinglePlotterGraphPane_MouseHover(object sender, EventArgs e)
        {
            if (Source.DigitalData != null)
            {
                toolTip1.Show(Source.Name, this, 5000);
            }
        }

        /// <summary>
        /// Without Ctrl or Shift the click starts a new selection, so every strip's border is
        /// cleared first; then this strip is added to the selection, with Shift passed on to
        /// SelectCurrent. Every control in Parent.Controls must be a SinglePlotterGraphPane,
        /// because the foreach casts each one.
        /// </summary>
        private void SinglePlotterGraphPane_Enter(object sender, EventArgs e)
        {
            if (!Control.ModifierKeys.HasFlag(Keys.Control) && !Control.ModifierKeys.HasFlag(Keys.Shift))
            {
                parentPane.ClearBorders();
                // Mono raises Enter before the focus moves, so the pane that still has it kept its
                // border.
                foreach (SinglePlotterGraphPane pane in Parent.Controls)
                    if (pane.Focused)
                        pane.Border = false;
            }
            parentPane.SelectCurrent(this, Control.ModifierKeys.HasFlag(Keys.Shift));
            parentPane.Refresh();
        }

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container, and with it toolTip1, only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DoubleBuffered reduces flicker during the frequent repaints from dragging and zooming.
        /// The 775 by 150 size is only a start value, since RefreshHeight sets the height on each
        /// paint. The mouse wheel handler is attached in the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Margin = new Padding(0);
            this.Name = "SinglePlotterGraphPane";
            this.Size = new Size(775, 150);
            this.Enter += new EventHandler(this.SinglePlotterGraphPane_Enter);
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.MouseHover += new EventHandler(this.SinglePlotterGraphPane_MouseHover);
            this.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.MouseUp += new MouseEventHandler(this.OnMouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
