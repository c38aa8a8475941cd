/*
 * Edits the IPv4 address and TCP port of the server that the sensor connects to as a client. The
 * constructor loads the stored address into the address control only when it parses as a four-byte
 * address, and clamps the port into the box's range. Commit writes the address only when the
 * control holds a valid address whose text differs from the stored one. It writes the port when it
 * differs, and calls the sensor's Commit once if either changed.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Foundation.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the Ethernet interface with the sensor as TCP client: the address and port of
    /// the server it connects to.
    /// </summary>
    public class InterfaceEthernetClientControl : InterfaceControl
    {
        private SensorGlobal sensor;
        private Label addressLabel;
        private IPAddressControl addressControl;
        private Label portLabel;
        private NumericUpDown portNumericUpDown;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.EthernetTCPClient; }
        }

        public InterfaceEthernetClientControl(SensorGlobal sensor)
        {
            InitializeComponent();

            this.sensor = sensor;

            // A stored address that is no IPv4 address leaves the fields empty.
            IPAddress address;
            // A null address is parsed as empty text, which fails to parse. An IPv6 address parses
            // but has 16 bytes, so it is skipped too.
            if (IPAddress.TryParse(sensor.EthernetTcpClientAddress ?? "", out address) && address.GetAddressBytes().Length == 4)
            {
                addressControl.SetAddressBytes(address.GetAddressBytes());
            }
            portNumericUpDown.Value = Math.Max(portNumericUpDown.Minimum, Math.Min(portNumericUpDown.Maximum, sensor.EthernetTcpClientPort));
        }

        /// <returns>true if the address or the port changed; an incomplete address is not written</returns>
        public override bool Commit()
        {
            bool changed = false;

            // An address the control reports as invalid is left out without any message, while the
            // port is still written.
            if (addressControl.IsIPAddressValid)
            {
                string address = new IPAddress(addressControl.GetAddressBytes()).ToString();
                if (address != sensor.EthernetTcpClientAddress)
                {
                    sensor.EthernetTcpClientAddress = address;
                    changed = true;
                }
            }

            // The box's maximum of 65535 keeps the port within the TCP port range at the top.
            if ((int)portNumericUpDown.Value != sensor.EthernetTcpClientPort)
            {
                sensor.EthernetTcpClientPort = (int)portNumericUpDown.Value;
                changed = true;
            }

            if (changed)
            {
                sensor.Commit();
            }
            return changed;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceEthernetClientControl));
            this.addressLabel = new System.Windows.Forms.Label();
            this.addressControl = new Foundation.Windows.Forms.IPAddressControl();
            this.portLabel = new System.Windows.Forms.Label();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // addressLabel
            // 
            resources.ApplyResources(this.addressLabel, "addressLabel");
            this.addressLabel.Name = "addressLabel";
            // 
            // addressControl
            // 
            resources.ApplyResources(this.addressControl, "addressControl");
            this.addressControl.Name = "addressControl";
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
            // InterfaceEthernetClientControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.portNumericUpDown);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.addressControl);
            this.Controls.Add(this.addressLabel);
            this.Name = "InterfaceEthernetClientControl";
            ((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
