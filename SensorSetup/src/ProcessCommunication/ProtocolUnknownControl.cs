using Sensor.Model;
using System.Windows.Forms;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// GUI für einen unbekannten Kommunikationstyp
    /// </summary>
    public partial class ProtocolUnknownControl : ProtocolControl
    {
        /// <summary>
        /// Anzeigename
        /// </summary>
        public override string ProtocolName
        {
            get { return Properties.Resources.ProtocolUnknown; }
        }

        /// <summary>
        /// Kommunikationstyp
        /// </summary>
        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.Unknown; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProtocolUnknownControl()
        {
            // Holds no sensor; the panel only shows the notice text from the resources and reports
            // ProtocolTypes.Unknown.
            InitializeComponent();
        }
    }
}
