/*
 * Sends and receives typed packets over a target device. Outgoing packets are written into a
 * PacketSink, whose completed blocks go to a BlockTransmitter on the device channel. Incoming
 * blocks are read by a BlockReceiver on a background thread and handed to a PacketSource, from
 * which input packets are read. Open wires both block ends to the target's channel and starts that
 * thread; Close stops the thread and closes the device. Errors from the receiver and the
 * transmitter are forwarded through IOError.
 */
using System;
using System.Diagnostics;
using System.Threading;

using Foundation;
using Foundation.IO;
using Foundation.IO.Ports;
using Foundation.Threading;

using Sensor.Properties;

namespace Sensor.IO
{
	public class PacketIO : IDisposable
	{
		#region public and protected static members
		/// <summary>
		/// Milliseconds, given to the source and the sink as their timeouts.
		/// </summary>
		public static readonly int DefaultPacketReadTimeout = 30000;
		public static readonly int DefaultPacketWriteTimeout = 30000;
		#endregion public and protected static members

        #region Events and delegates
        public event IOErrorEventHandler IOError;
        #endregion Events and delegates

		#region constructors

		public PacketIO()
		{
			this.receiver = new BlockReceiver();
			this.transmitter = new BlockTransmitter();
			
			this.source = new PacketSource();
			this.sink = new PacketSink();
			source.Timeout = DefaultPacketReadTimeout;		
			sink.Timeout = DefaultPacketWriteTimeout;

			// These two subscriptions link the packet layer to the block layer in each direction.
			sink.BlockCompleted += new BlockIOEventHandler(transmitter.HandleBlock);
			receiver.BlockReceived += new BlockIOEventHandler(source.HandleBlock);
            receiver.IOError += new IOErrorEventHandler(handleFatalIOError);
            // The transmitter reports a failed write through its event instead of throwing.
            transmitter.IOError += new IOErrorEventHandler(handleFatalIOError);
		}
		#endregion constructors

        #region destructor
        ~PacketIO()
        {
            // The finalizer passes false, so managed cleanup and Close run only on an explicit
            // Dispose.
            Dispose(false);
        }
        #endregion
		#region properties
		/// <summary>
		/// The target can only be changed while closed, because Open binds the receiver and
		/// transmitter to its channel.
		/// </summary>
		public Device Target
		{
			get { return this.target; }
			set
			{
				if (IsOpen)
				{
					throw new System.InvalidOperationException(Resources.ErrorCanNotSwitchTargetDeviceWhileOpen);
				}
				this.target = value;
			}
		}

		public bool IsOpen
		{
			get
			{
				// Without a target, the object counts as closed.
				if (Target == null) return false;
				return Target.IsOpen;
			} // get
		}
		public virtual System.Threading.WaitHandle InputDataAvailableWaitHandle
		{
			get { return source.BlockAvailableWaitHandle; }
		}
		#endregion properties

		#region public members
		public virtual Packet OpenOutputPacket(PacketType type)
		{
			VerifyOpen();

			PacketDataStream stream = sink.BeginPacket();
			// The first byte of every outgoing packet is its type, which OpenInputPacket reads
			// back as the first byte of an incoming one.
			stream.WriteByte((byte)type);
			return new Packet(type, stream);
		}
		
		public virtual Packet OpenInputPacket()
		{
			VerifyOpen();

			PacketDataStream stream = source.BeginPacket();
			return new Packet((PacketType)(byte)stream.ReadByte(), stream);
		} // OpenInputPacket

		public virtual void ClosePacket(Packet closing)
		{
			if (closing == null) throw new ArgumentNullException("closing");
			VerifyOpen();
			// Closing the packet's stream is what ends the packet; this method adds only the null
			// and open checks.
			closing.DataStream.Close();
		}// ClosePacket
		
        /// <summary>
        /// Opens the target device and starts the receiver thread.
        /// </summary>
		public virtual void Open()
		{
			if (Target == null)
			{
				throw new System.InvalidOperationException(Resources.ErrorNoTargetDeviceToOpen);
			}

			// An already open device is reused; only the wiring and the receiver thread are set up
			// again.
			if (!Target.IsOpen)
			{
				// Open target device
				try
				{
					PacketTrace.Source.TraceEvent(TraceEventType.Information, (int)PacketTrace.EventID.OpenTarget, "Opening target device: {0}.", Target);
					Target.Open();
				}
				catch (Exception ex)
				{
					// Any opening error is wrapped in an IOException that carries the device and
					// the original message.
					throw new System.IO.IOException(string.Format(Resources.ErrorCanNotOpenDevice, Target, ex.Message), ex);
				}
			}

			// "wire" blocks and device together

			receiver.Target = target.Channel;
			transmitter.Target = target.Channel;
			
			// start read/write thread
			if (receiverThread == null || ! receiverThread.IsAlive)
			{
                // A new receiver thread is created only when none exists or the previous one has
                // ended, so a second Open does not start a second receiver. As a background
                // thread, it does not keep the process alive.
                receiverThread = CustomizedThread.Create(new ThreadStart(receiver.Run));
				receiverThread.Name = Resources.BlockReceiverThreadName;
				receiverThread.IsBackground = true;

				receiverThread.Start();
				PacketTrace.Source.TraceEvent(TraceEventType.Information, (int)PacketTrace.EventID.StartReceiver, "Receiver started in thread: {0}.", receiverThread);
			}

		}// Open

        /// <summary>
        /// Closes the target device (if open) and the receiver thread when it is running.
        /// </summary>
        public virtual void Close()
		{
			// Signal communication thread to wind down
			if (receiverThread != null && receiverThread.IsAlive)
			{
				// The shutdown flag is set before the device is closed, so the receiver sees it
				// when its read ends.
				receiver.ShouldShutDown = true;
				// Closing the device first ends a read that waits without time-out, so the
				// receiver stops by itself instead of being aborted.
				if (Target != null)
				{
					Target.Close();
				}
				PacketTrace.Source.TraceEvent(TraceEventType.Information, (int)PacketTrace.EventID.WaitForReceiver, "Waiting for shutdown of receiver thread: {0}.", receiverThread);
				// Waits up to one second. A receiver still running after that is aborted, and its
				// flags are reset so that a later Open starts from a clean state.
				receiverThread.Join(1000);
				if (receiver.IsRunning)
				{
					receiverThread.Abort();
					receiver.ShouldShutDown = false;
					receiver.IsRunning = false;
				}
				PacketTrace.Source.TraceEvent(TraceEventType.Information, (int)PacketTrace.EventID.ReceiverStopped, "Stopped receiver thread: {0}.", receiverThread);
			} // if communicationthread

			// The device is closed in every case, including when no receiver thread was running.
			if (Target != null)
			{
				// Close target device
				Target.Close();
			}
		}// Close

		protected virtual void VerifyOpen()
		{
			// Throws ObjectDisposedException when the target is not open, so packet calls on a
			// closed PacketIO fail before they touch the sink or the source.
			if (!Target.IsOpen)
			{
                throw new ObjectDisposedException(this.ToString());
			}// if not is open
		}// VerifyOpen
		#endregion public members

		#region protected and internal members
		/// <summary>
		/// Closes the connection and detaches the packet layer from the block layer. The detach
		/// uses new delegates, which C# matches by target and method, so the handlers added in the
		/// constructor are removed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
            if (disposing)
            {
                Close();

                // Dispose managed resources
                if (receiver != null)
                {
                    receiver.BlockReceived -= new BlockIOEventHandler(source.HandleBlock);
                    receiver = null;
                }
                if (transmitter != null)
                {
                    sink.BlockCompleted -= new BlockIOEventHandler(transmitter.HandleBlock);
                    transmitter = null;
                }
                // Suppressing finalization here means the finalizer does not run after an explicit
                // Dispose.
                GC.SuppressFinalize(this);
            }
		}

		/// <summary>
		/// As an explicit interface implementation, Dispose is reached only through an IDisposable
		/// reference or a using statement.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
		}

        /// <summary>
        /// The original sender is passed on, so handlers see the receiver or the transmitter rather
        /// than this object.
        /// </summary>
        private void handleFatalIOError(object sender, IOErrorEventArgs args)
        {
            if (IOError != null)
                IOError(sender, args);
        }
		#endregion protected and internal members

        #region fields
		private PacketSink sink;
		private PacketSource source;
		private BlockTransmitter transmitter;
		private BlockReceiver receiver;
		private Device target;
		/// <summary>
		/// Runs receiver.Run and is null until the first Open.
		/// </summary>
		private System.Threading.Thread receiverThread;
        #endregion fields
    }
}
