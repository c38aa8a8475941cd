/*
 * Declares the numeric event ids traced through one shared TraceSource, plus a second enum that
 * gives some of those ids other names, so both spellings trace under the same number.
 */
using System.Diagnostics;
using Foundation;

namespace Sensor.IO
{
	public static class PacketTrace
	{
		public enum SourceEvent
		{
			DiscardInputPacketData = 1,
			UnexpectedContinueFragment = 2,
			ReceiverStarted = 3,
			WaitingForReceiverShutdown = 4,
			ReceiverShutdown = 5,
			DeviceOpen = 6,
			CompletePacketFAiled = 7,
		}

		/// <summary>
		/// The names under which PacketIO and PacketSink log the events of SourceEvent.
		/// </summary>
		public enum EventID
		{
			/// <summary>
			/// Each member copies the value of its SourceEvent counterpart, so casting either to
			/// int gives the same id; StartReceiver and ReceiverStarted are both 3.
			/// </summary>
			StartReceiver = (int)SourceEvent.ReceiverStarted,
			WaitForReceiver = (int)SourceEvent.WaitingForReceiverShutdown,
			ReceiverStopped = (int)SourceEvent.ReceiverShutdown,
			OpenTarget = (int)SourceEvent.DeviceOpen,
			CompletePacketFailed = (int)SourceEvent.CompletePacketFAiled,
		}

		public static readonly string Name = "Sensor.IO.Packet";
		/// <summary>
		/// Built once from Name; because it is static, every caller tracing through Source shares
		/// its listeners and switch level.
		/// </summary>
		private static readonly TraceSource source = new TraceSource(Name);

		public static TraceSource Source
		{
			get { return source; }
		}
	}
}
