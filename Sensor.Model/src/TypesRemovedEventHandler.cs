namespace Sensor.Model
{
    // The event handler for types removed 
    public delegate void TypesRemovedEventHandler(object sender, TypesRemovedEventArgs eventArgs);
}
