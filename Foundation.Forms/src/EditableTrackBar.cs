using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Foundation.Forms {
    /// <summary>
    /// Track bar with numerical input & value display
    /// </summary>
    public partial class EditableTrackBar : UserControl {
        private int minimum;
        private int maximum;
        private int value;

        /// <summary>
        /// Create a new editable track bar
        /// </summary>
        public EditableTrackBar() {
            InitializeComponent();

            minimum = 0;
            maximum = 100;
            value = 0;
            // The minimum is assigned before the maximum so the child controls never see a minimum
            // above the maximum during setup.
            trackBar.Minimum = minimum;
            numericUpDown.Minimum = minimum;
            minDisplay.Text = minimum.ToString();
            trackBar.Maximum = maximum;
            numericUpDown.Maximum = maximum;
            maxDisplay.Text = maximum.ToString();
            trackBar.Value = value;
            numericUpDown.Value = value;
        }

        /// <summary>
        /// Get/Set the minimum integer value
        /// </summary>
        public int Minimum {
            get { return minimum; }
            set {
                // Changing the bounds does not clamp Value. The child controls may reject a bound
                // that would exclude their current value, and no ValueChanged is raised.
                if (minimum == value) return;

                minimum = value;
                trackBar.Minimum = value;
                numericUpDown.Minimum = value;
                minDisplay.Text = value.ToString();
            }
        }

        /// <summary>
        /// Get/Set the maximum integer value
        /// </summary>
        public int Maximum {
            get { return maximum; }
            set {
                if (maximum == value) return;

                maximum = value;
                trackBar.Maximum = value;
                numericUpDown.Maximum = value;
                maxDisplay.Text = value.ToString();
            }
        }

        /// <summary>
        /// Get/Set the integer value within its bounds
        /// </summary>
        public int Value {
            get { return value; }
            set {
                // The equality guard stops the feedback loop: setting the child controls raises
                // their own change events, and those events write back into Value with the same
                // number.
                if (this.value == value) return;

                this.value = value;
                trackBar.Value = value;
                numericUpDown.Value = value;

                // ValueChanged is raised for changes from code as well as from the user, since the
                // track bar and the spinner both route through this setter.
                OnValueChanged(EventArgs.Empty);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text {
            get { return textDisplay.Text; }
            set { textDisplay.Text = value; }
        }

        /// <summary>
        /// Get/Set how long between each displayed small tick.
        /// </summary>
        public int TickFrequency {
            get { return trackBar.TickFrequency; }
            set { trackBar.TickFrequency = value; }
        }

        /// <summary>
        /// Get/Set the value change when using arrow keys while focused on the track.
        /// </summary>
        public int SmallChange {
            get { return trackBar.SmallChange; }
            set { trackBar.SmallChange = value; }
        }

        /// <summary>
        /// Get/Set the value change when using PgUp/PgDn keys while focused on the track
        /// or when clicking on the track.
        /// </summary>
        public int LargeChange {
            get { return trackBar.LargeChange; }
            set { trackBar.LargeChange = value; }
        }

        /// <summary>
        /// Fired when the tracked value is changed
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Begins the ValueChanged event flow
        /// </summary>
        /// <param name="e">Event arguments passed on to subscribers</param>
        protected virtual void OnValueChanged(EventArgs e) {
            // announce to subscribers that the value has changed
            if (ValueChanged != null) ValueChanged(this, e);
        }

        private void takeValueFromTrackBar(object sender, EventArgs e) {
            Value = trackBar.Value;
        }

        private void takeValueFromNumericUpDown(object sender, EventArgs e) {
            // The decimal value from the spinner is cast to int, which truncates any fraction.
            Value = (int)numericUpDown.Value;
        }

    }
}
