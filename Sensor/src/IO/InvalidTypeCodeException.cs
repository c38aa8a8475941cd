using System;

namespace Sensor.IO
{
	/// <summary>
	/// Thrown when a type code of a value or a geometry element is not registered.
	/// </summary>
	public class InvalidTypeCodeException : Exception
	{
		public InvalidTypeCodeException(string message) : base(message) { }
		public InvalidTypeCodeException(string message, Exception innerException) : base(message, innerException) { }
	}
}
