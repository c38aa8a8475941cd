namespace Sensor.Forms
{
    /// <summary>
    /// The programs on the device in the monitoring view: the same list and commands as the
    /// program manager's editor.
    /// </summary>
    public class MonitoringControl : ProgramListEditor
    {
    }
}
