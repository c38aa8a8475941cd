using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Foundation.IO;
using Foundation.IO.Ports;

namespace Foundation.Net
{
   /// <summary>
   /// A communication channel that encapsulates UDP sockets.
   /// </summary>
   internal class UdpSocketChannel : Channel
   {
      #region Constants
      public static readonly int NoDataAvailableWaitTime = 10;
      #endregion

      #region Private fields
      UdpClient client;
      long writtenBytesCount;
      long readBytesCount;
      ClientConfiguration config;

      List<byte> internalBuffer = new List<byte>();
      #endregion

      /// <summary>
      /// Initializes a new instance of the <see cref="UdpSocketChannel"/> class.
      /// </summary>
      /// <param name="socketDevice"><see cref="Device"/> to connect.</param>
      public UdpSocketChannel(Device socketDevice)
         : base(socketDevice)
      {
         this.writtenBytesCount = 0;
         this.readBytesCount = 0;

         // Binding to port 0 on the given interface address lets the system pick a free local port
         // while fixing the outgoing interface.
         if (socketDevice.InterfaceAddress == null)
            this.client = new UdpClient();
         else
            this.client = new UdpClient(new IPEndPoint(socketDevice.InterfaceAddress, 0));
         this.config = new ClientConfiguration(socketDevice.ConnectionParameters);
         
         // A server equal to the broadcast address string selects broadcast mode: the socket stays
         // unconnected and Write addresses each datagram to the broadcast endpoint on the
         // configured port.
         if (this.config.Server != IPAddress.Broadcast.ToString())
         {
            client.Connect(this.config.Server, this.config.Port);

            Transport.TraceOpen(string.Format("Connection to {0} open.", client.Client.RemoteEndPoint));
         }
         else
            client.EnableBroadcast = true;
      }

      #region Overriden (Channel)

      /// <summary>
      /// Gets or sets a value, in milliseconds, that determines how long 
      /// the channel will wait when no data is available for reading operations.
      /// </summary>
      public override int ReadTimeout
      {
         get { return base.ReadTimeout; }
         set { base.ReadTimeout = value; }
      }

      /// <summary>
      /// Gets or sets a value, in milliseconds, that determines how long 
      /// the channel will wait when no free space is available for new writing operations.
      /// </summary>
      public override int WriteTimeout
      {
         get { return base.WriteTimeout; }
         set { base.WriteTimeout = value; }
      }

      /// <summary>
      /// Gets the number of bytes written sincce last time the governing Transport has been opened.
      /// </summary>
      public override Int64 WrittenBytesCount
      {
         get { return this.writtenBytesCount; }
      }

      /// <summary>
      /// Gets the number of bytes read sincce last time the governing Transport has been opened.
      /// </summary>
      public override Int64 ReadBytesCount
      {
         get { return this.readBytesCount; }
      }

      /// <summary>
      /// Writes a sequence of bytes to the channel, and returns the actual number
      /// of bytes written to the channe.
      /// </summary>
      /// <param name="buffer">The buffer where read bytes are copied to.</param>
      /// <param name="offset">The offset in <paramref name="buffer"/>, from which
      /// bytes are copied.</param>
      /// <param name="count">The numbuer of bytes to write.</param>
      /// <returns>The actual number of bytes writtent to the channel.</returns>
      public override Int32 PartialWrite(Byte[] buffer, int offset, int count)
      {
         // Writes are always whole datagrams through Write; partial writes are never offered.
         throw new NotSupportedException();
      }

      /// <summary>
      /// Clears the specified buffer.
      /// </summary>
      public override void Flush()
      {
         if (client == null)
            throw new ObjectDisposedException("UdpClient");

         // Every queued datagram is received and dropped, then the carried-over bytes are cleared,
         // so the next Read only sees data arriving after the flush.
         while (client.Available > 0)
         {
            //Discard pending datagrams.
            IPEndPoint sender = null;

            client.Receive(ref sender);
         }
         this.internalBuffer.Clear();
      }

      /// <summary>
      /// Reads a sequence of bytes from the channel, and advances the position within the channel by the 
      /// number of bytes read.
      /// </summary>
      /// <param name="buffer">The buffer where read bytes are copied to.</param>
      /// <param name="offset">The offset in <paramref name="buffer"/>, from which
      /// bytes are copied.</param>
      /// <param name="count">The maximum number of bytes expected to read.</param>
      /// <returns>Actual number of bytes read.</returns>
      public override int Read(byte[] buffer, int offset, int count)
      {
         if (client == null)
            throw new ObjectDisposedException("UdpClient");

         int ret = 0;

         IPEndPoint sender = null;

         // UDP delivers whole datagrams, so received bytes pile up in internalBuffer until at
         // least count bytes are held; surplus bytes stay queued for the next Read.
         while(internalBuffer.Count<count)
         {
            if (client.Available == 0)
                WaitForData();
            // Availability is checked again after waiting, so a timeout surfaces as
            // TimeoutException rather than a blocking Receive.
            if (client.Available == 0)
               throw new TimeoutException();

            byte[] data = client.Receive(ref sender);

            internalBuffer.AddRange(data);
         }
         
         
         // This step always returns exactly count bytes, never fewer, and the leftovers are
         // removed so the next Read starts at the first unread byte.
         internalBuffer.CopyTo(0, buffer, offset, count);
         internalBuffer.RemoveRange(0, count);
         ret = count;
         this.readBytesCount += ret;

         if (ret > 0)
            Transport.TraceRead(buffer, offset, ret);

         return ret;
      }

      /// <summary>
      /// Writes a sequence of bytes to the channel.
      /// </summary>
      /// <param name="buffer">The buffer where bytes to write are copied from.</param>
      /// <param name="offset">The offset in <paramref name="buffer"/>, from which
      /// bytes are copied.</param>
      /// <param name="count">The number of bytes to write.</param>
      public override void Write(byte[] buffer, int offset, int count)
      {
         if (client == null)
            throw new ObjectDisposedException("UdpClient");

         // A connected socket sends to its fixed remote endpoint, so the caller's buffer and
         // offset are used directly without copying.
         if (this.config.Server != IPAddress.Broadcast.ToString())
            client.Client.Send(buffer, offset, count, SocketFlags.None);
         else
         {
            // UdpClient.Send has no offset parameter, so the requested slice is copied into its
            // own array before sending.
            byte[] sendBuffer = new byte[count];
            Array.Copy(buffer, offset, sendBuffer, 0, count);
            client.Send(sendBuffer, count, new IPEndPoint(IPAddress.Broadcast, this.config.Port));
         }

         this.writtenBytesCount += count;
         Transport.TraceWrite(buffer, offset, count);
      }

      /// <summary>
      /// Closes the channel releasing any native resources.
      /// </summary>
      public override void Close()
      {
         if (!this.IsDisposed)
         {
            // Both modes close the client and clear the reference here; only the connected
            // case traces the closed connection.
            if (this.config.Server != IPAddress.Broadcast.ToString())
            {
                // The remote endpoint text is captured before Close, because the socket can no
                // longer be queried once it is closed.
                string endPoint = client.Client.RemoteEndPoint.ToString();

                client.Close();
                client = null;

                Transport.TraceClose(string.Format("Connection to {0} closed.", endPoint));
            }
            else
            {
                client.Close();
                client = null;
            }
         }

         base.Close();
      }

      #endregion

      /// <summary>
      /// Wait until there is data available for reading.
      /// </summary>
      protected virtual void WaitForData()
      {
         int sleepTime;
         // Environment.TickCount is a signed int that wraps around about every 24.9 days;
         // computing the deadline and the remaining time by subtraction keeps the difference right
         // across the wrap as long as ReadTimeout is well below that span.
         int endTicks  = Environment.TickCount + this.ReadTimeout;
         int remaining = this.ReadTimeout;

         // Returns as soon as a datagram is queued, or once the timeout has run out; with
         // Timeout.Infinite it polls every NoDataAvailableWaitTime milliseconds until data
         // arrives.
         while (client.Available == 0
                && (remaining > 0 || this.ReadTimeout == Timeout.Infinite))
         {
            if (this.ReadTimeout == Timeout.Infinite)
               sleepTime = UdpSocketChannel.NoDataAvailableWaitTime;
            else
               sleepTime = Math.Min(UdpSocketChannel.NoDataAvailableWaitTime, remaining);

            System.Threading.Thread.Sleep(sleepTime);

            if (this.ReadTimeout != Timeout.Infinite)
               remaining = endTicks - Environment.TickCount;
         }
      }
   }
}
