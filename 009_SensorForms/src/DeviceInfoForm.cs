namespace Sensor.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using Sensor.Session;

    /// <summary>
    /// Shows the information of the connected device: name, type, serial number, versions and
    /// camera, as the sensor information view of the monitoring window does.
    /// </summary>
    public class DeviceInfoForm : Form
    {
        public DeviceInfoForm(SessionController sessionController)
        {
            SensorInfoView sensorInfoView = new SensorInfoView();
            Button closeButton = new Button();

            sensorInfoView.Location = new Point(12, 12);
            sensorInfoView.Size = new Size(360, 220);
            sensorInfoView.SessionController = sessionController;
            closeButton.Text = "Close";
            closeButton.Location = new Point(297, 240);
            closeButton.DialogResult = DialogResult.Cancel;

            Text = "Device information";
            ClientSize = new Size(384, 275);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { sensorInfoView, closeButton });
        }
    }
}
