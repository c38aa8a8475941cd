namespace Sensor.Forms
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Sensor.Model;

    /// <summary>
    /// Edits the name of the connected device and shows its type and serial number. OK commits a
    /// changed name to the device and closes with DialogResult.OK; an unchanged name closes with
    /// Cancel.
    /// </summary>
    public class DevicePropertiesForm : Form
    {
        private SensorGlobal sensor;
        private TextBox nameTextBox;

        public DevicePropertiesForm(SensorGlobal sensor)
        {
            this.sensor = sensor;
            InitializeComponent();
            nameTextBox.Text = sensor.Name;
            addLine("Type:", sensor.TypeName, 45);
            addLine("Serial number:", sensor.SerialNumber, 70);
        }

        private void addLine(string caption, string value, int y)
        {
            Label captionLabel = new Label();
            captionLabel.Text = caption;
            captionLabel.Location = new Point(12, y);
            captionLabel.AutoSize = true;
            Label valueLabel = new Label();
            valueLabel.Text = value;
            valueLabel.Location = new Point(110, y);
            valueLabel.AutoSize = true;
            Controls.Add(captionLabel);
            Controls.Add(valueLabel);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text;
            // The device takes at most StringMaxLength UTF-8 bytes.
            while (Encoding.UTF8.GetByteCount(name) > sensor.StringMaxLength)
                name = name.Substring(0, name.Length - 1);
            if (name == sensor.Name)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            sensor.Name = name;
            sensor.Commit();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label nameLabel = new Label();
            nameTextBox = new TextBox();
            Button okButton = new Button();
            Button cancelButton = new Button();

            nameLabel.Text = "Name:";
            nameLabel.Location = new Point(12, 15);
            nameLabel.AutoSize = true;
            nameTextBox.Location = new Point(110, 12);
            nameTextBox.Size = new Size(190, 20);
            nameTextBox.TabIndex = 0;
            okButton.Text = "OK";
            okButton.Location = new Point(144, 100);
            okButton.TabIndex = 1;
            okButton.Click += okButton_Click;
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(225, 100);
            cancelButton.TabIndex = 2;
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = "Device properties";
            ClientSize = new Size(312, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameLabel, nameTextBox, okButton, cancelButton });
        }
    }
}
