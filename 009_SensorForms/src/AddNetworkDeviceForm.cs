namespace Sensor.Forms
{
    using System;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;
    using Foundation.IO;
    using Foundation.Windows.Forms;

    /// <summary>
    /// Asks for the name and the IPv4 address of a network device that is added by hand, or edits
    /// them. OK stays disabled while the address is invalid or belongs to another listed device.
    /// </summary>
    public class AddNetworkDeviceForm : Form
    {
        private TextBox nameTextBox;
        private IPAddressControl ipAddressControl;
        private Button okButton;
        private Button cancelButton;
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

        private void InitializeComponent()
        {
            Label nameLabel = new Label();
            Label addressLabel = new Label();
            nameTextBox = new TextBox();
            ipAddressControl = new IPAddressControl();
            okButton = new Button();
            cancelButton = new Button();

            nameLabel.Text = "Name:";
            nameLabel.Location = new Point(12, 15);
            nameLabel.AutoSize = true;
            nameTextBox.Location = new Point(100, 12);
            nameTextBox.Size = new Size(160, 20);
            nameTextBox.TabIndex = 0;
            addressLabel.Text = "IP address:";
            addressLabel.Location = new Point(12, 45);
            addressLabel.AutoSize = true;
            ipAddressControl.Location = new Point(100, 42);
            ipAddressControl.Size = new Size(160, 22);
            ipAddressControl.TabIndex = 1;
            ipAddressControl.IPChanged += delegate { updateOkButton(); };
            okButton.Text = "OK";
            okButton.Location = new Point(104, 80);
            okButton.TabIndex = 2;
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(185, 80);
            cancelButton.TabIndex = 3;
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = "Add device";
            ClientSize = new Size(272, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameLabel, nameTextBox, addressLabel, ipAddressControl, okButton, cancelButton });
        }
    }
}
