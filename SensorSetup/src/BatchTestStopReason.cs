using System;

namespace Sensor.Forms
{
    /// <summary>
    /// The reasons combine as bits, e.g. failure | type = 0x3; none means no bit is set.
    /// </summary>
    [Flags]
    public enum BatchTestStopReason
    {
        /// <summary>
        /// Nicht gestoppt.
        /// </summary>
        none = 0x0,

        /// <summary>
        /// Ausschuss erzeugt und Sensor-Stopp gesetzt.
        /// </summary>
        failure = 0x1,

        /// <summary>
        /// Typ triggerte Stoppt.
        /// </summary>
        type = 0x2,

        /// <summary>
        /// Stopp wegen Auschuss von Zieltyp.
        /// </summary>
        targetTypeFailure = 0x4
    }
}
