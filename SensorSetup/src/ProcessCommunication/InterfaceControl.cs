using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Base panel of the interface editors, the counterpart of ProtocolControl: the panel's Text
    /// (from its resources) as the interface name, InterfaceTypes.None, and a Commit that saves
    /// nothing and returns false.
    /// </summary>
    public class InterfaceControl : System.Windows.Forms.UserControl
    {
        public virtual string InterfaceName
        {
            get { return Text; }
        }

        public virtual SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.None; }
        }

        /// <summary>
        /// Writes the edited settings to the sensor.
        /// </summary>
        /// <returns>true if a setting changed that takes effect only after saving and a restart</returns>
        public virtual bool Commit()
        {
            return false;
        }
    }
}
