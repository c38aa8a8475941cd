using System;
using System.IO;

namespace Foundation.IO.Protocols 
{
	/// <summary>
	/// Block layout: a 2-byte big-endian total size, a command byte, the data, then a 1-byte XOR
	/// checksum. A block is writable until Seal and read-only afterwards.
	/// </summary>
	public class CaltatraBlock : Stream
	{
		#region variables

		public enum Offset {
			Length = 0,
			CommandID = Length + sizeof(Int16),
			Data = CommandID + sizeof(Byte)
		};

		public static readonly Int32 HeaderSize = (int)(Offset.Data);
		/// <summary>
		/// StaticSize is the 3-byte header plus 1 checksum byte, which gives 4.
		/// </summary>
		public static readonly Int32 StaticSize = (HeaderSize + sizeof(Byte));

		/// <summary>
		/// A total of 65535 bytes fits the 16-bit size header, so MaximumDataSize is 65531.
		/// </summary>
		public static readonly Int32 MaximumSize = UInt16.MaxValue;
		public static readonly Int32 MaximumDataSize = (MaximumSize - StaticSize);
	
		/// <summary>
		/// Buffer containing the caltatra block.
		/// </summary>
		private byte[] buffer;

		private bool isSealed;
		private long position;
		private long length;
		private bool disposed;

		#endregion



		#region constructors and static methods

		/// <summary>
		/// read a serialized block from a stream
		/// </summary>
		/// <param name="input">stream containing the serialized block</param>
		/// <returns>constructed and sealed block</returns>
		public static CaltatraBlock FromStream(Stream input)
		{
			if(input == null)
				throw new ArgumentNullException("input");

			byte[] sizeBuffer = new byte[sizeof(UInt16)];
			byte[] rawData;

			int index = 0;
			UInt16 size = 0;

			try
			{
				while(index < sizeof(UInt16))
				{
					int read = input.Read(sizeBuffer, index, sizeof(UInt16) - index);
					if(read <= 0)
						throw new EndOfStreamException();
					index += read;
				}

				size = (UInt16)((((UInt16)sizeBuffer[0]) << 8) | sizeBuffer[1]);

				// Smaller than the 4 fixed bytes cannot hold a block.
				if(size < CaltatraBlock.StaticSize)
					throw new InvalidDataException();

				rawData = new byte[size];
		
				index = sizeof(UInt16);
				while(index < size)
				{
					int read = input.Read(rawData, index, size - index);
					if(read <= 0)
						throw new EndOfStreamException();
					index += read;
				}
	
				// The size bytes were read into sizeBuffer, so they are copied into rawData here.
				rawData[0] = (byte)((size >> 8) & 0xff);
				rawData[1] = (byte)(size & 0xff);

				return new CaltatraBlock(rawData);
			}
			catch(Exception e)
			{
				throw new IOException(e.Message);
			}
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="CaltatraBlock"/> class.
		/// </summary>
		public CaltatraBlock(byte commandID) 
		{
			// The buffer is allocated at maximum size so writes never reallocate; only BlockSize
			// bytes are serialized.
			this.buffer = new byte[CaltatraBlock.MaximumSize];
			this.buffer[(int)(Offset.CommandID)] = commandID;

			this.isSealed = false;
			this.position = 0;
			this.length = 0;
			this.disposed = false;

			writeBlockSizeToBuffer();
		}


	
		/// <summary>
		/// Initializes a new instance of the <see cref="CaltatraBlock"/> class.
		/// </summary>
		/// <param name="rawData">the raw data</param>
		public CaltatraBlock(byte[] rawData) 
		{
			if(rawData == null)
				throw new ArgumentNullException("rawData");

			if(rawData.Length < CaltatraBlock.StaticSize)
				throw new ArgumentException("rawData");

			if(rawData.Length > CaltatraBlock.MaximumSize)
				throw new ArgumentException("rawData");

			// The array is used directly without copying, and the block is sealed at once.
			this.buffer = rawData;
			this.isSealed = true;
			this.position = 0;
			// The data length is taken from the array length and not from the stored size header.
			this.length = this.buffer.Length - CaltatraBlock.StaticSize;
			this.disposed = false;
		}


		#endregion



		#region properties

		/// <summary>
		/// if true the checksum of this block is correct
		/// </summary>
		public virtual bool IsValid 
		{
			get 
			{
				return IsSealed && (StoredChecksum() == CalculatedChecksum());
			}
		}


		/// <summary>
		/// space remaining in the internal buffer
		/// </summary>
		public virtual long Remaining 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				if(IsSealed)
					return 0;

				// The buffer is MaximumSize long here, so this is MaximumDataSize minus the
				// position.
				return this.buffer.Length - CaltatraBlock.StaticSize - this.position;
			}
		}


		/// <summary>
		/// position in internal data buffer
		/// </summary>
		protected virtual long BufferPosition 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				// Stream positions count from the first data byte, after the 3 header bytes.
				return this.Position + CaltatraBlock.HeaderSize;
			}
		}

		public override bool CanSeek 
		{
			get
			{
				return true;
			}
		}

		public override bool CanRead 
		{
			get
			{
				return true;
			}
		}

		public override bool CanWrite 
		{
			get
			{
				return !this.isSealed;
			}
		}

		public override bool CanTimeout 
		{
			get
			{
				return false;
			}
		}

		public override long Length 
		{
			get
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				return this.length;
			}
		}
		

		public override long Position 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				return this.position;
			}

			set 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				if(value < 0)
					throw new IOException();

				this.position = value;
			}
		}


		/// <summary>
		/// command id
		/// </summary>
		public virtual byte CommandID 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				return this.buffer[(int)(Offset.CommandID)];
			}
		}

		/// <summary>
		/// total length including header and checksum
		/// </summary>
		public virtual long BlockSize 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				return this.Length + CaltatraBlock.StaticSize;
			}			
		}
		

		/// <summary>
		/// check sum of this block
		/// </summary>
		public virtual byte Checksum 
		{
			get 
			{
				if(this.disposed)
					throw new ObjectDisposedException(this.GetType().ToString());

				if(!IsSealed)
					return CalculatedChecksum();

				return StoredChecksum();
			}
		}


		public bool IsSealed 
		{
			get 
			{
				return this.isSealed;
			}
		}


		#endregion



		#region public methods

		public override void SetLength(long value)
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(value < 0)
				throw new ArgumentOutOfRangeException("value");

			if(value > CaltatraBlock.MaximumDataSize)
				throw new ArgumentException("value");

			if(!CanWrite || !CanSeek)
				throw new NotSupportedException();
	
			this.length = value;

			// Shrinking pulls the position back so Write and ReadByte stay within the new length.
			if(Position > value)
				Position = value;
		}
		
		
		public override void Flush()
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			// do nothing
		}

		
		/// <summary>
		/// implements Stream.Read
		/// </summary>
		/// <returns>number of bytes read</returns>
		public override int Read([System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count)
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(buffer == null)
				throw new ArgumentNullException("buffer");

			if(offset < 0)
				throw new ArgumentOutOfRangeException("offset");

			if(count < 0)
				throw new ArgumentOutOfRangeException("count");

			if(offset >= buffer.Length) 
				throw new ArgumentException("offset");

			if(count > buffer.Length - offset)
				throw new ArgumentException("count");

			// Position may be set past Length, and reading from there throws instead of returning
			// 0.
			if(Position > Length)
				throw new EndOfStreamException();

			int readLength;

			if(count > Length - Position)
				readLength = (int)(Length - Position);
			else
				readLength = count;

			System.Array.Copy(this.buffer, 
				this.BufferPosition, 
				buffer, 
				offset, 
				readLength);

			this.Position += readLength;
			
			return readLength;
		}


		public override int ReadByte()
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(Position > Length)
				throw new EndOfStreamException();

			if(Position == Length)
				return -1;

			byte result = this.buffer[BufferPosition];

			Position ++;
			
			return result;
		}	


		public override void Write(byte[] buffer, int offset, int count)
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(IsSealed)
				throw new NotSupportedException("Block is sealed.");

			if(buffer == null)
				throw new ArgumentNullException("buffer");

			if(offset < 0)
				throw new ArgumentOutOfRangeException("offset");

			if(count < 0)
				throw new ArgumentOutOfRangeException("count");

			if(offset >= buffer.Length) 
				throw new ArgumentException("offset");

			if(count > buffer.Length - offset)
				throw new ArgumentException("count");

			// Remaining is measured from Position, so writing after seeking back can overwrite
			// data before reaching the end.
			if(count > Remaining)
				throw new InternalBufferOverflowException();

			System.Array.Copy(buffer, 
				offset, 
				this.buffer, 
				this.BufferPosition, 
				count);

			Position += count;

			if(Position > Length)
				this.length = Position;
		}


		public override void WriteByte(byte value)
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(IsSealed)
				throw new NotSupportedException();

			if(Remaining <= 0)
				throw new InternalBufferOverflowException();

			this.buffer[BufferPosition] = value;

			Position ++;

			if(Position > Length)
				this.length = Position;
		}


		public override long Seek(long offset, SeekOrigin origin)
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			switch(origin) 
			{
				case SeekOrigin.Begin:
					if(offset < 0)
						throw new IOException();

					Position = offset;
					break;

				case SeekOrigin.End:
					if(Length + offset < 0)
						throw new IOException();

					Position = Length + offset;
					break;

				case SeekOrigin.Current:
					if(Position + offset < 0)
						throw new IOException();

					Position = Position + offset;
					break;
			}

			return Position;
		}
		

		/// <summary>
		/// finish block so that it can be written. adds header and checksum
		/// </summary>
		public void Seal() 
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(IsSealed)
				return;

			// The flag is set first so CanWrite turns false before the header and checksum are
			// fixed.
			this.isSealed = true;
			writeBlockSizeToBuffer();

			// The checksum byte directly follows the last data byte, at 3 + Length.
			this.buffer[(int)(CaltatraBlock.Offset.Data) + Length] = CalculatedChecksum();
		}
		


		/// <summary>
		/// Serializes the block into the specified stream. 
		/// Block needs to be sealed for this method to succeed.
		/// </summary>
		/// <param name="outputStream">Output stream.</param>
		/// <exception cref="IOException">on failure</exception>
		public void WriteTo(Stream outputStream) 
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			if(outputStream == null)
				throw new ArgumentNullException("outputStream");

			if(!IsSealed)
				throw new IOException("block not sealed.");

			try 
			{
				outputStream.Write(this.buffer, 0, (int)BlockSize);
			}
			catch(Exception e)
			{
				throw new IOException("writing to other stream", e);
			}
		}


		#endregion



		#region internal methods

		public override String ToString()
		{			
			return String.Format("[CaltatraBlock CommandID={0} BlockSize={1} IsSealed={2}]",
				CommandID, BlockSize,IsSealed);
		}

		protected byte StoredChecksum() 
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			return this.buffer[(int)(CaltatraBlock.Offset.Data) + Length];
		}
		
		
		protected virtual byte CalculatedChecksum() 
		{
			if(this.disposed)
				throw new ObjectDisposedException(this.GetType().ToString());

			// The XOR is taken over the header and data bytes, up to the checksum byte.
			byte result = 0;
			int end = (int)(CaltatraBlock.Offset.Data) + (int)Length;
			for(int i = 0; i < end; i++)
				result ^= this.buffer[i];
			return result;
		}


		#endregion


		#region private methods


		protected override void Dispose(bool disposing) 
		{
			if(disposing) 
			{
				// Clearing the buffer means any later member that has no disposed check can fail
				// with a null reference.
				this.length = 0;
				this.position = 0;
				this.isSealed = false;
				this.buffer = null;
			}
			
			this.disposed = true;
		}


		/// <summary>
		/// The size is written big-endian. With 10 data bytes, BlockSize is 14, so the bytes are
		/// 0x00 0x0E.
		/// </summary>
		private void writeBlockSizeToBuffer() 
		{			
			this.buffer[(int)(Offset.Length)] = (byte)((BlockSize >> 8) & 0xff);
			this.buffer[(int)(Offset.Length) + 1] = (byte)(BlockSize & 0xff);
		}

		#endregion

	}
	
}
