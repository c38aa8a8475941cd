/*
 * Declares the delegate type for handlers that take a sender and CancelableFunctionEventArgs.
 */
namespace Sensor.Model
{
    public delegate void CancelableFunctionEventHandler(object sender, CancelableFunctionEventArgs args);
}
