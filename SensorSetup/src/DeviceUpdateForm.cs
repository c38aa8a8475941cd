namespace Sensor.Forms
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Sensor.Model;

    /// <summary>
    /// Sends an update file to the connected device. After a successful transfer the device is
    /// disconnected (and told to restart, unless it is the simulator) so that it installs the
    /// update; the result is shown at the next connect.
    /// </summary>
    public partial class DeviceUpdateForm : Form
    {
        private CommandController commandController;
        private ConnectToolStrip connectToolStrip;

        public DeviceUpdateForm(SensorGlobal sensor, CommandController commandController, ConnectToolStrip connectToolStrip)
        {
            this.commandController = commandController;
            this.connectToolStrip = connectToolStrip;
            InitializeComponent();
            int version = sensor.SensorSoftwareVersion;
            versionLabel.Text = String.Format(versionLabel.Text, (version >> 16) & 0xFF, (version >> 8) & 0xFF, version & 0xFF);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                fileTextBox.Text = openFileDialog.FileName;
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            bool updated;
            try
            {
                using (FileStream stream = File.OpenRead(fileTextBox.Text))
                    updated = commandController.UpdateDevice(stream);
            }
            catch (Exception)
            {
                ErrorBox.Show(this, Properties.Resources.CouldNotReadFile);
                return;
            }
            if (!updated) return;
            if (!connectToolStrip.ConnectedToSimulator)
                commandController.RebootOnDisconnect();
            connectToolStrip.DisconnectNow();
            DialogResult = DialogResult.OK;
        }
    }
}
