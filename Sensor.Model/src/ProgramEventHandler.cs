/*
 * Declares the delegate type for handlers that take a sender and ProgramEventArgs.
 */
namespace Sensor.Model
{
    public delegate void ProgramEventHandler(object sender, ProgramEventArgs args);
}
