namespace Sensor.IO
{
	/// <summary>
	/// The values of <see cref="Response.Status"/> under the name the forms use.
	/// </summary>
	public static class ResponseStatus
	{
		public const short NoError = (short)Response.CommonStatus.NoError;
	}
}
