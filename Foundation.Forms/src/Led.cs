/*
 * Draws a round LED indicator that fills its client area. The three Appearance properties store
 * their value and call Invalidate so the next paint uses it, but Powered does so only when the
 * value actually changes. OnPaint stacks three filled ellipses on the same rectangle and then
 * outlines them in ForeColor. The first is the lit colour, or black when off. The second is a
 * translucent housing tint, and the third is a white highlight.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Foundation.Forms
{
    public partial class Led : Control
    {
        public Led()
        {
            InitializeComponent();
        }

        Color luminousColor;
        [
			Description("Color in which the LED shines."),
			Category("Appearance")
		]
        public Color LuminousColor
        {
            get
            {
                return luminousColor;
            }
            set
            {
                luminousColor = value;
                Invalidate();
            }
        }

        Color housingColor;
        [
			Description("Color of the LED housing."),
			Category("Appearance")
		]
        public Color HousingColor
        {
            get
            {
                return housingColor;
            }
            set
            {
                housingColor = value;
                Invalidate();
            }
        }

        bool powered;
        [
			Description("Controls if the LED appears as powered on."),
			Category("Appearance")
		]
        public bool Powered
        {
            get
            {
                return powered;
            }
            set
            {
                if (value != powered)
                {
                    powered = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            Brush luminousBrush;
            if (Powered)
                luminousBrush = new SolidBrush(LuminousColor);
            else
                luminousBrush = new SolidBrush(Color.Black);

            // The housing tint is drawn over the lit colour with alpha 56 of 255 when powered and
            // 72 when off, so the lit colour shows through a little more strongly while on.
            int alpha = Powered ? 56 : 72;
            Color c = Color.FromArgb(alpha, HousingColor);
            Brush housingBrush = new SolidBrush(c);

            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size);
            // Shrinking by one pixel on each side keeps the outline inside the client area; a 32 x
            // 32 control gives an ellipse at (1,1) sized 30 x 30.
            rect.Inflate(-1, -1);
            path.AddEllipse(rect);

            PathGradientBrush gradientBrush = new PathGradientBrush(path);
            gradientBrush.CenterColor = Color.FromArgb(192, Color.White);

            // One surround colour is needed per path point; making them all transparent lets the
            // white highlight fade to nothing toward the rim.
            Color[] colors = new Color[path.PathPoints.Length];
            for (int i = 0; i < colors.Length; i++)
                colors[i] = Color.Transparent;
            gradientBrush.SurroundColors = colors;
            gradientBrush.SetSigmaBellShape(1.0f);

            // The highlight centre sits a quarter of the way into the path bounds, about (8.5,
            // 8.5) for the 30 x 30 ellipse, which places the shine toward the upper left.
            gradientBrush.CenterPoint = new PointF((float)gradientBrush.Rectangle.X + (float)gradientBrush.Rectangle.Width / 4,
                                                   (float)gradientBrush.Rectangle.Y + (float)gradientBrush.Rectangle.Height / 4);

            // Order matters: each later fill is partly transparent and blends over the earlier
            // ones.
            g.FillEllipse(luminousBrush, rect);
            g.FillEllipse(housingBrush, rect);
            g.FillEllipse(gradientBrush, rect);

            g.DrawEllipse(new Pen(this.ForeColor), rect);

            g.Flush();

            luminousBrush.Dispose();
            housingBrush.Dispose();
            gradientBrush.Dispose();
            
            base.OnPaint(pe);
        }

        /// <summary>
        /// Disposes the designer container declared in the other partial file, only on an explicit
        /// dispose, before the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(32, 32);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
