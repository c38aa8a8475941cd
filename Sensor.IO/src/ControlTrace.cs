using System.Diagnostics;

namespace Sensor.IO
{
	/// <summary>
	/// Trace source for the request queue, the token and keep-alive timing and the communications
	/// controllers; event ids below are passed as the TraceEvent id.
	/// </summary>
	public static class ControlTrace
	{
		public enum SourceEvent
		{
			/// <summary>
			/// Ids are logged numerically, so existing values should stay stable.
			/// </summary>
			RequestQueueEnqueueRequest = 1,
			RequestQueueRequestsReady = 2,
			RequestQueueDequeueRequest = 3,
			LogTokenControlLock = 4,
			LogTokenControlUnlock = 5,
			LogTokenControlReset = 6,
			LogTokenControlMarked = 7,
			TokenLost = 8,
			TokenDestroyed = 9,
			MissedKeepAlive = 10,
			Connect = 11,
			Disconnect = 12,
			RemoteRequest = 13,
			LinkFailed = 14,
		}

		public static readonly string Name = "Sensor.IO.Control";
		private static readonly TraceSource source = new TraceSource(Name);

		public static TraceSource Source
		{
			get { return source; }
		}
	}
}
