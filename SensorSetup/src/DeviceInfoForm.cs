namespace Sensor.Forms
{
    using System.Windows.Forms;
    using Sensor.Session;

    /// <summary>
    /// Shows the information of the connected device: name, type, serial number, versions and
    /// camera, as the sensor information view of the monitoring window does.
    /// </summary>
    public partial class DeviceInfoForm : Form
    {
        public DeviceInfoForm(SessionController sessionController)
        {
            InitializeComponent();
            sensorInfoView.SessionController = sessionController;
        }
    }
}
