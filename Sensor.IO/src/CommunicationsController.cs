using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Foundation.IO.Ports;
using Foundation.Threading;

using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.IO
{
	/// <summary>
	/// A session with a sensor over a connected transport: opens the target device, negotiates the
	/// protocol version, and executes requests one at a time on its processing thread while this
	/// side holds the token. When idle and not locked it passes the token to the sensor, answers
	/// the requests the sensor sends meanwhile through <see cref="RemoteRequest"/>, and works on
	/// once the sensor has returned the token.
	/// </summary>
	public class CommunicationsController : Component, ICommunicationsInterface
	{
		#region startup

		static CommunicationsController()
		{
			// Both registries are empty until loaded, and every response and property value is
			// built from them.
			RequestFactory.LoadAvailableRequests();
			ValueFactory.LoadAvailableTypes();
		}

		public CommunicationsController()
			: this(null)
		{
		}

		public CommunicationsController(IContainer container)
		{
			if (container != null)
			{
				container.Add(this);
			}

			InitializeComponent();
		}

		#endregion startup

		#region events

		public event EventHandler ModeChange;

		public event RequestEventHandler RemoteRequest;

		public event AsyncRequestCompletedEventHandler ExecuteCompleted;

		/// <summary>
		/// Occurs once when the link to the sensor fails while open; raised on a pool thread.
		/// </summary>
		public event IOErrorEventHandler IOError;

		#endregion events

		#region properties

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

		/// <summary>
		/// The read time-out of the target's channel in milliseconds, set when opening.
		/// </summary>
		public int ReadTimeout
		{
			get { return readTimeout; }
			set { readTimeout = value; }
		}

		/// <summary>
		/// The write time-out of the target's channel in milliseconds, set when opening.
		/// </summary>
		public int WriteTimeout
		{
			get { return writeTimeout; }
			set { writeTimeout = value; }
		}

		/// <summary>
		/// While set, the token stays here, so the sensor can not send requests in between.
		/// </summary>
		public bool MasterLock
		{
			get { return tokenController.TokenLocked; }
			set { tokenController.TokenLocked = value; }
		}

		public bool IsOpen
		{
			get { return mode != CommunicationsMode.Disconnected; }
		}

		public bool IsConnected
		{
			get { return mode == CommunicationsMode.Master; }
		}

		public CommunicationsMode Mode
		{
			get { return mode; }
		}

		#endregion properties

		#region public members

		/// <summary>
		/// Opens the target device, starts the processing thread and connects with the highest
		/// protocol version that both sides support.
		/// </summary>
		public void Open()
		{
			if (target == null)
			{
				throw new InvalidOperationException(Resources.NoTargetDevice);
			}

			packetIO = new PacketIO();
			packetIO.Target = target;
			packetIO.IOError += packetIO_IOError;
			try
			{
				packetIO.Open();
				target.Channel.ReadTimeout = readTimeout;
				target.Channel.WriteTimeout = writeTimeout;
			}
			catch (Exception e)
			{
				closeLink();
				throw new IOException(Resources.CommunicationsOpenFailed, e);
			}

			requestQueue = new RequestQueue();
			stopEvent.Reset();
			linkFailed = false;
			closing = false;
			processing = true;
			tokenController.Enabled = true;
			tokenController.Reset(true);
			setMode(CommunicationsMode.Master);

			processingThread = CustomizedThread.Create(new ThreadStart(process));
			processingThread.Name = Resources.CommunicationsProcessingThreadName;
			processingThread.IsBackground = true;
			processingThread.Start();

			try
			{
				connect();
			}
			catch
			{
				closing = true;
				closeLink();
				throw;
			}
			keepAliveController.Enabled = true;
		}

		/// <summary>
		/// Disconnects from the sensor if the link is still up, and closes the target device.
		/// </summary>
		public void Close()
		{
			if (packetIO == null)
			{
				return;
			}

			keepAliveController.Enabled = false;
			// From here on a failing link is the expected end, not an error.
			closing = true;
			if (!linkFailed)
			{
				try
				{
					ControlTrace.Source.TraceEvent(TraceEventType.Information, (int)ControlTrace.SourceEvent.Disconnect, "Disconnecting from: {0}", target);
					perform(new DisconnectRequest(), PacketIO.DefaultPacketReadTimeout);
				}
				catch (Exception e)
				{
					ControlTrace.Source.TraceEvent(TraceEventType.Warning, (int)ControlTrace.SourceEvent.Disconnect, "Disconnect failed: {0}", e);
				}
			}
			closeLink();
		}

		/// <summary>
		/// Sends the request when this side holds the token and returns the sensor's response.
		/// </summary>
		/// <exception cref="RequestExecutionFailedException">The request could not be performed.</exception>
		public Response Execute(Request command)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException(Resources.CommunicationsNotOpen);
			}
			return perform(command, Timeout.Infinite);
		}

		public void ExecuteAsync(Request request, object userState)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException(Resources.CommunicationsNotOpen);
			}

			enqueue(request, delegate(IAsyncResult result)
			{
				Foundation.OperationResult<Response> operation = (Foundation.OperationResult<Response>)result;
				if (ExecuteCompleted != null)
				{
					ExecuteCompleted(this, new AsyncRequestCompletedEventArgs(operation.ActualResult, operation.Error, false, userState));
				}
			});
		}

		#endregion public members

		#region shared with UnconnectedCommunicationsController

		/// <summary>
		/// Writes the request, or with null an empty packet, as one packet of the given type.
		/// </summary>
		internal static void Send(PacketIO io, PacketType type, Request request)
		{
			Packet packet = io.OpenOutputPacket(type);
			try
			{
				if (request != null)
				{
					request.WriteThrough(packet.Writer);
				}
			}
			finally
			{
				io.ClosePacket(packet);
			}
		}

		/// <summary>
		/// Waits for the next input packet and opens it.
		/// </summary>
		/// <exception cref="TimeoutException">No packet arrived within the time-out.</exception>
		/// <exception cref="IOException">The stop event was set.</exception>
		internal static Packet Receive(PacketIO io, WaitHandle stop, int timeout)
		{
			int index = WaitHandle.WaitAny(new WaitHandle[] { stop, io.InputDataAvailableWaitHandle }, timeout, false);
			if (index == WaitHandle.WaitTimeout)
			{
				throw new TimeoutException(string.Format(Resources.ErrorNoInputBlockWithinTimeout, timeout, null));
			}
			if (index == 0)
			{
				throw new IOException(Resources.CommunicationsNotOpen);
			}
			return io.OpenInputPacket();
		}

		/// <summary>
		/// Sends the request and returns the first packet of the response type read as its
		/// response; other packets go to the handler (or are dropped without one).
		/// </summary>
		internal static Response Transact(PacketIO io, WaitHandle stop, Request request, PacketType requestType, PacketType responseType, Action<Packet> otherPacket)
		{
			Send(io, requestType, request);

			int timeout = request.ResponseTimeout > 0 ? request.ResponseTimeout : PacketIO.DefaultPacketReadTimeout;
			while (true)
			{
				Packet packet = Receive(io, stop, timeout);
				try
				{
					if (packet.Type == responseType)
					{
						return request.ReadResponseThrough(packet.Reader);
					}
					if (otherPacket != null)
					{
						otherPacket(packet);
					}
				}
				finally
				{
					io.ClosePacket(packet);
				}
			}
		}

		#endregion shared with UnconnectedCommunicationsController

		#region processing

		private void connect()
		{
			ControlTrace.Source.TraceEvent(TraceEventType.Information, (int)ControlTrace.SourceEvent.Connect, "Connecting to: {0}", target);
			Response response = perform(new ConnectRequest(), Timeout.Infinite);
			ConnectResponse connectResponse = response as ConnectResponse;

			if (connectResponse == null || !response.IsDataValid)
			{
				throw new IOException(string.Format(Resources.InvalidOperationResult, response.Status));
			}
			if (connectResponse.ErrorCode == (short)ConnectResponse.ErrorCodes.InvalidVersion)
			{
				throw new IOException(Resources.InvalidProtocolVersion);
			}
			if (connectResponse.ErrorCode == (short)ConnectResponse.ErrorCodes.AllreadyConnected)
			{
				throw new IOException(Resources.AllreadyConnected);
			}
			if (connectResponse.ErrorCode != (short)ConnectResponse.ErrorCodes.Ok)
			{
				throw new IOException(Resources.ConnectionRejected);
			}
			if (connectResponse.SelectedProtocolVersion < ConnectRequest.MinimumProtocolVersion ||
				connectResponse.SelectedProtocolVersion > ConnectRequest.MaximumProtocolVersion)
			{
				throw new IOException(string.Format(Resources.ProtocolVersionNotSupported, connectResponse.SelectedProtocolVersion));
			}
		}

		private AsyncRequestOperation enqueue(Request request, AsyncCallback callback)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			AsyncRequestOperation operation = new AsyncRequestOperation(request, null, callback);
			lock (syncRoot)
			{
				// Once the processing thread has ended nothing would complete the operation.
				if (!processing)
				{
					throw new InvalidOperationException(Resources.CommunicationsNotOpen);
				}
				requestQueue.Enqueue(operation);
			}
			return operation;
		}

		private Response perform(Request request, int timeout)
		{
			AsyncRequestOperation operation = enqueue(request, null);
			if (!operation.AsyncWaitHandle.WaitOne(timeout, false))
			{
				throw new TimeoutException(string.Format(Resources.ErrorNoInputBlockWithinTimeout, timeout, null));
			}
			if (operation.Error != null)
			{
				throw new RequestExecutionFailedException(operation.Error.Message, operation.Error);
			}
			return operation.Result;
		}

		/// <summary>
		/// The processing thread: handles the packets of the sensor, performs the queued requests
		/// while the token is here, and sends the token and keep-alives when they are due.
		/// </summary>
		private void process()
		{
			List<WaitHandle> handles = new List<WaitHandle>();
			try
			{
				while (true)
				{
					handles.Clear();
					handles.Add(stopEvent);
					handles.Add(packetIO.InputDataAvailableWaitHandle);
					handles.Add(releaseEvent);
					handles.Add(keepAliveEvent);
					// Requests wait while the sensor holds the token.
					if (tokenController.TokenAvailable)
					{
						handles.Insert(2, requestQueue.RequestReadyWaitHandle);
					}

					WaitHandle signalled = handles[WaitHandle.WaitAny(handles.ToArray())];
					if (signalled == stopEvent)
					{
						break;
					}
					else if (signalled == packetIO.InputDataAvailableWaitHandle)
					{
						Packet packet = packetIO.OpenInputPacket();
						try
						{
							handlePacket(packet);
						}
						finally
						{
							packetIO.ClosePacket(packet);
						}
					}
					else if (signalled == releaseEvent)
					{
						if (tokenController.NeedsRelease && requestQueue.Count == 0)
						{
							tokenController.TokenWasReleased();
							setMode(CommunicationsMode.Slave);
							send(PacketType.Token, null);
						}
						else
						{
							// Locked or busy meanwhile: the token is released after the next idle
							// period instead.
							tokenController.Reset();
						}
					}
					else if (signalled == keepAliveEvent)
					{
						send(PacketType.KeepAlive, null);
					}
					else
					{
						performQueued(requestQueue.Dequeue());
					}
				}
			}
			catch (Exception e)
			{
				linkFailedWith(e);
			}
			finally
			{
				lock (syncRoot)
				{
					processing = false;
				}
				while (requestQueue.Count > 0)
				{
					requestQueue.Dequeue().Complete(null, new IOException(Resources.CommunicationsNotOpen));
				}
			}
		}

		private void performQueued(AsyncRequestOperation operation)
		{
			Response response = null;
			Exception error = null;
			try
			{
				response = Transact(packetIO, stopEvent, operation.Request, PacketType.Request, PacketType.Response, handlePacket);
				keepAliveController.RestartIdleTimer();
			}
			catch (Exception e)
			{
				error = e;
			}
			// The token is kept for another idle period after each request.
			tokenController.Reset();
			operation.Complete(response, error);
		}

		private void handlePacket(Packet packet)
		{
			if (packet.Type == PacketType.Token)
			{
				tokenController.TokenHasArrived();
				setMode(CommunicationsMode.Master);
			}
			else if (packet.Type == PacketType.KeepAlive)
			{
				tokenController.HeartBeat();
			}
			else if (packet.Type == PacketType.Request)
			{
				answer(Request.ReadThrough(packet.Reader));
			}
			// Any other packet is dropped when it is closed.
		}

		/// <summary>
		/// Hands a request of the sensor to the RemoteRequest handler and sends back its response.
		/// </summary>
		private void answer(Request request)
		{
			ControlTrace.Source.TraceEvent(TraceEventType.Information, (int)ControlTrace.SourceEvent.RemoteRequest, "Remote request: {0}", request);
			RequestEventArgs args = new RequestEventArgs(request);
			try
			{
				if (RemoteRequest != null)
				{
					RemoteRequest(this, args);
				}
			}
			catch (Exception e)
			{
				ControlTrace.Source.TraceEvent(TraceEventType.Error, (int)ControlTrace.SourceEvent.RemoteRequest, "Remote request failed: {0}", e);
				args.Error = e;
			}

			Response response = args.Response;
			if (response == null || args.Error != null)
			{
				response = new FatalErrorResponse((short)Response.CommonStatus.InternalError, request);
			}

			Packet packet = packetIO.OpenOutputPacket(PacketType.Response);
			try
			{
				response.WriteThrough(packet.Writer);
			}
			finally
			{
				packetIO.ClosePacket(packet);
			}
			keepAliveController.RestartIdleTimer();
		}

		private void send(PacketType type, Request request)
		{
			Send(packetIO, type, request);
			keepAliveController.RestartIdleTimer();
		}

		private void setMode(CommunicationsMode value)
		{
			if (mode == value)
			{
				return;
			}
			mode = value;
			if (ModeChange != null)
			{
				ModeChange(this, EventArgs.Empty);
			}
		}

		private void packetIO_IOError(object sender, IOErrorEventArgs args)
		{
			linkFailedWith(args.Reason);
		}

		/// <summary>
		/// Stops the processing and raises IOError once, unless this side is closing.
		/// </summary>
		private void linkFailedWith(Exception reason)
		{
			lock (syncRoot)
			{
				if (closing || linkFailed)
				{
					return;
				}
				linkFailed = true;
			}

			ControlTrace.Source.TraceEvent(TraceEventType.Error, (int)ControlTrace.SourceEvent.LinkFailed, "Link to {0} failed: {1}", target, reason);
			stopEvent.Set();
			setMode(CommunicationsMode.Disconnected);

			// Raised on a pool thread, so a handler that closes this controller does not wait for
			// the thread that reported the failure.
			IOErrorEventArgs args = new IOErrorEventArgs(reason);
			ThreadPool.QueueUserWorkItem(delegate
			{
				if (IOError != null)
				{
					IOError(this, args);
				}
			});
		}

		private void closeLink()
		{
			keepAliveController.Enabled = false;
			tokenController.Enabled = false;
			stopEvent.Set();
			if (processingThread != null && processingThread != Thread.CurrentThread)
			{
				processingThread.Join();
			}
			processingThread = null;

			packetIO.IOError -= packetIO_IOError;
			((IDisposable)packetIO).Dispose();
			packetIO = null;
			if (requestQueue != null)
			{
				requestQueue.Dispose();
				requestQueue = null;
			}
			setMode(CommunicationsMode.Disconnected);
		}

		#endregion processing

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tokenController = new Sensor.IO.TokenController(this.components);
			this.keepAliveController = new Sensor.IO.KeepAliveController(this.components);
			this.tokenController.Enabled = false;
			this.tokenController.ReleaseToken += delegate { releaseEvent.Set(); };
			this.keepAliveController.SendKeepAlive += delegate { keepAliveEvent.Set(); };
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region fields

		private IContainer components;
		private TokenController tokenController;
		private KeepAliveController keepAliveController;

		private Device target;
		private int readTimeout = Timeout.Infinite;
		private int writeTimeout = Timeout.Infinite;
		private PacketIO packetIO;
		private RequestQueue requestQueue;
		private Thread processingThread;
		private volatile CommunicationsMode mode = CommunicationsMode.Disconnected;
		private bool processing;
		private volatile bool linkFailed;
		private volatile bool closing;

		private readonly object syncRoot = new object();
		private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
		private readonly AutoResetEvent releaseEvent = new AutoResetEvent(false);
		private readonly AutoResetEvent keepAliveEvent = new AutoResetEvent(false);

		#endregion fields
	}
}
