/*
 * Declares a handler delegate that receives CancelableProgramEventArgs only, with no sender
 * argument.
 */
namespace Sensor.Model
{
    public delegate void CancelableProgramEventHandler(CancelableProgramEventArgs args);
}
