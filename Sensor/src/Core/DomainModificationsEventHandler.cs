namespace Sensor.Core
{
    /// <summary>
    /// The domain modification event handler method.
    /// </summary>
    public delegate void DomainModificationEventHandler(object sender, DomainModificationEventArgs e);
}
