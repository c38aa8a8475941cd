namespace Sensor.Forms
{
    partial class HistogramControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramControl));
            this.nominalLowerLabel = new System.Windows.Forms.Label();
            this.nominalUpperLabel = new System.Windows.Forms.Label();
            this.nominalUpperNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.nominalLowerNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.histogramView = new Foundation.Forms.HistogramView();
            this.determineBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.nominalUpperNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nominalLowerNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nominalLowerLabel
            // 
            resources.ApplyResources(this.nominalLowerLabel, "nominalLowerLabel");
            this.nominalLowerLabel.ForeColor = System.Drawing.Color.Green;
            this.nominalLowerLabel.Name = "nominalLowerLabel";
            // 
            // nominalUpperLabel
            // 
            resources.ApplyResources(this.nominalUpperLabel, "nominalUpperLabel");
            this.nominalUpperLabel.ForeColor = System.Drawing.Color.Red;
            this.nominalUpperLabel.Name = "nominalUpperLabel";
            // 
            // nominalUpperNumericUpDown
            // 
            resources.ApplyResources(this.nominalUpperNumericUpDown, "nominalUpperNumericUpDown");
            this.nominalUpperNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nominalUpperNumericUpDown.Name = "nominalUpperNumericUpDown";
            this.nominalUpperNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nominalUpperNumericUpDown.WaitingTime = 10;
            this.nominalUpperNumericUpDown.ValueChanged += new System.EventHandler(this.nominalUpperNumericUpDown_ValueChanged);
            // 
            // nominalLowerNumericUpDown
            // 
            resources.ApplyResources(this.nominalLowerNumericUpDown, "nominalLowerNumericUpDown");
            this.nominalLowerNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nominalLowerNumericUpDown.Name = "nominalLowerNumericUpDown";
            this.nominalLowerNumericUpDown.WaitingTime = 10;
            this.nominalLowerNumericUpDown.ValueChanged += new System.EventHandler(this.nominalLowerNumericUpDown_ValueChanged);
            // 
            // histogramView
            // 
            resources.ApplyResources(this.histogramView, "histogramView");
            this.histogramView.BorderColor = System.Drawing.SystemColors.ControlText;
            this.histogramView.BorderWidth = 1;
            this.histogramView.HistogramData = null;
            this.histogramView.Image = null;
            this.histogramView.Name = "histogramView";
            this.histogramView.RangeColor = System.Drawing.SystemColors.Highlight;
            this.histogramView.RangeTransparency = 70;
            this.histogramView.SliderColor1 = System.Drawing.Color.Green;
            this.histogramView.SliderColor2 = System.Drawing.Color.Red;
            this.histogramView.SliderValue1 = 0;
            this.histogramView.SliderValue2 = 255;
            this.histogramView.TabStop = false;
            this.histogramView.sliderValue1Changed += new System.EventHandler(this.histogramView_sliderValue1Changed);
            this.histogramView.sliderValue2Changed += new System.EventHandler(this.histogramView_sliderValue2Changed);
            // 
            // determineBackgroundWorker
            // 
            this.determineBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.determineBackgroundWorker_DoWork);
            this.determineBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.determineBackgroundWorker_RunWorkerCompleted);
            // 
            // HistogramControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.nominalUpperNumericUpDown);
            this.Controls.Add(this.nominalLowerNumericUpDown);
            this.Controls.Add(this.nominalLowerLabel);
            this.Controls.Add(this.nominalUpperLabel);
            this.Controls.Add(this.histogramView);
            this.Name = "HistogramControl";
            resources.ApplyResources(this, "$this");
            this.EnabledChanged += new System.EventHandler(this.HistogramControl_EnabledChanged);
            ((System.ComponentModel.ISupportInitialize)(this.nominalUpperNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nominalLowerNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Foundation.Forms.AdvancedNumericUpDown nominalUpperNumericUpDown;
        private Foundation.Forms.AdvancedNumericUpDown nominalLowerNumericUpDown;
        private Foundation.Forms.HistogramView histogramView;
        private System.Windows.Forms.Label nominalLowerLabel;
        private System.Windows.Forms.Label nominalUpperLabel;
        private System.ComponentModel.BackgroundWorker determineBackgroundWorker;
    }
}
