using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the Modbus TCP protocol: as on the CANopen panel, only the coordinate system for
    /// reported results is edited here. The protocol's name comes from the panel's own resources.
    /// </summary>
    public class ProtocolModbusTcpControl : ProtocolCANopenControl
    {
        public override string ProtocolName
        {
            get { return new System.ComponentModel.ComponentResourceManager(typeof(ProtocolModbusTcpControl)).GetString("$this.Text"); }
        }

        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.ModbusTcp; }
        }

        public ProtocolModbusTcpControl(SensorGlobal sensor)
            : base(sensor)
        {
        }
    }
}
