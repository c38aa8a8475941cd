namespace Sensor.Forms
{
    using System;
    using System.Net;
    using System.Windows.Forms;
    using Foundation.IO;

    /// <summary>
    /// Asks for the name and the IPv4 address of a network device that is added by hand, or edits
    /// them. OK stays disabled while the address is invalid or belongs to another listed device.
    /// </summary>
    public partial class AddNetworkDeviceForm : Form
    {
        private byte[] initialAddress;
        private NetworkDeviceCollection networkDevices;

        public AddNetworkDeviceForm()
        {
            InitializeComponent();
            updateOkButton();
        }

        public string DeviceName
        {
            get { return nameTextBox.Text.Trim(); }
            set { nameTextBox.Text = value; }
        }

        public byte[] IPAddressBytes
        {
            get { return ipAddressControl.GetAddressBytes(); }
            set
            {
                initialAddress = value;
                ipAddressControl.SetAddressBytes(value);
                updateOkButton();
            }
        }

        /// <summary>
        /// The listed devices; an address already among them is refused, except the one being edited.
        /// </summary>
        public NetworkDeviceCollection NetworkDevices
        {
            set { networkDevices = value; updateOkButton(); }
        }

        private void updateOkButton()
        {
            bool ok = ipAddressControl.IsIPAddressValid;
            if (ok && networkDevices != null)
            {
                IPAddress address = new IPAddress(ipAddressControl.GetAddressBytes());
                bool unchanged = initialAddress != null && address.Equals(new IPAddress(initialAddress));
                foreach (NetworkDevice device in networkDevices)
                    if (!unchanged && address.Equals(device.IpAddress))
                        ok = false;
            }
            okButton.Enabled = ok;
        }
    }
}
