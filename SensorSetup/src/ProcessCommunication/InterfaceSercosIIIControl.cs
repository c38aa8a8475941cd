/*
 * Edits the sensor's Sercos III slave address in a number box whose maximum is 511. The
 * constructor shows the stored address clamped into range. Commit writes it back and calls the
 * sensor's Commit only when the box differs from the stored value.
 */
using System;
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the Sercos III interface: the sensor's slave address.
    /// </summary>
    public class InterfaceSercosIIIControl : InterfaceControl
    {
        private SensorGlobal sensor;
        private Label slaveAddressLabel;
        private NumericUpDown slaveAddressNumericUpDown;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.SercosSlave; }
        }

        public InterfaceSercosIIIControl(SensorGlobal sensor)
        {
            // Must run first, because it creates the box and sets the maximum that the clamping
            // below reads.
            InitializeComponent();

            this.sensor = sensor;

            // A stored address outside 0..511 is shown clamped.
            slaveAddressNumericUpDown.Value = Math.Max(slaveAddressNumericUpDown.Minimum, Math.Min(slaveAddressNumericUpDown.Maximum, sensor.SercosSlaveAddress));
        }

        /// <returns>true if the slave address changed</returns>
        public override bool Commit()
        {
            // An unchanged address returns false without touching the sensor.
            if ((int)slaveAddressNumericUpDown.Value == sensor.SercosSlaveAddress)
            {
                return false;
            }

            sensor.SercosSlaveAddress = (int)slaveAddressNumericUpDown.Value;
            sensor.Commit();
            return true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceSercosIIIControl));
            this.slaveAddressLabel = new System.Windows.Forms.Label();
            this.slaveAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.slaveAddressNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // slaveAddressLabel
            // 
            resources.ApplyResources(this.slaveAddressLabel, "slaveAddressLabel");
            this.slaveAddressLabel.Name = "slaveAddressLabel";
            // 
            // slaveAddressNumericUpDown
            // 
            resources.ApplyResources(this.slaveAddressNumericUpDown, "slaveAddressNumericUpDown");
            this.slaveAddressNumericUpDown.Maximum = new decimal(new int[] { 511, 0, 0, 0 });
            this.slaveAddressNumericUpDown.Name = "slaveAddressNumericUpDown";
            // 
            // InterfaceSercosIIIControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.slaveAddressNumericUpDown);
            this.Controls.Add(this.slaveAddressLabel);
            this.Name = "InterfaceSercosIIIControl";
            ((System.ComponentModel.ISupportInitialize)(this.slaveAddressNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
