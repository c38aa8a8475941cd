/*
 * Edits the TCP port the sensor listens on. The constructor shows the stored port clamped into the
 * box. Commit writes the port and calls the sensor's Commit only when the value differs, and
 * returns whether it did.
 */
using System;
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the Ethernet interface with the sensor as TCP server: the port it listens on.
    /// </summary>
    public class InterfaceEthernetControl : InterfaceControl
    {
        private SensorGlobal sensor;
        private Label portLabel;
        private NumericUpDown portNumericUpDown;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.EthernetTCP; }
        }

        public InterfaceEthernetControl(SensorGlobal sensor)
        {
            InitializeComponent();

            this.sensor = sensor;

            // A stored port outside 0..65535 is shown clamped.
            portNumericUpDown.Value = Math.Max(portNumericUpDown.Minimum, Math.Min(portNumericUpDown.Maximum, sensor.EthernetTCPPort));
        }

        /// <returns>true if the port changed</returns>
        public override bool Commit()
        {
            // Returning early on an equal value keeps the sensor's Commit from running when
            // nothing changed.
            if ((int)portNumericUpDown.Value == sensor.EthernetTCPPort)
            {
                return false;
            }

            sensor.EthernetTCPPort = (int)portNumericUpDown.Value;
            sensor.Commit();
            return true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceEthernetControl));
            this.portLabel = new System.Windows.Forms.Label();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // portNumericUpDown
            // 
            resources.ApplyResources(this.portNumericUpDown, "portNumericUpDown");
            this.portNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.portNumericUpDown.Name = "portNumericUpDown";
            // 
            // InterfaceEthernetControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.portNumericUpDown);
            this.Controls.Add(this.portLabel);
            this.Name = "InterfaceEthernetControl";
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
