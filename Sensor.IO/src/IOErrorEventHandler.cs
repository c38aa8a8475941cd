namespace Sensor.IO
{
	/// <summary>
	/// Called back when the link to the device has failed.
	/// </summary>
	public delegate void IOErrorEventHandler(object sender, IOErrorEventArgs args);
}
