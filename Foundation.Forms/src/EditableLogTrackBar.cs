/*
 * Lets a user pick an integer between Minimum and Maximum either by dragging a track bar or by
 * typing into a numeric up-down box. The track bar is mapped logarithmically, so low values get
 * more of its travel. The track bar is given a 0..10000 range: Value is turned into a position
 * with a natural-log curve shaped by Scalefactor, and a position is turned back with the matching
 * exponential. The two child controls update each other through their change handlers, and the
 * updown flag keeps the track bar from writing its rounded value back while the box is driving it.
 * Changes from the children raise ValueChanged later, from a timer tick or when the box loses
 * focus, while setting Value raises it at once. Maximum and resizing also lay out the box, the
 * unit label and the track bar, scaled by screen DPI.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Foundation.Forms
{
	public class EditableLogTrackBar : UserControl
	{
		/// <summary>
		/// Raised by the Value setter, by the timer tick after a track bar or box change, and when
		/// the box loses focus.
		/// </summary>
		public event EventHandler ValueChanged;
		
		int minimum;
		int maximum;
		int value;
		/// <summary>
		/// smallchange, largechange and tick are kept in Value units. The track bar gets them
		/// rescaled to its 10000 positions by dividing by maximum.
		/// </summary>
		int smallchange;
		int largechange;
		int tick;

		/// <summary>
		/// scale1 is the Scalefactor; scale2 equals 10000 / ln((scale1 + 100) / 100), so Value ==
		/// Maximum lands exactly on position 10000 and Value == Minimum on 0.
		/// </summary>
		double scale1;
		double scale2;

		/// <summary>
		/// True only while takeValueFromNumericUpDown is moving the track bar.
		/// </summary>
		private bool updown = false;
		/// <summary>
		/// DPI divided by 96, used to widen the layout on high-DPI screens.
		/// </summary>
		float scalefactorX;
		float scalefactorY;

		string unit;

		private Label minDisplay;
		private Label textDisplay;
		private Label maxDisplay;
		private AdvancedNumericUpDown numericUpDown;
		private TrackBar trackBar;
		private Timer ValueUpdateTimer;
		private Label unitLabel;
		private System.ComponentModel.IContainer components = null;

		public EditableLogTrackBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Get the scalefactor
			Graphics mygr = CreateGraphics();
			// For example, 144 DPI gives a factor of 1.5.
			scalefactorX = mygr.DpiX / 96;
			scalefactorY = mygr.DpiY / 96;
			mygr.Dispose();

			unit = "";

			// Set initial values
			Minimum = 0;
			// Maximum also rescales the track bar's tick and step sizes and lays out the children,
			// so the step and tick setters after it can rescale with a nonzero maximum.
			Maximum = 100;
			SmallChange = 1;
			LargeChange = 1;
			TickFrequency = 10;
			// Set before Value so scale1 and scale2 are nonzero for the log mapping; with scale2
			// at zero every Value would map to position 0.
			Scalefactor = 78477.2;
			Value = 0;
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public int Minimum
		{
			get { return minimum; }
			set
			{
				// An unchanged minimum returns here, leaving the box range and the label as they
				// are.
				if (minimum == value)
					return;

				minimum = value;
				numericUpDown.Minimum = value;
				minDisplay.Text = value.ToString() + unit;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public int Maximum
		{
			get { return maximum; }
			set
			{
				if (maximum == value)
					return;

				maximum = value;
				numericUpDown.Maximum = value;
				if (maximum != 0)
				{
					// The Value-unit steps are rescaled to track positions with integer division.
					// For example, Maximum 100 and TickFrequency 10 give 10 * 10000 / 100 = 1000
					// positions per tick. A result below 1 is clamped for the steps.
					trackBar.TickFrequency = tick * 10000 / maximum;
					trackBar.SmallChange = smallchange * 10000 / maximum;
					if (trackBar.SmallChange < 1)
						trackBar.SmallChange = 1;
					trackBar.LargeChange = largechange * 10000 / maximum;
					if (trackBar.LargeChange < 1)
						trackBar.LargeChange = 1;
				}
				maxDisplay.Text = value.ToString() + unit;
				// u is the width for the box and the unit label: 7 pixels per digit of maximum
				// plus 23, DPI-scaled. For example, maximum 100 at 96 DPI gives 3*7 + 23 = 44
				// pixels. v is where they start, and the track bar takes the rest minus a 6-pixel
				// gap.
				int u = (int)(maximum.ToString().Length * 7 * scalefactorX) + (int)(23 * scalefactorX);
				int v = this.Size.Width - u;
				numericUpDown.Size = new Size(u, numericUpDown.Size.Height);
				numericUpDown.Location = new Point(v, numericUpDown.Location.Y);
				unitLabel.Size = new Size(u, unitLabel.Size.Height);
				unitLabel.Location = new Point(v, unitLabel.Location.Y);
				trackBar.Size = new Size(v - (int)(6 * scalefactorX), trackBar.Size.Height);
				// Right-aligns the max label 3 pixels inside the track bar's width.
				maxDisplay.Location = new Point(trackBar.Size.Width - maxDisplay.Size.Width - 3, maxDisplay.Location.Y);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public int Value
		{
			get { return value; }
			set
			{
				// Ignore changes to value.  Since changing one
				// updates the other.
				if (this.value == value)
					return;

				// Out-of-range values are dropped silently, with no event.
				if (value < minimum || value > maximum)
					return;

				this.value = value;
				// Assigning the box can run takeValueFromNumericUpDown through its ValueChanged,
				// which also positions the track bar and starts the timer.
				numericUpDown.Value = value;

				int val;

				// For example, Minimum 0, Maximum 100 and Scalefactor 900 give scale2 = 10000/ln
				// 10 ≈ 4343. Value 10 maps to ln(1.9)*4343 ≈ 2787, Value 50 to ln(5.5)*4343 ≈
				// 7404, and Value 100 to 10000.
				if (maximum != minimum)
					val = (int)Math.Round(Math.Log(((value - minimum) * scale1 / (maximum - minimum) + 100) / 100) * scale2);
				else
					val = trackBar.Minimum;

				// A position outside the track bar's range is not applied, but Value still changes
				// and the event is still raised.
				if (val >= trackBar.Minimum && val <= trackBar.Maximum)
					trackBar.Value = val;

				OnValueChanged(EventArgs.Empty);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public override string Text
		{
			// Reads and writes the caption label, not the control's own text.
			get { return textDisplay.Text; }
			set { textDisplay.Text = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public int TickFrequency
		{
			get { return tick; }
			set
			{
				tick = value;

				// Same rescaling as in the Maximum setter; it is skipped while maximum is zero.
				if (maximum != 0)
					trackBar.TickFrequency = value * 10000 / maximum;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public int SmallChange
		{
			get { return smallchange; }
			set
			{
				smallchange = value;
				if (maximum != 0)
					trackBar.SmallChange = value * 10000 / maximum;

				// The clamp to 1 runs even when maximum is zero and no rescaling happened.
				if (trackBar.SmallChange < 1)
					trackBar.SmallChange = 1;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Appearance")]
		[Browsable(true)]
		public string Unit
		{
			// Only the unit label is changed; the min and max labels append the separate unit
			// field instead.
			get { return unitLabel.Text; }
			set { unitLabel.Text = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Behavior")]
		[Browsable(true)]
		public double Scalefactor
		{
			get { return scale1; }
			set
			{
				// Zero is ignored, because ln((0 + 100) / 100) is 0 and would make scale2
				// infinite.
				if (value != 0)
				{
					scale1 = value;
					scale2 = 10000 / (Math.Log((scale1 + 100) / 100));
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Behavior")]
		[Browsable(true)]
		public int LargeChange
		{
			get { return largechange; }
			set
			{
				largechange = value;
				if (maximum != 0)
					trackBar.LargeChange = value * 10000 / maximum;

				if (trackBar.LargeChange < 1)
					trackBar.LargeChange = 1;

			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Sets the Value and the Numeric if the value of the trackbar is changed,
		/// but not while the change comes from the Numeric itself.
		/// </summary>
		private void takeValueFromTrackBar(object sender, System.EventArgs e)
		{
			// Inverse of the log mapping: value = (max-min)*(100*e^(pos/scale2) - 100)/scale1 +
			// min. In the Scalefactor 900 example, position 7404 gives 100*5.5 - 100 = 450, and
			// 450*100/900 = 50. The field is written directly, so there is no range check and no
			// immediate event.
			if (!updown)
			{
				value = (int)Math.Round((maximum - minimum) * (100 * Math.Exp(trackBar.Value / scale2) - 100) / scale1 + minimum);
				numericUpDown.Value = value;
				// ValueChanged is raised from the timer's Tick rather than on every track bar
				// movement.
				ValueUpdateTimer.Enabled = true;
			}
		}

		private void takeValueFromNumericUpDown(object sender, System.EventArgs e)
		{
			// The flag makes the track bar ValueChanged that the next lines cause skip
			// takeValueFromTrackBar. Otherwise the round trip through integer positions could
			// replace the typed number with a neighbouring one.
			updown = true;
			value = (int)numericUpDown.Value;
			// With Minimum equal to Maximum the mapping would divide by zero, so the track bar is
			// left alone.
			if (maximum != minimum)
				trackBar.Value = (int)Math.Round(Math.Log(((value - minimum) * scale1 / (maximum - minimum) + 100) / 100) * scale2);
			ValueUpdateTimer.Enabled = true;
			updown = false;
		}

		private void ValueUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			// Disabling first makes each pending change produce a single event.
			ValueUpdateTimer.Enabled = false;
			OnValueChanged(EventArgs.Empty);
		}


		private void numericUpDown_Leave(object sender, System.EventArgs e)
		{
			// Leaving the box cancels any pending tick and commits the value, then raises the
			// event right away instead of waiting.
			ValueUpdateTimer.Enabled = false;
			value = (int)numericUpDown.Value;
			if (maximum != minimum)
				trackBar.Value = (int)Math.Round(Math.Log(((value - minimum) * scale1 / (maximum - minimum) + 100) / 100) * scale2);
			OnValueChanged(EventArgs.Empty);
		}

		private void EditableLogTrackBar_SizeChanged(object sender, System.EventArgs e)
		{
			// Repeats the layout from the Maximum setter for the new width.
			int u = (int)(maximum.ToString().Length * 7 * scalefactorX) + (int)(23 * scalefactorX);
			int v = this.Size.Width - u;
			numericUpDown.Size = new Size(u, numericUpDown.Size.Height);
			numericUpDown.Location = new Point(v, numericUpDown.Location.Y);
			unitLabel.Size = new Size(u, unitLabel.Size.Height);
			unitLabel.Location = new Point(v, unitLabel.Location.Y);
			trackBar.Size = new Size(v - (int)(6 * scalefactorX), trackBar.Size.Height);
			maxDisplay.Location = new Point(trackBar.Size.Width - maxDisplay.Size.Width - 3, maxDisplay.Location.Y);
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		/// <summary>
		/// Creates the children, applies their properties from the class's resources, fixes the
		/// track bar at 0..10000 and wires the change, leave, tick and resize handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableLogTrackBar));
			this.trackBar = new System.Windows.Forms.TrackBar();
			this.numericUpDown = new AdvancedNumericUpDown();
			this.maxDisplay = new System.Windows.Forms.Label();
			this.textDisplay = new System.Windows.Forms.Label();
			this.minDisplay = new System.Windows.Forms.Label();
			this.ValueUpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.unitLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar
			// 
			resources.ApplyResources(this.trackBar, "trackBar");
			this.trackBar.Maximum = 10000;
			this.trackBar.Name = "trackBar";
			this.trackBar.TickFrequency = 100;
			this.trackBar.ValueChanged += new System.EventHandler(this.takeValueFromTrackBar);
			// 
			// numericUpDown
			// 
			resources.ApplyResources(this.numericUpDown, "numericUpDown");
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.ValueChanged += new System.EventHandler(this.takeValueFromNumericUpDown);
			this.numericUpDown.Leave += new System.EventHandler(this.numericUpDown_Leave);
			// 
			// maxDisplay
			// 
			resources.ApplyResources(this.maxDisplay, "maxDisplay");
			this.maxDisplay.Name = "maxDisplay";
			// 
			// textDisplay
			// 
			resources.ApplyResources(this.textDisplay, "textDisplay");
			this.textDisplay.AutoEllipsis = true;
			this.textDisplay.Name = "textDisplay";
			// 
			// minDisplay
			// 
			resources.ApplyResources(this.minDisplay, "minDisplay");
			this.minDisplay.Name = "minDisplay";
			// 
			// ValueUpdateTimer
			// 
			this.ValueUpdateTimer.Tick += new System.EventHandler(this.ValueUpdateTimer_Tick);
			// 
			// unitLabel
			// 
			resources.ApplyResources(this.unitLabel, "unitLabel");
			this.unitLabel.Name = "unitLabel";
			// 
			// EditableLogTrackBar
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.unitLabel);
			this.Controls.Add(this.textDisplay);
			this.Controls.Add(this.minDisplay);
			this.Controls.Add(this.maxDisplay);
			this.Controls.Add(this.numericUpDown);
			this.Controls.Add(this.trackBar);
			this.Name = "EditableLogTrackBar";
			this.SizeChanged += new System.EventHandler(this.EditableLogTrackBar_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
