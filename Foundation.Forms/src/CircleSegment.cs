using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Foundation.Forms
{
    /// <summary>
    /// An angle dial: a ring on which the segment from StartAngle to EndAngle is marked. Angles are
    /// in degrees, run clockwise from the ZeroAxisDirection and are kept in the range −180 to below
    /// 180 (190 becomes −170). Each end has a knob that the mouse drags round the ring.
    /// </summary>
    public class CircleSegment : Control
    {
        float startAngle;
        float endAngle;
        int ringWidth = 8;
        Color startKnobColor = Color.Green;
        Color endKnobColor = Color.Firebrick;
        ZeroAxisDirection zeroAxisDirection;
        // The knob that the mouse drags: 1 start, 2 end, 0 none.
        int dragged;

        /// <summary>
        /// Raised whenever StartAngle changes, also when it is set from code.
        /// </summary>
        public event EventHandler StartAngleChanged;

        /// <summary>
        /// Raised whenever EndAngle changes, also when it is set from code.
        /// </summary>
        public event EventHandler EndAngleChanged;

        public CircleSegment()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [Description("Angle in degrees where the segment starts."), Category("Behavior")]
        public float StartAngle
        {
            get { return startAngle; }
            set
            {
                value = wrap(value);
                if (value == startAngle)
                    return;
                startAngle = value;
                Invalidate();
                if (StartAngleChanged != null)
                    StartAngleChanged(this, EventArgs.Empty);
            }
        }

        [Description("Angle in degrees where the segment ends."), Category("Behavior")]
        public float EndAngle
        {
            get { return endAngle; }
            set
            {
                value = wrap(value);
                if (value == endAngle)
                    return;
                endAngle = value;
                Invalidate();
                if (EndAngleChanged != null)
                    EndAngleChanged(this, EventArgs.Empty);
            }
        }

        [Description("Width of the ring in pixels."), Category("Appearance")]
        public int RingWidth
        {
            get { return ringWidth; }
            set { ringWidth = value; Invalidate(); }
        }

        [Description("Color of the knob at the start angle."), Category("Appearance")]
        public Color StartKnobColor
        {
            get { return startKnobColor; }
            set { startKnobColor = value; Invalidate(); }
        }

        [Description("Color of the knob at the end angle."), Category("Appearance")]
        public Color EndKnobColor
        {
            get { return endKnobColor; }
            set { endKnobColor = value; Invalidate(); }
        }

        [Description("Direction on screen of the angle 0."), Category("Appearance")]
        public ZeroAxisDirection ZeroAxisDirection
        {
            get { return zeroAxisDirection; }
            set { zeroAxisDirection = value; Invalidate(); }
        }

        static float wrap(float angle)
        {
            while (angle < -180f) angle += 360f;
            while (angle >= 180f) angle -= 360f;
            return angle;
        }

        /// <summary>
        /// The screen angle in degrees, clockwise from the positive X axis, of a dial angle. The
        /// directions run clockwise from Up, so Right adds nothing and Up takes 90 off.
        /// </summary>
        float screenAngle(float angle)
        {
            return angle + ((int)zeroAxisDirection - 1) * 90f;
        }

        PointF center
        {
            get { return new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f); }
        }

        // The ring's middle line; the knobs, as wide as the ring is twice, stay inside the control.
        float radius
        {
            get { return Math.Max(1f, Math.Min(ClientSize.Width, ClientSize.Height) / 2f - ringWidth - 1); }
        }

        PointF knobAt(float angle)
        {
            PointF p = new PolarPointF((float)(screenAngle(angle) * Math.PI / 180), radius).ToPointF();
            return new PointF(center.X + p.X, center.Y + p.Y);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            RectangleF ring = new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);

            using (Pen pen = new Pen(SystemColors.ControlDark, ringWidth))
                g.DrawEllipse(pen, ring);

            float sweep = endAngle - startAngle;
            if (sweep < 0)
                sweep += 360f;
            if (sweep > 0)
            {
                using (Pen pen = new Pen(Enabled ? SystemColors.Highlight : SystemColors.GrayText, ringWidth))
                    g.DrawArc(pen, ring, screenAngle(startAngle), sweep);
            }

            paintKnob(g, startAngle, startKnobColor);
            paintKnob(g, endAngle, endKnobColor);
            base.OnPaint(pe);
        }

        void paintKnob(Graphics g, float angle, Color color)
        {
            PointF p = knobAt(angle);
            using (Brush brush = new SolidBrush(Enabled ? color : SystemColors.GrayText))
                g.FillEllipse(brush, p.X - ringWidth, p.Y - ringWidth, 2 * ringWidth, 2 * ringWidth);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            // The end knob is painted last, so it is on top where the two overlap.
            if (isOnKnob(e.Location, endAngle))
                dragged = 2;
            else if (isOnKnob(e.Location, startAngle))
                dragged = 1;
        }

        bool isOnKnob(Point location, float angle)
        {
            PointF p = knobAt(angle);
            float dx = location.X - p.X, dy = location.Y - p.Y;
            return dx * dx + dy * dy <= ringWidth * ringWidth;
        }

        /// <summary>
        /// A dragged knob follows the mouse round the ring in whole degrees.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragged == 0)
                return;

            PolarPointF polar = new PolarPointF(new PointF(e.X - center.X, e.Y - center.Y));
            float angle = (float)Math.Round(polar.Angle * 180 / Math.PI - screenAngle(0));
            if (dragged == 1)
                StartAngle = angle;
            else
                EndAngle = angle;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = 0;
        }
    }
}
