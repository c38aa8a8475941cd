/*
 * Draws a histogram as one vertical bar per pixel column inside an optional border, with two
 * draggable slider lines marking bins and a translucent fill between them. BuildCache folds the
 * histogram bins into an averaged per-column cache. It also sets scaleX, the pixels-per-bin factor
 * that painting and the mouse handlers use to convert between bins and x positions. The cache is
 * rebuilt when the border width or size changes, or when a histogram with bins is assigned. Mouse
 * down picks which slider is grabbed, mouse move drags it through SliderValue1 or SliderValue2,
 * which repaint and raise their events, and mouse up releases it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Foundation.Imaging;

namespace Foundation.Forms
{
	/// <summary>
	/// This class represents a control which displays a histogram.
	/// </summary>
	public class HistogramView : Control
	{
		public event EventHandler sliderValue1Changed;

		public event EventHandler sliderValue2Changed;

		private Histogram histogram;
		/// <summary>
		/// One averaged histogram value per pixel column of the area inside the border; OnPaint
		/// draws one bar per entry.
		/// </summary>
		private int[] cache;
		private Color borderColor = SystemColors.ControlText;
		private int borderWidth;
		/// <summary>
		/// Pixels per histogram bin, (inner width) / (bin count). Written only by BuildCache and
		/// read when painting and hit testing.
		/// </summary>
		private double scaleX;

		/// <summary>
		/// -1 keeps a slider hidden and out of hit testing. Values past the last bin are not drawn
		/// either.
		/// </summary>
		private int sliderValue1 = -1;
		private int sliderValue2 = -1;
		private Color sliderColor1 = Color.Green;
		private Color sliderColor2 = Color.Red;
		private Color rangeColor = SystemColors.Highlight;
		/// <summary>
		/// Alpha 0..255 for the range fill; larger values are more opaque.
		/// </summary>
		private int rangeTransparency = 70;

		/// <summary>
		/// Drag state: 0 none, 1 or 2 dragging that slider, 3 both sliders grabbed at one spot and
		/// not yet split.
		/// </summary>
		private int slide = 0;
		/// <summary>
		/// The bin both sliders shared when a drag began in state 3.
		/// </summary>
		private int tristateValue; 

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes an empty instance of the HistogramView class.
		/// </summary>
		public HistogramView()
		{
			InitializeComponent();

			// Double buffering keeps the frequent repaints during slider drags from flickering.
			DoubleBuffered = true;
			histogram = new Histogram();
			// Builds the cache for the starting width so that cache and scaleX exist before the
			// first paint or mouse event.
			cache = BuildCache(histogram, ClientRectangle.Width - 2 * borderWidth);
		}

		/// <summary>
		/// Gets or sets a GDI+ Image representing the histogram.
		/// </summary>
		public Image Image
		{
			get { return Histogram.Source; }
			set { Histogram = new Histogram(value as Bitmap); }
		}

		/// <summary>
		/// Gets or sets the underlying vector of data representing histogram values.
		/// </summary>
		public int[] HistogramData
		{
			get { return Histogram.Data; }
			set
			{
				Histogram = new Histogram(value);
				// Repaints even for an empty histogram, for which the Histogram setter skips the
				// rebuild and repaint.
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the color of the border surrounding the histogram.
		/// </summary>
		[Category("Appearance")]
		public Color BorderColor
		{
			get { return borderColor; }
			set
			{
				borderColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the width of the border surrounding the histogram.
		/// </summary>
		[Category("Appearance")]
		public int BorderWidth
		{
			get { return borderWidth; }
			set
			{
				borderWidth = value;
				// Bars are drawn only inside the border, so the column count loses the border
				// width on each side.
				cache = BuildCache(histogram, ClientRectangle.Width - 2 * borderWidth);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the value of the first slider.
		/// </summary>
		[Category("Appearance")]
		public int SliderValue1
		{
			get
			{
				return sliderValue1;
			}
			set
			{
				// Unchanged values return early, so a drag that stays within one bin raises no
				// events.
				if (sliderValue1 == value)
					return;

				sliderValue1 = value;
				Invalidate();
				OnSliderValue1Changed(EventArgs.Empty);
			}
		}

		/// <summary>
		///  Gets or sets the value of the second slider.
		/// </summary>
		[Category("Appearance")]
		public int SliderValue2
		{
			get
			{
				return sliderValue2;
			}
			set
			{
				if (sliderValue2 == value)
					return;

				sliderValue2 = value;
				Invalidate();
				OnSliderValue2Changed(EventArgs.Empty);
			}
		}

		/// <summary>
		///  Gets or sets the color of the first slider.
		/// </summary>
		[Category("Appearance")]
		public Color SliderColor1
		{
			get { return sliderColor1; }
			set
			{
				sliderColor1 = value;
				Invalidate();
			}
		}

		/// <summary>
		///  Gets or sets the color of the second slider.
		/// </summary>
		[Category("Appearance")]
		public Color SliderColor2
		{
			get { return sliderColor2; }
			set
			{
				sliderColor2 = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the color used to fill the range between the sliders.
		/// </summary>
		[Category("Appearance")]
		public Color RangeColor
		{
			get { return rangeColor; }
			set
			{
				rangeColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the transparency level used to fill the range between the sliders.
		/// </summary>
		[Category("Appearance")]
		public int RangeTransparency
		{
			get { return rangeTransparency; }
			set
			{
				rangeTransparency = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the histogram being displayed by this control.
		/// </summary>
		protected Histogram Histogram
		{
			get { return histogram; }
			set
			{
				if (value == null)
				{
					// A null histogram is refused, with a message taken from the resources.
					string message = ResourceUtils.GetString(this, "ErrorMustUseValidHistogram");
					throw new InvalidOperationException(message);
				}

				histogram = value;

				// An empty histogram keeps the previous cache and scaleX.
				if (histogram.Length > 0)
				{
					cache = BuildCache(histogram, ClientRectangle.Width - 2 * borderWidth);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Builds an array of values to cache for drawing the on screen histogram.
		/// </summary>
		/// <param name="histogram">
		/// The source histogram.
		/// </param>
		/// <param name="cacheEntries">
		/// The number of entries in the cache. This corresponds to the number of bars drawn on the control.
		/// </param>
		/// <returns>
		/// An array of cached values representing the histogram.
		/// </returns>
		protected virtual int[] BuildCache(Histogram histogram, int cacheEntries)
		{
			// A negative count happens when the border is wider than half the control; an empty
			// cache is returned and scaleX is left unchanged.
			if (cacheEntries < 0)
				return new int[0];

			// Relies on cacheEntries equalling this inner width, so every column index
			// (int)(scaleX * i) stays below cacheEntries.
			scaleX = (double)(ClientRectangle.Width - 2 * borderWidth) / (double)histogram.Length;

            int[] _cache = new int[cacheEntries];
            int[] _avgcache = new int[cacheEntries];

            // An empty histogram, or fewer than two columns, leaves every entry zero, so no bars
            // are drawn.
            if (!histogram.IsEmpty && cacheEntries > 1) {
                int actualx = 0, last = 0;
                for (int i = 0; i < histogram.Length; i++) {

                    // For example, 256 bins on 512 columns give scaleX 2, so bin i goes to column
                    // 2i. On 128 columns, scaleX is 0.5 and bins 2k and 2k+1 both land in column
                    // k.
                    actualx = (int)(scaleX * i);

                    _cache[actualx] += histogram[i];
                    _avgcache[actualx]++;

                    // With more columns than bins, skipped columns copy the sum and count of the
                    // last filled column, so after the division they repeat its average. With
                    // scaleX 2, each odd column copies the even one before it.
                    if (last < actualx - 1)
                    {
                        for (int ind = last + 1; ind < actualx; ind++)
                        {
                            _cache[ind] = _cache[last];
                            _avgcache[ind] = _avgcache[last];
                        }
                    }

                    last = actualx;
                }
                // Columns after the last bin's column are padded the same way. With 256 bins on
                // 512 columns, the last bin lands on column 510 and column 511 copies it.
                if (actualx < cacheEntries - 1)
                {
                    for (int ind = actualx + 1; ind < cacheEntries; ind++)
                    {
                        _cache[ind] = _cache[actualx];
                        _avgcache[ind] = _avgcache[actualx];
                    }
                }

                // Every count is at least 1 by now, because column 0 gets bin 0 and each gap and
                // the tail copy a filled column. Each sum becomes the average of its bins.
                for (int i = 0; i < _cache.Length; i++)
                    _cache[i] /= _avgcache[i];
			}

            return _cache;
		}

		protected virtual void OnSliderValue1Changed(EventArgs e)
		{
			if (this.sliderValue1Changed != null)
				this.sliderValue1Changed(this, e);
		}

		protected virtual void OnSliderValue2Changed(EventArgs e)
		{
			if (this.sliderValue2Changed != null)
				this.sliderValue2Changed(this, e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Returns without calling base, so MouseDown is not raised while the histogram is
			// empty.
			if (histogram.IsEmpty)
				return;

			// The hit zone is ±1 pixel around x = Left + border + (int)(bin * scaleX). When both
			// sliders sit on the same bin, state 3 leaves the choice of slider to the first move.
			if (sliderValue1 == sliderValue2)
			{
				if ((sliderValue2 > -1) && (ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) - 1 <= e.X) && (ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) + 1 >= e.X))
				{
					tristateValue = sliderValue2;
					slide = 3;
				}
				else
					slide = 0;
			}
			else
			{
				// Slider 2 is tested first, so it wins when the two hit zones overlap.
				if ((sliderValue2 > -1) && (ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) - 1 <= e.X) && (ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) + 1 >= e.X))
					slide = 2;
				else if ((sliderValue1 > -1) && (ClientRectangle.Left + borderWidth + (int)(sliderValue1 * scaleX) - 1 <= e.X) && (ClientRectangle.Left + borderWidth + (int)(sliderValue1 * scaleX) + 1 >= e.X))
					slide = 1;
				else
					slide = 0;
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (histogram.IsEmpty)
				return;

			// Ends any drag and restores the cursor.
			slide = 0;
			Cursor = Cursors.Default;

			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (histogram.IsEmpty)
				return;

			int binValue = 0;

			if (slide != 0)
			{
				// Converts the pointer x back to a bin, clamped to 0..Length-1. For example,
				// scaleX 2, border 1 and e.X 41 give (41 - 0 - 1) / 2 = 20.
				binValue = (int)((e.X - ClientRectangle.Left - borderWidth) / scaleX);

				if (binValue < 0)
					binValue = 0;
				else if (binValue >= histogram.Length - 1)
					binValue = histogram.Length - 1;
			}

			switch (slide)
			{
				case 0:
					// When not dragging, shows the resize cursor over either visible slider.
					if (((sliderValue1 > -1) && ClientRectangle.Left + borderWidth + (int)(sliderValue1 * scaleX) - 1 <= e.X && ClientRectangle.Left + borderWidth + (int)(sliderValue1 * scaleX) + 1 >= e.X) || ( (sliderValue2 > -1) && ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) - 1 <= e.X && ClientRectangle.Left + borderWidth + (int)(sliderValue2 * scaleX) + 1 >= e.X ))
						Cursor = Cursors.SizeWE;
					else
						Cursor = Cursors.Default;
					break;

				case 1:
					SliderValue1 = binValue;
					break;

				case 2:
					SliderValue2 = binValue;
					break;

				case 3:
					// The pointer has not left the shared bin yet, so the drag stays undecided.
					if (binValue == tristateValue)
					{
						break;
					}

					// Direction decides the split. For example, with both sliders at 100, moving
					// to 90 puts slider 1 at 90, keeps slider 2 at 100 and continues as a slider-1
					// drag. Moving to 110 does the reverse.
					if (binValue < tristateValue)
					{
						SliderValue2 = tristateValue;
						SliderValue1 = binValue;
						slide = 1;
					}
					else
					{
						SliderValue1 = tristateValue;
						SliderValue2 = binValue;
						slide = 2;
					}
					break;
			}

			base.OnMouseMove(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The column count follows the inner width, so the cache and scaleX are rebuilt on
			// each resize.
			cache = BuildCache(histogram, ClientRectangle.Width - 2 * borderWidth);
			Invalidate();

			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Draws slider 1 as a full-height line inside the border, gray when disabled. Returns its
		/// x, or -1 when the value is outside 0..Length-1 and nothing is drawn.
		/// </summary>
		protected int drawlin1(Graphics g)
		{
			int x = -1;

			if (sliderValue1 >= 0 && sliderValue1 < histogram.Length)
			{
				Pen pen;

				if (Enabled)
					pen = new Pen(sliderColor1);
				else
					pen = new Pen(SystemColors.GrayText);

				pen.Width = 1.0f;

				x = (int)(ClientRectangle.Left + borderWidth + (float)(sliderValue1 * scaleX));
				g.DrawLine(pen, x, ClientRectangle.Top + borderWidth, x, ClientRectangle.Bottom - borderWidth - 1);
			}
			return x;
		}

		/// <summary>
		/// Same as drawlin1, for slider 2 and its color.
		/// </summary>
		protected int drawlin2(Graphics g)
		{
			int x = -1;

			if (sliderValue2 >= 0 && sliderValue2 < histogram.Length)
			{
				Pen pen;

				if (Enabled)
					pen = new Pen(sliderColor2);
				else
					pen = new Pen(SystemColors.GrayText);

				pen.Width = 1.0f;

				x = (int)(ClientRectangle.Left + borderWidth + (float)(sliderValue2 * scaleX));
				g.DrawLine(pen, x, ClientRectangle.Top + borderWidth, x, ClientRectangle.Bottom - borderWidth - 1);
			}
			return x;
		}

		[EditorBrowsable]
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// The border is drawn as borderWidth nested one-pixel rectangles, ring i inset by i
			// pixels. It is gray when the control is disabled or the histogram is empty.
			if (borderWidth > 0)
			{
				Pen pen;

				if (!histogram.IsEmpty && Enabled)
					pen = new Pen(borderColor);
				else
					pen = new Pen(SystemColors.GrayText);

				pen.Width = 1.0f;

				for (int i = 0; i < borderWidth; i++)
				{
					g.DrawLine(pen,
							   ClientRectangle.Left + i, ClientRectangle.Top + i,
							   ClientRectangle.Right - 1 - i, ClientRectangle.Top + i);

					g.DrawLine(pen,
							   ClientRectangle.Left + i, ClientRectangle.Bottom - 1 - i,
							   ClientRectangle.Right - 1 - i, ClientRectangle.Bottom - 1 - i);

					g.DrawLine(pen,
							   ClientRectangle.Left + i, ClientRectangle.Top + i,
							   ClientRectangle.Left + i, ClientRectangle.Bottom - 1 - i);

					g.DrawLine(pen,
							   ClientRectangle.Right - 1 - i, ClientRectangle.Top + i,
							   ClientRectangle.Right - 1 - i, ClientRectangle.Bottom - 1 - i);
				}
			}

			// An empty histogram gets only the border, with no bars or sliders.
			if (histogram.IsEmpty)
				return;

			// Bar heights are scaled against histogram.MaximumPossible, so a value of
			// MaximumPossible fills the inner height.
			double scaleY = (double)(ClientRectangle.Height - 2 * borderWidth) / (double)histogram.MaximumPossible;

			Pen p;
			if (Enabled)
				p = new Pen(ForeColor);
			else
				p = new Pen(SystemColors.GrayText);

			p.Width = 1.0f;

            for (int vpos = 0; vpos < cache.Length; vpos++) {
                if (cache[vpos] != 0)
                {
                    // Nonzero columns get at least one pixel. For example, inner height 100,
                    // MaximumPossible 1000 and value 5 give (int)0.5 = 0, drawn as 1. Zero columns
                    // get no bar.
                    int stick = ClientRectangle.Bottom - borderWidth - Math.Max((int)(scaleY * cache[vpos]), 1);
                    g.DrawLine(p,
                               ClientRectangle.Left + borderWidth + vpos,
                               stick,
                               ClientRectangle.Left + borderWidth + vpos,
                               ClientRectangle.Bottom - borderWidth - 1);
                }
			}
			int Slider1 = -1;
			int Slider2 = -1;

			// The line drawn last ends up on top when both share an x: slider 2 when sliderValue2
			// is 0, otherwise slider 1.
			if (sliderValue2 == 0)
			{
				Slider1 = drawlin1(g);
				Slider2 = drawlin2(g);
			}
			else
			{
				Slider2 = drawlin2(g);
				Slider1 = drawlin1(g);
			}

			// Fills only when both lines were drawn and slider 1 is not right of slider 2. The
			// fill lies between the lines, leaving them uncovered. For example, lines at x 10 and
			// 20 give a fill from 11 with width 9.
			if (Slider1 != -1 && Slider2 != -1 && (Slider1 < Slider2 + 1))
			{
				Brush brush;
				if (Enabled)
					brush = new SolidBrush(Color.FromArgb(rangeTransparency, rangeColor));
				else
					brush = new SolidBrush(Color.FromArgb(rangeTransparency, SystemColors.GrayText));

				g.FillRectangle(brush,
				                Slider1 + 1,
				                ClientRectangle.Top + borderWidth,
				                Slider2 - Slider1 - 1, ClientRectangle.Height - 2 * borderWidth);
			}
			// Raises the Paint event after the control's own drawing.
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Frees the designer container; Dispose(true) comes from an explicit dispose.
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
            this.Name = "HistogramView";
        }
		#endregion
	}
}
