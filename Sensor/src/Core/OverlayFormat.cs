namespace Sensor.Core
{
    /// <summary>
    /// Overlay media format.
    /// </summary>
    public enum OverlayFormat : int
    {
        /// <summary>
        /// Indexed 1-bit (binary) PNG. This type requires a default transparent 
        /// color which will be set to 50% alpha value.
        /// </summary>
        Indexed1BppBinary = 1,

        /// <summary>
        /// Run-length coded binary octets, each containing 
        /// 1 overlay bit and 7 repetition bits.
        /// </summary>
        RLC = 2
    };
}
