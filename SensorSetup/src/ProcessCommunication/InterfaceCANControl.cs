/*
 * Shows the sensor's CAN node id and bus baud rate in two number boxes and writes them back on
 * Commit. The constructor fills the boxes from the sensor once. Commit compares each box with the
 * stored value, sets only the values that differ and calls the sensor's Commit once if anything
 * changed, so an unchanged panel writes nothing.
 */
using System;
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the CAN interface: the sensor's node id and the bus baud rate.
    /// </summary>
    public class InterfaceCANControl : InterfaceControl
    {
        private SensorGlobal sensor;
        private Label nodeIdLabel;
        private NumericUpDown nodeIdNumericUpDown;
        private Label baudRateLabel;
        private NumericUpDown baudRateNumericUpDown;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.CanSlave; }
        }

        public InterfaceCANControl(SensorGlobal sensor)
        {
            // Must run before the boxes are read: it creates them and sets their Maximum values,
            // 127 for the node id and 1000000 for the baud rate, which the clamping below uses.
            InitializeComponent();

            this.sensor = sensor;

            // Stored values outside the boxes' ranges are shown clamped.
            nodeIdNumericUpDown.Value = Math.Max(nodeIdNumericUpDown.Minimum, Math.Min(nodeIdNumericUpDown.Maximum, sensor.CanNodeId));
            baudRateNumericUpDown.Value = Math.Max(baudRateNumericUpDown.Minimum, Math.Min(baudRateNumericUpDown.Maximum, sensor.CanBaudRate));
        }

        /// <returns>true if the node id or the baud rate changed</returns>
        public override bool Commit()
        {
            bool changed = false;

            // The box holds a decimal, and the int cast compares it with the stored value. For
            // example, a box at 250000 against a stored 125000 counts as a change.
            if ((int)nodeIdNumericUpDown.Value != sensor.CanNodeId)
            {
                sensor.CanNodeId = (int)nodeIdNumericUpDown.Value;
                changed = true;
            }

            if ((int)baudRateNumericUpDown.Value != sensor.CanBaudRate)
            {
                sensor.CanBaudRate = (int)baudRateNumericUpDown.Value;
                changed = true;
            }

            // Both fields share this one sensor Commit, so changing both writes to the sensor
            // once.
            if (changed)
            {
                sensor.Commit();
            }
            return changed;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceCANControl));
            this.nodeIdLabel = new System.Windows.Forms.Label();
            this.nodeIdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.baudRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nodeIdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.baudRateNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nodeIdLabel
            // 
            resources.ApplyResources(this.nodeIdLabel, "nodeIdLabel");
            this.nodeIdLabel.Name = "nodeIdLabel";
            // 
            // nodeIdNumericUpDown
            // 
            resources.ApplyResources(this.nodeIdNumericUpDown, "nodeIdNumericUpDown");
            this.nodeIdNumericUpDown.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.nodeIdNumericUpDown.Name = "nodeIdNumericUpDown";
            // 
            // baudRateLabel
            // 
            resources.ApplyResources(this.baudRateLabel, "baudRateLabel");
            this.baudRateLabel.Name = "baudRateLabel";
            // 
            // baudRateNumericUpDown
            // 
            resources.ApplyResources(this.baudRateNumericUpDown, "baudRateNumericUpDown");
            this.baudRateNumericUpDown.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.baudRateNumericUpDown.Name = "baudRateNumericUpDown";
            // 
            // InterfaceCANControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baudRateNumericUpDown);
            this.Controls.Add(this.baudRateLabel);
            this.Controls.Add(this.nodeIdNumericUpDown);
            this.Controls.Add(this.nodeIdLabel);
            this.Name = "InterfaceCANControl";
            ((System.ComponentModel.ISupportInitialize)(this.nodeIdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.baudRateNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
