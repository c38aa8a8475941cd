namespace Sensor.Session
{
    /// <summary>
    /// Interface for classes supporting access to a session controller.
    /// </summary>
    public interface ISessionController
    {
        /// <summary>
        /// Gets or sets the session controller.
        /// </summary>
        SessionController SessionController { get; set; }
    }
}
