using System;
using System.Windows.Forms;

namespace Foundation.Forms
{
    /// <summary>
    /// Dialog showing an indeterminate progress bar.
    /// In Win2k the Marquee style isn't working, so there the bar is moved back and forth by a timer.
    /// </summary>
    public partial class ProgressBar2kForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Timer timer;

        public ProgressBar2kForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the bar back and forth. RightToLeftLayout serves as the direction flag: at Maximum
        /// the bar is mirrored and counts down, so the fill retreats to the right edge. At Minimum
        /// it is mirrored back.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (!progressBar.RightToLeftLayout)
            {
                if (progressBar.Value == progressBar.Maximum)
                {
                    // RightToLeftLayout only takes effect while RightToLeft is Yes, so both are
                    // set together.
                    progressBar.RightToLeft = RightToLeft.Yes;
                    progressBar.RightToLeftLayout = true;
                }
                else
                {
                    progressBar.Value++;
                }
            }
            else
            {
                if (progressBar.Value == progressBar.Minimum)
                {
                    progressBar.RightToLeft = RightToLeft.No;
                    progressBar.RightToLeftLayout = false;
                }
                else
                {
                    progressBar.Value--;
                }
            }
        }

        private void ProgressBar2kForm_Load(object sender, EventArgs e)
        {
            // The timer animation starts from an empty bar.
            progressBar.Value = 0;

            bool win2k = (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0);

            // in Win2k the Marquee ProgressBar isn't working, so don't set the style and animate the bar with the timer instead.
            if (win2k)
                timer.Enabled = true;
            else
                progressBar.Style = ProgressBarStyle.Marquee;
        }

        private void ProgressBar2kForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops ticks from touching the bar after the form has closed.
            timer.Enabled = false;
        }
    }
}
