/*
 * Draws a scrolling line graph of integer samples inside a fixed-margin rectangle, with optional
 * dotted gridlines, tick labels, axis titles and three dotted set-point lines. Samples go in
 * through PushData into a ring buffer whose length is tied to the X range, and every paint reads
 * that buffer back, clamps each value to the Y range and maps it to pixels. Most settings are
 * properties that raise a change event only when the value really changes, and the control
 * subscribes to its own events to repaint or to resize the buffer. Between BeginInit and EndInit
 * those setting repaints are held back, and EndInit repaints once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Foundation;

namespace Foundation.Forms {
    public partial class DataLogger : Control, ISupportInitialize {

        /// <summary>
        /// Passed as the rotate argument of DrawCenteredtext, so titles drawn with it are turned 90
        /// degrees.
        /// </summary>
        private const bool REPLACE = true;

        /// <summary>
        /// Plot rectangle in client coordinates, kept up to date by DataLogger_ClientSizeChanged;
        /// until the first size change it is the empty rectangle, so every plot dimension in
        /// OnPaint is zero.
        /// </summary>
        private Rectangle drawingArea;

        /// <summary>
        /// Holds one sample per integer X position; its length is reset whenever XStart or XStop
        /// changes, and OnPaint pops exactly that many values on each paint.
        /// </summary>
        private SimpleRingBuffer buffer = new SimpleRingBuffer();

        public DataLogger() {
            // These three styles make the control paint itself entirely in OnPaint into an
            // off-screen buffer, which keeps the frequent repaints caused by PushData from
            // flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            // InitializeComponent hooks the size handler that fills drawingArea, and HookUpEvents
            // then wires the setting events to this control's own handlers.
            InitializeComponent();
            HookUpEvents();
            // Sized here directly because DataCountChanged only runs on a later change of XStart
            // or XStop; with the defaults this is 100 - 0 + 1 = 101 slots.
            buffer.Length = XStop - XStart + 1;
        }

        /// <summary>
        /// The two X bounds go to DataCountChanged because they also change the sample count; the
        /// other subscribed settings only trigger a repaint.
        /// </summary>
        private void HookUpEvents() {
            BackgroundColorChanged += OnGraphParamsChanged;
            AxisColorChanged += OnGraphParamsChanged;
            DashedAxisColorChanged += OnGraphParamsChanged;
            GraphColorChanged += OnGraphParamsChanged;
            LabelColorChanged += OnGraphParamsChanged;
            SetPointColorChanged += OnGraphParamsChanged;
            XStartChanged += DataCountChanged;
            XStopChanged += DataCountChanged;
            XStepChanged += OnGraphParamsChanged;
            YStartChanged += OnGraphParamsChanged;
            YStopChanged += OnGraphParamsChanged;
            YStepChanged += OnGraphParamsChanged;
            LabelFontChanged += OnGraphParamsChanged;
            XDrawGridChanged += OnGraphParamsChanged;
            YDrawGridChanged += OnGraphParamsChanged;
            XDrawLabelChanged += OnGraphParamsChanged;
            YDrawLabelChanged += OnGraphParamsChanged;
            SetPointChanged += OnGraphParamsChanged;
            SetPointPlusChanged += OnGraphParamsChanged;
            SetPointMinusChanged += OnGraphParamsChanged;
            InvertAxesChanged += OnGraphParamsChanged;
        }

        #region Color settings

        /// <summary>
        /// Fill colour for the whole client area, including the margins around the plot.
        /// </summary>
        public static readonly Color DefaultBackgroundColor = Color.Black;
        private Color backgroundColor = DefaultBackgroundColor;
        public Color BackgroundColor {
            get { return backgroundColor; }
            // The setter raises the event only when the value really changes, so assigning the
            // current value causes no repaint; the other properties below follow the same pattern.
            set { if (value != backgroundColor) { backgroundColor = value; NotifyBackgroundColorChanged(); } }
        }
        public event EventHandler BackgroundColorChanged;
        /// <summary>
        /// Raises the event only if there is at least one subscriber.
        /// </summary>
        private void NotifyBackgroundColorChanged() {
            if (BackgroundColorChanged != null) { BackgroundColorChanged(this, EventArgs.Empty); }
        }

        public static readonly Color DefaultAxisColor = Color.White;
        private Color axisColor = DefaultAxisColor;
        public Color AxisColor {
            get { return axisColor; }
            set { if (value != axisColor) { axisColor = value; NotifyAxisColorChanged(); } }
        }
        public event EventHandler AxisColorChanged;
        private void NotifyAxisColorChanged() {
            if (AxisColorChanged != null) { AxisColorChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Colour of the dotted gridlines; OnPaint sets the dot style on the pen itself, so only
        /// the colour is configurable.
        /// </summary>
        public static readonly Color DefaultDashedAxisColor = Color.Gray;
        private Color dashedAxisColor = DefaultDashedAxisColor;
        public Color DashedAxisColor {
            get { return dashedAxisColor; }
            set { if (value != dashedAxisColor) { dashedAxisColor = value; NotifyDashedAxisColorChanged(); } }
        }
        public event EventHandler DashedAxisColorChanged;
        private void NotifyDashedAxisColorChanged() {
            if (DashedAxisColorChanged != null) { DashedAxisColorChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Colour of the polyline through the buffered samples.
        /// </summary>
        public static readonly Color DefaultGraphColor = Color.White;
        private Color graphColor = DefaultGraphColor;
        public Color GraphColor {
            get { return graphColor; }
            set { if (value != graphColor) { graphColor = value; NotifyGraphColorChanged(); } }
        }
        public event EventHandler GraphColorChanged;
        private void NotifyGraphColorChanged() {
            if (GraphColorChanged != null) { GraphColorChanged(this, EventArgs.Empty); }
        }

        #endregion

        #region Ruler Settings

        /// <summary>
        /// X values index buffer slots: XStart maps to the left edge of the plot and XStop to the
        /// right edge, or to the bottom and top when InvertAxes is set.
        /// </summary>
        public static readonly int DefaultXStart = 0;
        private int xStart = DefaultXStart;
        public int XStart {
            get { return xStart; }
            set { if (value != xStart) { xStart = value; NotifyXStartChanged(); } }
        }
        public event EventHandler XStartChanged;
        private void NotifyXStartChanged() {
            if (XStartChanged != null) { XStartChanged(this, EventArgs.Empty); }
        }

        public static readonly int DefaultXStop = 100;
        private int xStop = DefaultXStop;
        public int XStop {
            get { return xStop; }
            set { if (value != xStop) { xStop = value; NotifyXStopChanged(); } }
        }
        public event EventHandler XStopChanged;
        private void NotifyXStopChanged() {
            if (XStopChanged != null) { XStopChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Number of grid intervals, not their width: the gridline spacing is (XStop - XStart) /
        /// XStep, with the defaults 100 / 4 = 25.
        /// </summary>
        public static readonly int DefaultXStep = 4;
        private int xStep = DefaultXStep;
        public int XStep {
            get { return xStep; }
            set { if (value != xStep) { xStep = value; NotifyXStepChanged(); } }
        }
        public event EventHandler XStepChanged;
        private void NotifyXStepChanged() {
            if (XStepChanged != null) { XStepChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// When false, neither X gridlines nor X tick labels are drawn, and CheckParameterSanity no
        /// longer rejects a zero or negative XStep.
        /// </summary>
        public static readonly bool DefaultXDrawGrid = true;
        private bool xDrawGrid = DefaultXDrawGrid;
        public bool XDrawGrid {
            get { return xDrawGrid; }
            set { if (value != xDrawGrid) { xDrawGrid = value; NotifyXDrawGridChanged(); } }
        }
        public event EventHandler XDrawGridChanged;
        private void NotifyXDrawGridChanged() {
            if (XDrawGridChanged != null) { XDrawGridChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Samples are clamped to YStart..YStop before drawing; the defaults give a range of 20.
        /// </summary>
        public static readonly int DefaultYStart = -10;
        private int yStart = DefaultYStart;
        public int YStart {
            get { return yStart; }
            set { if (value != yStart) { yStart = value; NotifyYStartChanged(); } }
        }
        public event EventHandler YStartChanged;
        private void NotifyYStartChanged() {
            if (YStartChanged != null) { YStartChanged(this, EventArgs.Empty); }
        }

        public static readonly int DefaultYStop = 10;
        private int yStop = DefaultYStop;
        public int YStop {
            get { return yStop; }
            set { if (value != yStop) { yStop = value; NotifyYStopChanged(); } }
        }
        public event EventHandler YStopChanged;
        private void NotifyYStopChanged() {
            if (YStopChanged != null) { YStopChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// With the defaults the Y gridline spacing is 20 / 4 = 5, giving dotted lines at -5, 0 and
        /// 5.
        /// </summary>
        public static readonly int DefaultYStep = 4;
        private int yStep = DefaultYStep;
        public int YStep {
            get { return yStep; }
            set { if (value != yStep) { yStep = value; NotifyYStepChanged(); } }
        }
        public event EventHandler YStepChanged;
        private void NotifyYStepChanged() {
            if (YStepChanged != null) { YStepChanged(this, EventArgs.Empty); }
        }

        public static readonly bool DefaultYDrawGrid = true;
        private bool yDrawGrid = DefaultYDrawGrid;
        public bool YDrawGrid {
            get { return yDrawGrid; }
            set { if (value != yDrawGrid) { yDrawGrid = value; NotifyYDrawGridChanged(); } }
        }
        public event EventHandler YDrawGridChanged;
        private void NotifyYDrawGridChanged() {
            if (YDrawGridChanged != null) { YDrawGridChanged(this, EventArgs.Empty); }
        }

        #endregion

        #region Label Settings

        /// <summary>
        /// A single static Font, shared by every instance that keeps the default.
        /// </summary>
        public static readonly Font DefaultLabelFont = new Font(FontFamily.GenericMonospace, 8);
        private Font labelFont = DefaultLabelFont;
        public Font LabelFont {
            get { return labelFont; }
            // Compares references, so assigning a different Font object with the same settings
            // still counts as a change; it raises LabelFontChanged through
            // NotifyYLabelFontChanged.
            set { if (value != labelFont) { labelFont = value; NotifyYLabelFontChanged(); } }
        }
        public event EventHandler LabelFontChanged;
        private void NotifyYLabelFontChanged() {
            if (LabelFontChanged != null) { LabelFontChanged(this, EventArgs.Empty); }
        }

        public static readonly Color DefaultLabelColor = Color.White;
        private Color labelColor = DefaultLabelColor;
        public Color LabelColor {
            get { return labelColor; }
            set { if (value != labelColor) { labelColor = value; NotifyLabelColorChanged(); } }
        }
        public event EventHandler LabelColorChanged;
        private void NotifyLabelColorChanged() {
            if (LabelColorChanged != null) { LabelColorChanged(this, EventArgs.Empty); }
        }

        #endregion

        #region Set Point Settings

        /// <summary>
        /// Colour of all three dotted set-point lines.
        /// </summary>
        public static readonly Color DefaultSetPointColor = Color.Green;
        private Color setPointColor = DefaultSetPointColor;

        public Color SetPointColor {
            get { return setPointColor; }
            set { if (value != setPointColor) { setPointColor = value; NotifySetPointColorChanged(); } }
        }
        public event EventHandler SetPointColorChanged;
        private void NotifySetPointColorChanged() {
            if (SetPointColorChanged != null) { SetPointColorChanged(this, EventArgs.Empty); }
        }

        #endregion

        #region Axis Labels

        /// <summary>
        /// Title drawn centred in the top margin when XDrawLabel is set; an empty string draws no
        /// title.
        /// </summary>
        public static readonly string DefaultXLabel = "X-Axis";
        private string xLabel = DefaultXLabel;
        public string XLabel {
            get { return xLabel; }
            set { if (value != xLabel) { xLabel = value; NotifyXLabelChanged(); } }
        }
        public event EventHandler XLabelChanged;
        private void NotifyXLabelChanged() {
            if (XLabelChanged != null) { XLabelChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Title drawn rotated in the right margin when YDrawLabel is set; an empty string draws no
        /// title. InvertAxes swaps the places of the two titles.
        /// </summary>
        public static readonly string DefaultYLabel = "Y-Axis";
        private string yLabel = DefaultYLabel;
        public string YLabel {
            get { return yLabel; }
            set { if (value != yLabel) { yLabel = value; NotifyYLabelChanged(); } }
        }
        public event EventHandler YLabelChanged;
        private void NotifyYLabelChanged() {
            if (YLabelChanged != null) { YLabelChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Controls both the X tick labels and the X title; it is off by default, while the Y
        /// labels are on.
        /// </summary>
        public static readonly bool DefaultXDrawLabel = false;
        private bool xDrawLabel = DefaultXDrawLabel;
        public bool XDrawLabel {
            get { return xDrawLabel; }
            set { if (value != xDrawLabel) { xDrawLabel = value; NotifyXDrawLabelChanged(); } }
        }
        public event EventHandler XDrawLabelChanged;
        private void NotifyXDrawLabelChanged() {
            if (XDrawLabelChanged != null) { XDrawLabelChanged(this, EventArgs.Empty); }
        }

        public static readonly bool DefaultYDrawLabel = true;
        private bool yDrawLabel = DefaultYDrawLabel;
        public bool YDrawLabel {
            get { return yDrawLabel; }
            set { if (value != yDrawLabel) { yDrawLabel = value; NotifyYDrawLabelChanged(); } }
        }
        public event EventHandler YDrawLabelChanged;
        private void NotifyYDrawLabelChanged() {
            if (YDrawLabelChanged != null) { YDrawLabelChanged(this, EventArgs.Empty); }
        }

        #endregion

        #region Set Point
        /// <summary>
        /// Centre of a band drawn as three dotted lines at SetPoint, SetPoint + SetPointPlus and
        /// SetPoint - SetPointMinus.
        /// </summary>
        public static readonly int DefaultSetPoint = 0;
        private int setPoint = DefaultSetPoint;
        public int SetPoint {
            get { return setPoint; }
            set { if (value != setPoint) { setPoint = value; NotifySetPointChanged(); } }
        }
        public event EventHandler SetPointChanged;
        private void NotifySetPointChanged() {
            if (SetPointChanged != null) { SetPointChanged(this, EventArgs.Empty); }
        }

        public static readonly int DefaultSetPointPlus = 2;
        private int setPointPlus = DefaultSetPointPlus;
        public int SetPointPlus {
            get { return setPointPlus; }
            set { if (value != setPointPlus) { setPointPlus = value; NotifySetPointPlusChanged(); } }
        }
        public event EventHandler SetPointPlusChanged;
        private void NotifySetPointPlusChanged() {
            if (SetPointPlusChanged != null) { SetPointPlusChanged(this, EventArgs.Empty); }
        }

        public static readonly int DefaultSetPointMinus = 2;
        private int setPointMinus = DefaultSetPointMinus;
        public int SetPointMinus {
            get { return setPointMinus; }
            set { if (value != setPointMinus) { setPointMinus = value; NotifySetPointMinusChanged(); } }
        }
        public event EventHandler SetPointMinusChanged;
        private void NotifySetPointMinusChanged() {
            if (SetPointMinusChanged != null) { SetPointMinusChanged(this, EventArgs.Empty); }
        }
        #endregion

        #region Invert Axes
        /// <summary>
        /// Swaps the roles of the axes on screen: X then runs from bottom to top and Y from left to
        /// right, and the grid, labels, set-point lines and samples all switch formulas.
        /// </summary>
        public static readonly bool DefaultInvertAxes = false;
        private bool invertAxes = DefaultInvertAxes;
        public bool InvertAxes {
            get { return invertAxes; }
            set { if (value != invertAxes) { invertAxes = value; NotifyInvertAxesChanged(); } }
        }
        public event EventHandler InvertAxesChanged;
        private void NotifyInvertAxesChanged() {
            if (InvertAxesChanged != null) { InvertAxesChanged(this, EventArgs.Empty); }
        }
        #endregion

        /// <summary>
        /// Adds one sample and repaints; unlike the setting handlers it invalidates even between
        /// BeginInit and EndInit.
        /// </summary>
        public void PushData(int data) {
            buffer.Push(data);
            Invalidate();
        }

        /// <summary>
        /// Resizes the buffer to one slot per integer X position before the repaint, for example
        /// 10..50 gives 41 slots.
        /// </summary>
        private void DataCountChanged(object sender, EventArgs ea) {
            buffer.Length = XStop - XStart + 1;
            OnGraphParamsChanged(sender, ea);
        }

        /// <summary>
        /// Common handler for setting changes; suppressed while initializing so a batch of designer
        /// assignments does not repaint in an in-between state.
        /// </summary>
        private void OnGraphParamsChanged(object sender, EventArgs ea) {
            if (!initializing) Invalidate();
        }

        /// <summary>
        /// Every rule checked here is one that the drawing code relies on: a positive span avoids
        /// division by zero in the pixel maths, and a step no larger than the span keeps the grid
        /// increment (span / step) at least 1. For example, 0..100 with step 4 gives gridlines
        /// every 25. A zero or negative step is rejected while the grid for that axis is drawn.
        /// </summary>
        private void CheckParameterSanity() {
            if (!(XStart < XStop)) throw new ArgumentOutOfRangeException("XStart/XStop");
            if (!(YStart < YStop)) throw new ArgumentOutOfRangeException("YStart/YStop");

            if (XStep > (XStop - XStart) || (XDrawGrid && XStep <= 0)) throw new ArgumentOutOfRangeException("XStep");
            if (YStep > (YStop - YStart) || (YDrawGrid && YStep <= 0)) throw new ArgumentOutOfRangeException("YStep");

            // These three checks keep all set-point lines inside the plot rectangle.
            if (SetPoint > YStop || SetPoint < YStart) throw new ArgumentOutOfRangeException("SetPoint");
            if (SetPoint + SetPointPlus > YStop) throw new ArgumentOutOfRangeException("SetPointPlus");
            if (SetPoint - SetPointMinus < YStart) throw new ArgumentOutOfRangeException("SetPointMinus");
        }

        /// <summary>
        /// Invalid settings are not reported to the caller: the exception from CheckParameterSanity
        /// is caught and the control shows only its background until the settings are consistent
        /// again.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe) {
            try {
                CheckParameterSanity();
            } catch (ArgumentOutOfRangeException) {
                pe.Graphics.FillRectangle(new SolidBrush(BackgroundColor), pe.ClipRectangle);
                base.OnPaint(pe);
                return;
            }

            // All drawing objects are created up front and disposed by the stacked using
            // statements when painting finishes.
            Brush background = new SolidBrush(BackgroundColor);
            Pen axis = new Pen(AxisColor);
            Pen dashedAxis = new Pen(DashedAxisColor);
            Pen graph = new Pen(GraphColor);
            Brush labelBrush = new SolidBrush(LabelColor);
            Pen setPointPen = new Pen(setPointColor);
            using (background) using (axis) using (dashedAxis) using (graph) using (labelBrush) using (setPointPen) {

                Graphics g = pe.Graphics;
                // Fills only the area being repainted, and everything else is drawn over it.
                g.FillRectangle(background, pe.ClipRectangle);

                dashedAxis.DashStyle = DashStyle.Dot;
                setPointPen.DashStyle = DashStyle.Dot;

                // All these values come from drawingArea; the real offsets equal the margin sizes,
                // which the label positions below use to centre text inside the margins.
                int width = drawingArea.Width;
                int height = drawingArea.Height;
                int realWidth = drawingArea.Width;
                int realHeight = drawingArea.Height;
                int realOffsetX = drawingArea.X;
                int realOffsetY = drawingArea.Y;

                if (XDrawGrid) {
                    // Steps from XStart in increments of span / XStep. With the defaults and a
                    // 460x232 client, x takes 0, 25, 50, 75 and 100.
                    for (int x = XStart;x <= XStop;x += (XStop - XStart) / XStep) {
                        // The first and last values coincide with the border rectangle drawn at
                        // the end, so no dotted line is drawn there.
                        if (x == XStart || x == XStop) continue; // skip axes
                        int pix;
                        // Multiplies before dividing so integer maths keeps its precision: x = 25
                        // on a 400-pixel plot at offset 30 gives 25 * 400 / 100 + 30 = 130. The
                        // inverted branch measures upward from the bottom edge instead.
                        if (!InvertAxes) pix = (x - XStart) * width / (XStop - XStart) + realOffsetX;
                        else pix = realOffsetY + realHeight - (x - XStart) * realHeight / (XStop - XStart);
                        if (!InvertAxes) g.DrawLine(dashedAxis, pix, realOffsetY, pix, realOffsetY + height);
                        else g.DrawLine(dashedAxis, realOffsetX, pix, realOffsetX + width, pix);

                        if (XDrawLabel) {
                            // Tick labels sit centred in the bottom margin: 3 * 16 / 2 + 200 =
                            // 224, halfway between the plot's bottom edge at 216 and the client's
                            // bottom at 232.
                            if (!InvertAxes) DrawCenteredtext(g, LabelFont, labelBrush, x.ToString(), pix, 3 * realOffsetY / 2 + height);
                            else DrawCenteredtext(g, LabelFont, labelBrush, x.ToString(), realOffsetX / 2, pix);
                        }
                    }
                }
                if (XDrawLabel) {
                    if (XLabel.Length > 0) {
                        // realOffsetY / 2 is the middle of the top margin; in the inverted layout
                        // the title moves to the right margin, rotated.
                        if (!InvertAxes) DrawCenteredtext(g, LabelFont, labelBrush, XLabel, realOffsetX + width / 2, realOffsetY / 2);
                        else DrawCenteredtext(g, LabelFont, labelBrush, XLabel, 3 * realOffsetX / 2 + width, realOffsetY + height / 2, REPLACE);
                    }
                }
                if (YDrawGrid) {
                    // With the defaults the increment is 20 / 4 = 5, so y runs -10, -5, 0, 5, 10
                    // and only the three inner values get lines.
                    for (int y = YStart;y <= YStop;y += (YStop - YStart) / YStep) {
                        if (y == YStart || y == YStop) continue; // skip axes
                        int pix;
                        // Y grows upward, so the offset is subtracted from the plot bottom: y = 0
                        // gives 16 + 200 - 10 * 200 / 20 = 116 on a 200-pixel-high plot.
                        if (!InvertAxes) pix = realOffsetY + height - (y - YStart) * height / (YStop - YStart);
                        else pix = (y - YStart) * width / (YStop - YStart) + realOffsetX;
                        if (!InvertAxes) g.DrawLine(dashedAxis, realOffsetX, pix, realOffsetX + width, pix);
                        else g.DrawLine(dashedAxis, pix, realOffsetY, pix, realOffsetY + height);

                        if (YDrawLabel) {
                            // realOffsetX / 2 = 15 centres the value in the left margin.
                            if (!InvertAxes) DrawCenteredtext(g, LabelFont, labelBrush, y.ToString(), realOffsetX / 2, pix);
                            else DrawCenteredtext(g, LabelFont, labelBrush, y.ToString(), pix, 3 * realOffsetY / 2 + height);
                        }
                    }
                }
                if (YDrawLabel) {
                    if (YLabel.Length > 0) {
                        // 3 * 30 / 2 + 400 = 445 is the middle of the right margin, which runs
                        // from 430 to 460; DrawCenteredtext rotates the title to read downward.
                        if (!InvertAxes) DrawCenteredtext(g, LabelFont, labelBrush, YLabel, 3 * realOffsetX / 2 + width, realOffsetY + height / 2, REPLACE);
                        else DrawCenteredtext(g, LabelFont, labelBrush, YLabel, realOffsetX + width / 2, realOffsetY / 2);
                    }
                }

                // Uses the same Y mapping as the grid and the samples, so the band lines up with
                // them: with the defaults the lines fall at 116 for SetPoint 0, 96 for +2 and 136
                // for -2.
                if (!InvertAxes) {
                    int pix = realOffsetY + height - (SetPoint - YStart) * height / (YStop - YStart);
                    g.DrawLine(setPointPen, realOffsetX, pix, realOffsetX + width, pix);
                    pix = realOffsetY + height - (SetPoint + SetPointPlus - YStart) * height / (YStop - YStart);
                    g.DrawLine(setPointPen, realOffsetX, pix, realOffsetX + width, pix);
                    pix = realOffsetY + height - (SetPoint - SetPointMinus - YStart) * height / (YStop - YStart);
                    g.DrawLine(setPointPen, realOffsetX, pix, realOffsetX + width, pix);
                } else {
                    // In the inverted layout the set-point values map left to right across the
                    // plot width and become vertical lines.
                    int pix = (SetPoint - YStart) * width / (YStop - YStart) + realOffsetX;
                    g.DrawLine(setPointPen, pix, realOffsetY, pix, realOffsetY + height);
                    pix = (SetPoint + SetPointPlus - YStart) * width / (YStop - YStart) + realOffsetX;
                    g.DrawLine(setPointPen, pix, realOffsetY, pix, realOffsetY + height);
                    pix = (SetPoint - SetPointMinus - YStart) * width / (YStop - YStart) + realOffsetX;
                    g.DrawLine(setPointPen, pix, realOffsetY, pix, realOffsetY + height);
                }

                // One point per buffer slot; since CheckParameterSanity requires XStart < XStop,
                // the buffer has at least two slots here, which DrawLines needs.
                Point[] points = new Point[buffer.Length];
                for (int i = 0;i < buffer.Length;i++) {
                    // Called exactly buffer.Length times per paint; the slot index i, not the
                    // value, decides the point's X position.
                    int num = buffer.Pop();
                    // Clamping pins out-of-range samples to the top or bottom edge, so 25 with the
                    // default range is drawn at 10.
                    if

        (num > YStop) num = YStop;
                    else if (num < YStart) num = YStart;

                    if (!InvertAxes) {
                        // i runs from 0 to XStop - XStart, so the first point lands on the left
                        // edge and the last on the right: with the defaults on a 400-pixel plot, i
                        // = 100 gives 100 * 400 / 100 + 30 = 430.
                        points[i].X = i * width / (XStop - XStart) + realOffsetX;
                        points[i].Y = realOffsetY + height - (num - YStart) * height / (YStop - YStart);
                    } else {
                        points[i].X = realOffsetX + (num - YStart) * width / (YStop - YStart);
                        points[i].Y = realOffsetY + height - i * height / (XStop - XStart);
                    }
                }
                // Drawn after the grid and set-point lines so the data stays on top of them.
                g.DrawLines(graph, points);

                // The border stands in for the axis lines skipped in the grid loops and is drawn
                // last so nothing covers it.
                g.DrawRectangle(axis, drawingArea);
            }

            base.OnPaint(pe);
        }

        /// <summary>
        /// Centres unrotated text on (x, y).
        /// </summary>
        private void DrawCenteredtext(Graphics g, Font f, Brush b, string s, int x, int y) {
            DrawCenteredtext(g, f, b, s, x, y, false);
        }

        private void DrawCenteredtext(Graphics g, Font f, Brush b, string s, int x, int y, bool rotate) {
            // The measured size shifts the text so that its centre, not its top-left corner, lands
            // on (x, y).
            SizeF size = g.MeasureString(s, f);
            if (rotate) {
                // Saves the current transform so the translation and rotation apply only to this
                // string.
                Matrix oldTransform = g.Transform;
                // After the 90-degree rotation the text runs downward and its height extends to
                // the left of the origin, so moving the origin right by half the height and up by
                // half the width centres the rotated text on (x, y).
                g.TranslateTransform(size.Height / 2f + x, -size.Width / 2f + y);
                g.RotateTransform(90);
                g.DrawString(s, f, b, 0, 0);
                g.Transform = oldTransform;
            } else {
                g.DrawString(s, f, b, -size.Width / 2f + x, -size.Height / 2f + y);
            }
        }

        /// <summary>
        /// Recomputes the plot rectangle on every client size change and repaints with it.
        /// </summary>
        private void DataLogger_ClientSizeChanged(object sender, EventArgs e) {
            drawingArea = CalculateDrawingArea(ClientSize);
            Invalidate();
        }

        /// <summary>
        /// Keeps fixed 30-pixel side margins and 16-pixel top and bottom margins for labels: a
        /// 460x232 client gives a 400x200 plot at (30, 16). A client narrower than 60 or lower than
        /// 32 pixels gives a negative size.
        /// </summary>
        private Rectangle CalculateDrawingArea(Size size) {
            int offsetX = 30;
            int offsetY = 16;
            return new Rectangle(offsetX, offsetY, size.Width - 2 * offsetX, size.Height - 2 * offsetY);
        }

        /// <summary>
        /// Set between BeginInit and EndInit; it only suppresses repaints from
        /// OnGraphParamsChanged, while DataCountChanged still resizes the buffer.
        /// </summary>
        private bool initializing = false;
        public void BeginInit() {
            initializing = true;
        }
        /// <summary>
        /// Ends the batch with one repaint that covers all changes made during it.
        /// </summary>
        public void EndInit() {
            initializing = false;
            Invalidate();
        }

    }
}
