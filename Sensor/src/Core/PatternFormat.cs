namespace Sensor.Core
{
    /// <summary>
    /// Printing pattern data encoding formats.
    /// </summary>
    public enum PatternFormat : int
    {
        /// <summary>
        /// 8-bpp grayscale segment encoding.
        /// </summary>
        LineSegments8Bpp = 1 
    };
}
