namespace Sensor.IO
{
    /// <summary>
    /// Called back when an asynchronously executed request is completed.
    /// </summary>
    public delegate void AsyncRequestCompletedEventHandler(object sender, AsyncRequestCompletedEventArgs args);
}
