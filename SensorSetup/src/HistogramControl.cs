/*
 * Shows a histogram for the current Function and two threshold sliders, each mirrored by a number
 * field, and raises LowerValueChanged and UpperValueChanged when those fields change. Assigning
 * Function subscribes to the search area, the program cycle, the zero tracking function and the
 * global image, and every one of those events leads to determineHistogramNow. That method runs the
 * histogram in a BackgroundWorker, and the result reaches the view in RunWorkerCompleted. The
 * determineHistogram flag is shared between the UI thread and the worker, so requests that arrive
 * during a run are merged into one more run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sensor.Core;
using Sensor.Model;
using Sensor.Model.Functions;


namespace Sensor.Forms
{
    public partial class HistogramControl : UserControl
    {
        /// <summary>
        /// The function whose histogram is shown. Every event handler attached in the Function
        /// setter is detached again through this reference.
        /// </summary>
        private Function function;
        /// <summary>
        /// Result of the last successful DetermineHistogram call. It is written in DoWork and read
        /// in RunWorkerCompleted.
        /// </summary>
        private int[] response;
        /// <summary>
        /// Set when a histogram is requested while the worker is busy. DoWork and
        /// RunWorkerCompleted check it so that a further run follows.
        /// </summary>
        private bool determineHistogram;

        public HistogramControl()
        {
            InitializeComponent();
        }

        public Function Function
        {
            get
            {
                return function;
            }
            set
            {
                // The old function's events are detached before the field changes, so a replaced
                // function no longer triggers recalculation for this control.
                if (function != value)
                {
                    if (function != null)
                    {
                        function.Properties["Sensor.Function.Geometry.SearchArea"].Committed -= HistogramChanged;
                        Program program = function.Parent as Program;
                        if (program != null)
                        {
                            program.CycleCompleted -= HistogramChanged;
                            program.TrackingChanging -= program_TrackingChanging;
                            program.TrackingChanged -= program_TrackingChanged;
                            ZeroTracking tracking = program.TrackingFunction as ZeroTracking;
                            if (tracking != null)
                            {
                                tracking.CycleCompleted -= HistogramChanged;
                            }
                            SensorGlobal global = (program.Parent as SensorGlobal);
                            if (global != null)
                            {
                                global.Properties["Sensor.Core.Image"].Changed -= HistogramChanged;
                            }
                        }
                    }
                    this.function = value;
                    if (function != null)
                    {
                        // The histogram is requested here, before the program events are attached.
                        // This request needs only the function itself.
                        function.Properties["Sensor.Function.Geometry.SearchArea"].Committed += HistogramChanged;
                        this.determineHistogramNow();
                        Program program = function.Parent as Program;
                        if (program != null)
                        {
                            program.CycleCompleted += HistogramChanged;
                            // The tracking function can be swapped at run time. TrackingChanging
                            // and TrackingChanged move the CycleCompleted subscription onto the
                            // new one.
                            program.TrackingChanging += program_TrackingChanging;
                            program.TrackingChanged += program_TrackingChanged;
                            ZeroTracking tracking = program.TrackingFunction as ZeroTracking;
                            if (tracking != null)
                            {
                                tracking.CycleCompleted += HistogramChanged;
                            }
                            SensorGlobal global = (program.Parent as SensorGlobal);
                            if (global != null)
                            {
                                global.Properties["Sensor.Core.Image"].Changed += HistogramChanged;
                            }
                        }
                    }
                    else
                    {
                        // With no function there is nothing to measure, so the shown image is
                        // cleared.
                        this.histogramView.Image = null;
                    }
                }
            }
        }

        /// <summary>
        /// Lower threshold, kept in the view's first slider. It reads as -1 when ValuePattern has
        /// turned the lower field off.
        /// </summary>
        public int LowerValue
        {
            get
            {
                return histogramView.SliderValue1;
            }
            set
            {
                this.histogramView.SliderValue1 = value;
            }
        }

        public int UpperValue
        {
            get
            {
                return histogramView.SliderValue2;
            }
            set
            {
                this.histogramView.SliderValue2 = value;
            }
        }

        /// <summary>
        /// Bit 0 enables the lower value and bit 1 enables the upper value. The default 3 uses
        /// both.
        /// </summary>
        private int valuePattern = 3;
        public int ValuePattern
        {
            get
            {
                return valuePattern;
            }
            set
            {
                // Only the four two-bit combinations are accepted.
                if (value < 0 || value > 3)
                    throw new ArgumentOutOfRangeException("value");

                valuePattern = value;
                this.UpdateForm();
            }
        }

        public event EventHandler LowerValueChanged;
        public event EventHandler UpperValueChanged;

        /// <summary>
        /// The coloured labels appear only when both bits are set. An unused slider is set to -1,
        /// the value the slider handlers treat as "not in use". For example, pattern 2 hides the
        /// lower field and its label and sets SliderValue1 to -1, while the upper field stays
        /// visible.
        /// </summary>
        private void UpdateForm()
        {
            this.nominalLowerLabel.Visible = ((this.valuePattern & 0x0003) == 0x0003);
            this.nominalLowerNumericUpDown.Visible = ((this.valuePattern & 0x0001) == 0x0001);

            this.nominalUpperLabel.Visible = ((this.valuePattern & 0x0003) == 0x0003);
            this.nominalUpperNumericUpDown.Visible = ((this.valuePattern & 0x0002) == 0x0002);

            if ((this.valuePattern & 0x0001) == 0x0000)
            {
                this.histogramView.SliderValue1 = -1;
            }
            if ((this.valuePattern & 0x0002) == 0x0000)
            {
                this.histogramView.SliderValue2 = -1;
            }
        }

        private void nominalLowerNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.histogramView.SliderValue1 = (int)(nominalLowerNumericUpDown.Value);
            // Keeps the upper field from going below the lower value. The upper handler does the
            // same in reverse with the lower field's Maximum.
            this.nominalUpperNumericUpDown.Minimum = this.histogramView.SliderValue1;
            OnLowerValueChanged(EventArgs.Empty);
        }

        private void nominalUpperNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.histogramView.SliderValue2 = (int)(nominalUpperNumericUpDown.Value);
            this.nominalLowerNumericUpDown.Maximum = this.histogramView.SliderValue2;
            OnUpperValueChanged(EventArgs.Empty);
        }

        private void histogramView_sliderValue1Changed(object sender, EventArgs e)
        {
            // An unused lower slider must not be copied into the number field.
            if (histogramView.SliderValue1 == -1)
                return;
            if (histogramView.SliderValue1 > histogramView.SliderValue2 && histogramView.SliderValue2 > -1)
                histogramView.SliderValue1 = histogramView.SliderValue2;
            // Going through the number field raises its ValueChanged handler, which forwards the
            // value and raises LowerValueChanged.
            nominalLowerNumericUpDown.Value = histogramView.SliderValue1;
        }

        private void histogramView_sliderValue2Changed(object sender, EventArgs e)
        {
            if (histogramView.SliderValue2 == -1)
                return;
            // For example, with the lower slider at 50, an upper value of 30 becomes 50. When the
            // lower slider is -1, nothing is clamped.
            if (histogramView.SliderValue2 < histogramView.SliderValue1)
                histogramView.SliderValue2 = histogramView.SliderValue1;
            nominalUpperNumericUpDown.Value = histogramView.SliderValue2;
        }

        /// <summary>
        /// Requests made while the control was disabled were dropped, so the histogram is
        /// recalculated when it becomes enabled again.
        /// </summary>
        private void HistogramControl_EnabledChanged(object sender, EventArgs e)
        {
            determineHistogramNow();
        }

        private void determineHistogramNow()
        {
            if (this.function != null)
            {
                // True only when the parent is a Program that is currently in a cycle. In that
                // case no histogram is computed.
                if (!(!(this.function.Parent is Program) || !(this.function.Parent as Program).InCycle))
                {
                    // executed in a cycle flow control -> No histogram determination while in cycle
                }
                else
                {
                    if (this.Enabled)
                    {
                        // execute background worker immediately
                        if (!this.determineBackgroundWorker.IsBusy)
                        {
                            this.determineBackgroundWorker.RunWorkerAsync();
                        }
                        // if background worker busy then determine histogram after background worker execution
                        else
                            this.determineHistogram = true;
                    }
                    /* otherwise DetermineHistogramNow() is called by a EnabledChanged event (visibility changed) */
                }
            }
        }

        private void determineBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The flag is cleared before each run. A request that comes in while
            // DetermineHistogram is running sets it again and causes another pass. A failed call
            // leaves response at its previous value.
            do
            {
                this.determineHistogram = false;
                try
                {
                    response = this.function.DetermineHistogram();
                }
                catch
                {
                    // do nothing
                }
            }
            while (determineHistogram);
        }

        private void determineBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The same cycle and Enabled checks as in determineHistogramNow apply here, because
            // the state may have changed while the worker was running.
            if (this.function != null)
            {
                if (!(!(this.function.Parent is Program) || !(this.function.Parent as Program).InCycle))
                {
                    // executed in a cycle flow control -> No histogram determination while in cycle
                }
                else
                {
                    if (this.Enabled)
                    {
                        this.histogramView.HistogramData = response;
                    }
                    /* otherwise DetermineHistogramNow() is called by a EnabledChanged event (visibility changed) */
                }
            }
            // This catches a request made after the DoWork loop had already checked the flag. The
            // worker is no longer busy at this point, so it can be restarted.
            if (determineHistogram)
                determineBackgroundWorker.RunWorkerAsync();
        }

        protected virtual void HistogramChanged(object sender, EventArgs args)
        {
            determineHistogramNow();
        }

        /// <summary>
        /// Detaches from the outgoing tracking function before the program replaces it, so only the
        /// current one stays subscribed.
        /// </summary>
        protected void program_TrackingChanging(object sender, FunctionEventArgs args)
        {
            Program program = sender as Program;
            if (program != null)
            {
                ZeroTracking tracking = program.TrackingFunction as ZeroTracking;
                if (tracking != null)
                {
                    tracking.CycleCompleted -= HistogramChanged;
                }
            }
        }

        protected void program_TrackingChanged(object sender, FunctionEventArgs args)
        {
            Program program = sender as Program;
            if (program != null)
            {
                ZeroTracking tracking = program.TrackingFunction as ZeroTracking;
                if (tracking != null)
                {
                    tracking.CycleCompleted += HistogramChanged;
                }
            }
        }

        /// <summary>
        /// Raised only from the number field handlers. Changes made with the sliders arrive here by
        /// way of the fields.
        /// </summary>
        protected virtual void OnLowerValueChanged(EventArgs e)
        {
            if (LowerValueChanged != null)
                LowerValueChanged(this, e);
        }

        protected virtual void OnUpperValueChanged(EventArgs e)
        {
            if (UpperValueChanged != null)
                UpperValueChanged(this, e);
        }
    }
}
