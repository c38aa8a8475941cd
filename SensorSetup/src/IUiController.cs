namespace Sensor.Forms
{
    /// <summary>
    /// Interface for classes supporting access to a user interface controller.
    /// </summary>
    public interface IUiController
    {
        /// <summary>
        /// Gets or sets the user interface controller.
        /// </summary>
        UiController UiController { get; set; }
    }
}
