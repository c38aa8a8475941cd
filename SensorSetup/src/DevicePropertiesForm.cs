namespace Sensor.Forms
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using Sensor.Model;

    /// <summary>
    /// Edits the name of the connected device and shows its type and serial number. OK commits a
    /// changed name to the device and closes with DialogResult.OK; an unchanged name closes with
    /// Cancel.
    /// </summary>
    public partial class DevicePropertiesForm : Form
    {
        private SensorGlobal sensor;

        public DevicePropertiesForm(SensorGlobal sensor)
        {
            this.sensor = sensor;
            InitializeComponent();
            nameTextBox.Text = sensor.Name;
            typeValueLabel.Text = sensor.TypeName;
            serialNumberValueLabel.Text = sensor.SerialNumber;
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
    }
}
