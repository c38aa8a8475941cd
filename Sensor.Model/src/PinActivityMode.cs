namespace Sensor.Model
{
    /// <summary>
    /// Determines whether the program triggers a single action or navigates through a list.
    /// </summary>
    public enum PinActivityMode
    {
        /// <summary>
        /// Triggers an action when a level is detected. The program will not trigger
        /// another action from the same pin until the level has toggled.
        /// </summary>
        Pulse = 0,

        /// <summary>
        /// For navigation only. The program will keep using the pin to navigate
        /// through a list as long as the level remains high.
        /// </summary>
        Level = 1
    };
}
