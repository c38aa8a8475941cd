/*
 * Declares the delegate type for handlers that take a sender and FunctionEventArgs.
 */
namespace Sensor.Model
{
    public delegate void FunctionEventHandler(object sender, FunctionEventArgs args);
}
