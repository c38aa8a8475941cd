using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Foundation.IO.Ports;

using Sensor.Properties;

namespace Sensor.IO
{
	/// <summary>
	/// Sends single requests without a session, over a datagram transport such as UDP (also as a
	/// broadcast): each request goes out as one UdpRequest packet and the first UdpResponse packet
	/// that arrives within the request's ResponseTimeout is its response.
	/// </summary>
	public class UnconnectedCommunicationsController : Component
	{
		public UnconnectedCommunicationsController()
			: this(null)
		{
		}

		public UnconnectedCommunicationsController(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		public Device Target
		{
			get { return target; }
			set
			{
				if (packetIO != null)
				{
					throw new InvalidOperationException(Resources.InvalidTargetSwitchWhileOpen);
				}
				target = value;
			}
		}

		public void Open()
		{
			if (target == null)
			{
				throw new InvalidOperationException(Resources.NoTargetDevice);
			}

			packetIO = new PacketIO();
			packetIO.Target = target;
			try
			{
				packetIO.Open();
			}
			catch (Exception e)
			{
				Close();
				throw new IOException(Resources.CommunicationsOpenFailed, e);
			}
		}

		/// <summary>
		/// Sends the request, which should carry the target's GUID (SendGUID), and returns its
		/// response.
		/// </summary>
		/// <exception cref="TimeoutException">No response within the request's ResponseTimeout.</exception>
		public Response Execute(Request request)
		{
			if (packetIO == null)
			{
				throw new InvalidOperationException(Resources.CommunicationsNotOpen);
			}
			return CommunicationsController.Transact(packetIO, neverStopped, request, PacketType.UdpRequest, PacketType.UdpResponse, null);
		}

		public void Close()
		{
			if (packetIO != null)
			{
				((IDisposable)packetIO).Dispose();
				packetIO = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}

		private Device target;
		private PacketIO packetIO;
		private readonly WaitHandle neverStopped = new ManualResetEvent(false);
	}
}
