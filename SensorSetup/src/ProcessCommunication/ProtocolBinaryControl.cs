using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the simple binary protocol: as on the CANopen panel, only the coordinate system for
    /// reported results is edited here. The protocol's name comes from the panel's own resources.
    /// </summary>
    public class ProtocolBinaryControl : ProtocolCANopenControl
    {
        public override string ProtocolName
        {
            get { return new System.ComponentModel.ComponentResourceManager(typeof(ProtocolBinaryControl)).GetString("$this.Text"); }
        }

        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.SimpleBinary; }
        }

        public ProtocolBinaryControl(SensorGlobal sensor)
            : base(sensor)
        {
        }
    }
}
