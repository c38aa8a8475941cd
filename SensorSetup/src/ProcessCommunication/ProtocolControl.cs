/*
 * Base panel for protocol settings. Subclasses override the name, the type and Commit, and the
 * defaults here name no protocol.
 */
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    public class ProtocolControl : System.Windows.Forms.UserControl
    {
        public virtual string ProtocolName
        {
            get { return ""; }
        }

        public virtual SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.None; }
        }

        public virtual bool Commit()
        {
            return false;
        }
    }
}
