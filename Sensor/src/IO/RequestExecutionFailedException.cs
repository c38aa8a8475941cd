/*
 * An exception for a failed request, built on ApplicationException with the three usual
 * constructors.
 */
using System;

namespace Sensor.IO
{
	public class RequestExecutionFailedException : ApplicationException
	{
		public RequestExecutionFailedException() { }
		public RequestExecutionFailedException(string message) : base(message) { }
		/// <summary>
		/// Keeps the underlying failure as InnerException so callers can inspect the cause.
		/// </summary>
		public RequestExecutionFailedException(string message, Exception innerException) : base(message, innerException) { }
	}
}
