/*
 * Wraps a TcpClient as the Channel for one device. The constructor connects at once, turns off
 * Nagle, sets keep-alive and sets a 64 KiB receive buffer. Read and Write pass straight to the
 * NetworkStream, tracing the data and adding to the byte counters. Close traces the endpoint and
 * nulls the client, after which Read, Write and Flush throw ObjectDisposedException.
 */
using System;
using System.Net.Sockets;
using Foundation.IO;
using Foundation.IO.Ports;

namespace Foundation.Net
{
 	class TcpSocketChannel : Channel
	{
		private TcpClient client;
        private long writtenBytesCount;
        private long readBytesCount;

		public TcpSocketChannel(Device socketDevice)
			: base(socketDevice)
		{
            writtenBytesCount = 0;
            readBytesCount = 0;

            client = new TcpClient();
            client.NoDelay = true;

            ClientConfiguration configuration = new ClientConfiguration(socketDevice.ConnectionParameters);
            // Blocks until connected, and any failure is thrown out of the constructor.
            client.Connect(configuration.Server, configuration.Port);

            Transport.TraceOpen(String.Format("Connection to {0} open.", client.Client.RemoteEndPoint));
            NetworkStream stream = client.GetStream();
            stream.ReadTimeout = this.ReadTimeout;
            stream.WriteTimeout = this.WriteTimeout;

            // "turn on" keep alive
            // KeepAlive.OnOff.On
            // KeepAlive.On.Interval.1sec
            // KeepAlive.On.TimeOut.1sec
            ulong[] values = new ulong[] { 1, 1000, 1000 };
            // Each value is stored as four little-endian bytes. For example, 1000 (0x3E8) becomes
            // E8 03 00 00, and the three values take 12 bytes.
            byte[] optionValues = new byte[12];
            for (int index = 0; index < values.Length; index++) {
                optionValues[index * 4 + 3] = (byte)((values[index] >> 24) & 0xff);
                optionValues[index * 4 + 2] = (byte)((values[index] >> 16) & 0xff);
                optionValues[index * 4 + 1] = (byte)((values[index] >> 8) & 0xff);
                optionValues[index * 4 + 0] = (byte)((values[index] >> 0) & 0xff);
            }
            // Output buffer for IOControl; its contents are not read.
            byte[] data = BitConverter.GetBytes(0);
            client.Client.IOControl(IOControlCode.KeepAliveValues, optionValues, data);

            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 64 * 1024);
        }

        public override int ReadTimeout
        {
            get
            {
                return base.ReadTimeout;
            }
            set
            {
                base.ReadTimeout = value;

                // Forwarded to the stream only while connected; otherwise only the base value
                // changes.
                if ((client != null) && (client.Connected) && (client.GetStream() != null))
                    client.GetStream().ReadTimeout = value;
            }
        }

        public override int WriteTimeout
        {
            get
            {
                return base.WriteTimeout;
            }
            set
            {
                base.WriteTimeout = value;

                if ((client != null) && (client.GetStream() != null))
                    client.GetStream().WriteTimeout = value;
            }
        }

        public override long WrittenBytesCount
        {
            get { return writtenBytesCount; }
        }

        public override long ReadBytesCount
        {
            get { return readBytesCount; }
        }

        public override int PartialWrite(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void Flush()
        {
            if (client == null) throw new ObjectDisposedException("TcpClient");

            client.GetStream().Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (client == null)
                throw new ObjectDisposedException("TcpClient");

            NetworkStream stream = client.GetStream();
            int toReturn = 0;
            // Set to infinite on every call, so a read waits until data arrives or the connection
            // closes, whatever ReadTimeout holds.
            stream.ReadTimeout = -1;

            // Returns 0 once the peer has closed the connection; nothing is traced then.
            toReturn = stream.Read(buffer, offset, count);

            readBytesCount += toReturn;

            if (toReturn > 0)
                Transport.TraceRead(buffer, offset, toReturn);

            return toReturn;
        }

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (client == null) throw new ObjectDisposedException("TcpClient");

			client.GetStream().Write(buffer, offset, count);
            // Counted only after Write returns, so a failed write adds nothing.
            writtenBytesCount += count;

            Transport.TraceWrite (buffer, offset, count);
		}

		public override void Close()
		{
            // IsDisposed guards against a second Close; the endpoint is captured before the client
            // is closed.
            if (!IsDisposed)
            {
                // get the end point before the closure; a peer that dropped the link has none left
                string endPoint;
                try { endPoint = client.Client.RemoteEndPoint.ToString(); }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { endPoint = "a lost peer"; }

                client.Close();
                client = null;

                Transport.TraceClose(String.Format("Connection to {0} closed.", endPoint));
            }

			// Runs whether or not this call closed the socket.
			base.Close();
		}
	}
}
