namespace Sensor.Model
{
    /// <summary>
    /// Determines how to use internal Lighting
    /// </summary>
    public enum LightingMode
    {
        /// <summary>
        /// Don't use internal Lighting
        /// </summary>
        Off = 0,
        /// <summary>
        /// Always use the internal Lighting
        /// </summary>
        On,
        /// <summary>
        /// Let the program decide when to use internal Lighting
        /// </summary>
        Auto,

        // The names under which the forms list the modes, in the same order.
        Manual = Off,
        Strobe = On,
        Live = Auto
    };
}
