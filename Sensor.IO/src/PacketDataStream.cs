using System;
using System.IO;

using Sensor.Properties;

namespace Sensor.IO
{
	/// <summary>
	/// The payload of one packet as a stream: an output stream writes through a PacketSink, an
	/// input stream reads through a PacketSource. Closing the stream completes the packet.
	/// </summary>
	public class PacketDataStream : Stream
	{
		public PacketDataStream(PacketSink sink)
		{
			if (sink == null) throw new ArgumentNullException("sink");
			this.sink = sink;
		}

		public PacketDataStream(PacketSource source)
		{
			if (source == null) throw new ArgumentNullException("source");
			this.source = source;
		}

		public override bool CanRead
		{
			get { return source != null; }
		}

		public override bool CanWrite
		{
			get { return sink != null; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(Resources.ErrorCanNotSeek); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(Resources.ErrorCanNotSeek); }
			set { throw new NotSupportedException(Resources.ErrorCanNotSeek); }
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException(Resources.ErrorCanNotSeek);
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException(Resources.ErrorCanNotSeek);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (source == null) throw new NotSupportedException(Resources.ErrorOutputStreamCanNotRead);
			return source.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (sink == null) throw new NotSupportedException(Resources.ErrorInputStreamCanNotWrite);
			sink.Write(buffer, offset, count);
		}

		public override void Flush()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Completes the packet once; a later packet of the same sink or source is not touched.
			if (disposing && !completed)
			{
				completed = true;
				if (sink != null) sink.CompletePacket();
				else source.CompletePacket();
			}
			base.Dispose(disposing);
		}

		private PacketSink sink;
		private PacketSource source;
		private bool completed;
	}
}
