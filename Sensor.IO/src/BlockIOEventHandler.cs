namespace Sensor.IO
{
	/// <summary>
	/// Called back for each block that was received or transmitted.
	/// </summary>
	public delegate void BlockIOEventHandler(object sender, BlockIOEventArgs args);
}
