// A plain stand-in for the vision sensor that the program configures, a device we do not have. It
// is no rebuilt sensor: it speaks the sensor's block/packet protocol on TCP and UDP port 57005 with
// the program's own request, response and value classes, keeps the device state in memory and
// computes simple results from an 8-bit grey image, so that the program's jobs run on this machine.
// Started as an exe it is also the program's simulator (simulator/Simulator-<version>.exe).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Foundation.IO.Ports;
using Foundation.IO.Protocols;

using Sensor.IO;
using Sensor.IO.Properties;

namespace SensorStandIn
{
	/// <summary>
	/// The stand-in sensor. For tests that start it in-process:
	/// <list type="bullet">
	/// <item><c>new StandInSensor(folder)</c> reads folder/TestImage.bmp (if present) and
	/// folder/sensor.cfg (GUISensorName = "..." gives the device name); <c>new StandInSensor()</c>
	/// uses the current directory.</item>
	/// <item><c>Start()</c> listens on TCP and UDP 57005 of all addresses, <c>Start(port)</c> on
	/// another port (0 picks a free one, see <see cref="Port"/>); <c>Stop()</c>/<c>Dispose()</c>
	/// close the sockets and the session.</item>
	/// <item>Knobs: <see cref="FirmwareVersion"/>, <see cref="RequiredGuiVersion"/>,
	/// <see cref="InsufficientLicence"/>, <see cref="DropConnection"/> and
	/// <see cref="PushRemoteRequest"/> (e.g. a SetPropertiesRequest on the root domain with
	/// Sensor.Core.Programms.ChangeProgramRequest, key 0x4021, to ask the program for a program
	/// change).</item>
	/// <item>State at start and after a factory reset: saved program 1 "Program 1" (active, with the
	/// zero tracking function at key 0), calibration program -2, users 1 Guest (10), 2 Operator (20),
	/// 3 Setter (30), 4 Administrator (100) without passwords; a connect logs in as the highest user
	/// without a password (level 1 if there is none, so the program asks for a login). It reports
	/// interface/protocol pairs, RS232 rates, 8 Sercos modules at most and one universal function
	/// type (2045, grey statistics with ten parameters). A test cycle
	/// is pushed to the program once it passes the token: InCycle, image and overlay, results.</item>
	/// </list>
	/// </summary>
	public partial class StandInSensor : IDisposable
	{
		public const int DefaultPort = 57005;

		static StandInSensor()
		{
			// The registries are loaded only when empty, so a program in the same process keeps its own.
			if (!ValueFactory.IsTypeAvailable(Int32Value.Int32TypeCode)) ValueFactory.LoadAvailableTypes();
			try { RequestFactory.CreateResponse(0, GetPropertiesRequest.GetPropertiesCommand); }
			catch (KeyNotFoundException) { RequestFactory.LoadAvailableRequests(); }
		}

		public StandInSensor() : this(Environment.CurrentDirectory)
		{
		}

		public StandInSensor(string workingFolder)
		{
			folder = workingFolder ?? Environment.CurrentDirectory;
			string config = Path.Combine(folder, "sensor.cfg");
			if (File.Exists(config))
			{
				foreach (string line in File.ReadAllLines(config))
				{
					if (line.StartsWith("GUISensorName = \"") && line.Split('"').Length > 1) deviceName = line.Split('"')[1];
				}
			}
			InsufficientLicence = new HashSet<short>();
			resetToFactorySettings();
		}

		/// <summary>The reported firmware (Sensor.Core.Version.Device, a.b.c packed as a·2¹⁶+b·2⁸+c).</summary>
		public int FirmwareVersion
		{
			get { return firmwareVersion; }
			set { lock (gate) { firmwareVersion = value; root.P[0x20] = new Int32Value(value); } }
		}

		/// <summary>The GUI version the device requires (Sensor.Core.Version.RequiredGui, a.b.c.d packed in bytes).</summary>
		public int RequiredGuiVersion
		{
			get { return requiredGuiVersion; }
			set { lock (gate) { requiredGuiVersion = value; root.P[0x21] = new Int32Value(value); } }
		}

		/// <summary>Commands (e.g. TeachRequest.TeachCommand) answered with error code 3, InsufficientLicence.</summary>
		public ICollection<short> InsufficientLicence { get; private set; }

		/// <summary>The TCP and UDP port, once started.</summary>
		public int Port { get; private set; }

		/// <summary>True while a program holds a session.</summary>
		public bool IsConnected
		{
			get { return session != null; }
		}

		public void Start()
		{
			Start(DefaultPort);
		}

		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Any, port);
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			udp = new UdpClient(new IPEndPoint(IPAddress.Any, Port));
			udp.EnableBroadcast = true;
			TcpListener acceptor = listener;
			UdpClient datagrams = udp;
			run(delegate { accept(acceptor); });
			run(delegate { receiveDatagrams(datagrams); });
		}

		public void Stop()
		{
			if (listener != null)
			{
				listener.Stop();
				udp.Close();
				listener = null;
			}
			DropConnection();
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>Closes the TCP link of the session, as a device that is switched off would.</summary>
		public void DropConnection()
		{
			lock (gate)
			{
				foreach (Link link in links) close(link);
			}
		}

		/// <summary>
		/// Sends the request to the connected program as soon as it passes the token, and returns the
		/// program's response, or null when there is no session or no response within the time-out.
		/// </summary>
		public Response PushRemoteRequest(Request request, int timeout)
		{
			Link link = session;
			if (link == null) return null;
			Push push = enqueue(link, request);
			push.Done.WaitOne(timeout, false);
			return push.Response;
		}

		/// <summary>Runs the stand-in on port 57005 (or the port given) until the process is killed.</summary>
		public static void Main(string[] args)
		{
			StandInSensor sensor = new StandInSensor(Environment.CurrentDirectory);
			sensor.Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
			Console.WriteLine("Sensor stand-in listening on TCP and UDP port {0}.", sensor.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		#region links and packets

		/// <summary>One TCP connection: its packets, the token and the requests waiting to be pushed.</summary>
		private class Link
		{
			public readonly TcpClient Client;
			public readonly Stream Stream;
			public readonly PacketSource Source = new PacketSource();
			public readonly PacketSink Sink = new PacketSink();
			public readonly Queue<Push> Pushes = new Queue<Push>();
			public Push Outstanding;
			public bool Token;
			public short User = -1;
			public short Level = 1;
			public byte[] Challenge;

			public Link(TcpClient client)
			{
				Client = client;
				Stream = client.GetStream();
				Sink.BlockCompleted += delegate(object sender, BlockIOEventArgs args) { args.Block.WriteTo(Stream); };
			}
		}

		private class Push
		{
			public Request Request;
			public Response Response;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
		}

		/// <summary>A response whose data is written by a delegate (for responses that only read).</summary>
		private class Reply : Response
		{
			private readonly Action<BinaryWriter> data;

			public Reply(short status, short command, Action<BinaryWriter> data) : base(status, command)
			{
				this.data = data;
			}

			protected override void ReadData(BinaryReader reader)
			{
				throw new NotSupportedException();
			}

			protected override void WriteData(BinaryWriter writer)
			{
				if (data != null) data(writer);
			}
		}

		private static void run(ThreadStart work)
		{
			Thread thread = new Thread(work);
			thread.IsBackground = true;
			thread.Start();
		}

		private void accept(TcpListener acceptor)
		{
			try
			{
				while (true)
				{
					TcpClient client = acceptor.AcceptTcpClient();
					client.NoDelay = true;
					run(delegate { serve(new Link(client)); });
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }
		}

		private void serve(Link link)
		{
			lock (gate) links.Add(link);
			try
			{
				while (true)
				{
					byte[] body;
					byte type = receive(link.Source, link.Stream, out body);
					if (type == PacketType.Request)
					{
						Response response = handle(new MemoryStream(body), link);
						send(link.Sink, PacketType.Response, response.WriteThrough);
					}
					else if (type == PacketType.Token)
					{
						link.Token = true;
						pump(link);
					}
					else if (type == PacketType.Response && link.Outstanding != null)
					{
						Push push = link.Outstanding;
						push.Response = push.Request.ReadResponseThrough(new PacketReader(new MemoryStream(body)));
						link.Outstanding = null;
						push.Done.Set();
						pump(link);
					}
					// Keep-alive packets need no answer.
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is ObjectDisposedException)) Trace.TraceError("Stand-in link failed: {0}", e);
			}
			finally
			{
				lock (gate)
				{
					links.Remove(link);
					close(link);
					if (session == link) endSession();
				}
				lock (link.Pushes)
				{
					if (link.Outstanding != null) link.Outstanding.Done.Set();
					foreach (Push push in link.Pushes) push.Done.Set();
				}
			}
		}

		private static void close(Link link)
		{
			try
			{
				// Shutting down first ends a blocked read and sends the end of the stream.
				link.Client.Client.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
				// Already closed.
			}
			link.Client.Close();
		}

		/// <summary>
		/// While the program has passed the token here, sends the next pushed request, and returns the
		/// token when none is left.
		/// </summary>
		private void pump(Link link)
		{
			Push next = null;
			lock (link.Pushes)
			{
				if (!link.Token || link.Outstanding != null) return;
				if (link.Pushes.Count > 0) next = link.Outstanding = link.Pushes.Dequeue();
				else link.Token = false;
			}
			if (next != null) send(link.Sink, PacketType.Request, next.Request.WriteThrough);
			else send(link.Sink, PacketType.Token, null);
		}

		private static Push enqueue(Link link, Request request)
		{
			Push push = new Push();
			push.Request = request;
			lock (link.Pushes) link.Pushes.Enqueue(push);
			return push;
		}

		private void receiveDatagrams(UdpClient socket)
		{
			while (true)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] datagram;
				try
				{
					datagram = socket.Receive(ref from);
				}
				catch (Exception)
				{
					if (socket.Client == null || udp != socket) return;
					continue;
				}
				try
				{
					byte[] body;
					if (receive(new PacketSource(), new MemoryStream(datagram), out body) != PacketType.UdpRequest) continue;
					// Unconnected requests start with the GUID of the device they are meant for, or -1.
					long guid = new PacketReader(new MemoryStream(body)).ReadInt64();
					if (guid != Device.BroadcastGUID && guid != this.guid) continue;
					Response response = handle(new MemoryStream(body, 8, body.Length - 8), null);
					PacketSink sink = new PacketSink();
					IPEndPoint to = from;
					sink.BlockCompleted += delegate(object sender, BlockIOEventArgs args)
					{
						MemoryStream block = new MemoryStream();
						args.Block.WriteTo(block);
						socket.Send(block.ToArray(), (int)block.Length, to);
					};
					send(sink, PacketType.UdpResponse, delegate(BinaryWriter writer)
					{
						writer.Write(this.guid);
						response.WriteThrough(writer);
					});
				}
				catch (Exception e)
				{
					Trace.TraceWarning("Stand-in dropped a datagram: {0}", e.Message);
				}
			}
		}

		/// <summary>Reads blocks until one packet is complete, and returns its type and its body.</summary>
		private static byte receive(PacketSource source, Stream input, out byte[] body)
		{
			while (true)
			{
				CaltatraBlock block = CaltatraBlock.FromStream(input);
				block.Seek(4, SeekOrigin.Begin);
				int flags = block.ReadByte();
				source.HandleBlock(source, new BlockIOEventArgs(block));
				// The last block of a packet has no BlockFollows flag (0x02).
				if ((flags & 0x02) == 0) break;
			}
			PacketDataStream packet = source.BeginPacket();
			int type = packet.ReadByte();
			MemoryStream data = new MemoryStream();
			byte[] buffer = new byte[0x10000];
			try
			{
				int count;
				while ((count = packet.Read(buffer, 0, buffer.Length)) > 0) data.Write(buffer, 0, count);
			}
			catch (EndOfStreamException)
			{
				// The end of the packet.
			}
			packet.Close();
			body = data.ToArray();
			return (byte)type;
		}

		private static void send(PacketSink sink, PacketType type, Action<BinaryWriter> body)
		{
			lock (sink)
			{
				PacketDataStream packet = sink.BeginPacket();
				packet.WriteByte(type);
				if (body != null) body(new PacketWriter(packet));
				packet.Close();
			}
		}

		#endregion links and packets

		private readonly object gate = new object();
		private readonly List<Link> links = new List<Link>();
		private readonly string folder;
		private string deviceName = "Sensor stand-in";
		private int firmwareVersion = 0x010900;
		private int requiredGuiVersion = 0x01000000;
		private long guid = 0x5EA50000057005L;
		private Link session;
		private TcpListener listener;
		private UdpClient udp;
	}
}
