namespace Sensor.Forms
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Sensor.Model;

    /// <summary>
    /// Sends an update file to the connected device. After a successful transfer the device is
    /// disconnected (and told to restart, unless it is the simulator) so that it installs the
    /// update; the result is shown at the next connect.
    /// </summary>
    public class DeviceUpdateForm : Form
    {
        private CommandController commandController;
        private ConnectToolStrip connectToolStrip;
        private TextBox fileTextBox;
        private Button updateButton;

        public DeviceUpdateForm(SensorGlobal sensor, CommandController commandController, ConnectToolStrip connectToolStrip)
        {
            this.commandController = commandController;
            this.connectToolStrip = connectToolStrip;
            InitializeComponent();
            int version = sensor.SensorSoftwareVersion;
            versionLabel.Text = String.Format("Installed version: {0}.{1}.{2}", (version >> 16) & 0xFF, (version >> 8) & 0xFF, version & 0xFF);
        }

        private Label versionLabel;

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Update files (*.upd)|*.upd|All files (*.*)|*.*";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                fileTextBox.Text = dialog.FileName;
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

        private void InitializeComponent()
        {
            Label fileLabel = new Label();
            versionLabel = new Label();
            fileTextBox = new TextBox();
            Button browseButton = new Button();
            updateButton = new Button();
            Button cancelButton = new Button();

            versionLabel.Location = new Point(12, 12);
            versionLabel.AutoSize = true;
            fileLabel.Text = "Update file:";
            fileLabel.Location = new Point(12, 43);
            fileLabel.AutoSize = true;
            fileTextBox.Location = new Point(90, 40);
            fileTextBox.Size = new Size(230, 20);
            fileTextBox.TabIndex = 0;
            fileTextBox.TextChanged += delegate { updateButton.Enabled = fileTextBox.Text.Length > 0; };
            browseButton.Text = "...";
            browseButton.Location = new Point(326, 38);
            browseButton.Size = new Size(30, 23);
            browseButton.TabIndex = 1;
            browseButton.Click += browseButton_Click;
            updateButton.Text = "Update";
            updateButton.Location = new Point(200, 80);
            updateButton.TabIndex = 2;
            updateButton.Enabled = false;
            updateButton.Click += updateButton_Click;
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(281, 80);
            cancelButton.TabIndex = 3;
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = "Update device";
            ClientSize = new Size(368, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { versionLabel, fileLabel, fileTextBox, browseButton, updateButton, cancelButton });
        }
    }
}
