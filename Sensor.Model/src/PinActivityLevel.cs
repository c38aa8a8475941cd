namespace Sensor.Model
{
    /// <summary>
    /// Determines the level that activates an action (level mode) and that marks an action
    /// beginning (pulse mode).
    /// </summary>
    public enum PinActivityLevel
    {
        /// <summary>
        /// Values are fixed at 0 and 1 to match the pin level.
        /// </summary>
        Low = 0,
        High = 1
    };
}
