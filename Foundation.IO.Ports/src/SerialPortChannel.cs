using System;
using System.IO.Ports;
using Foundation.IO.Ports;

namespace Foundation.IO.Ports
{
   /// <summary>
   /// Encapsulates a <see cref="SerialPort">serial port</see> communications channel.
   /// </summary>
   internal class SerialPortChannel : Channel
   {
      private SerialPort port;
      private long       writtenBytesCount;
      private long       readBytesCount;

      /// <summary>
      /// Creates a new serial port communications channel.
      /// </summary>
      /// <param name="serialPortDevice"></param>
      internal SerialPortChannel( Device serialPortDevice ) : base( serialPortDevice )
      {
         // The counters start at zero for each channel and are never reset while it is open.
         writtenBytesCount    = 0;
         readBytesCount       = 0;
         port                 = new SerialPort( serialPortDevice.DeviceID );
         PortConfiguration
            configuration     = new PortConfiguration( serialPortDevice.ConnectionParameters );
         // The configuration must be applied before Open so the port opens with these settings. A
         // bad parameter string throws before any port is opened.
         configuration.ConfigurePort( port );
         port.Open();
         Transport.TraceOpen( string.Format( "Port {0} open.", port.PortName ) );
         // The timeouts are pushed to the stream only after Open, because BaseStream is not
         // available until the port is open. The values come from the base class.
         port.BaseStream.ReadTimeout = ReadTimeout;
         port.BaseStream.WriteTimeout = WriteTimeout;
      }

      /// <summary>
      /// Gets or sets the measurement of the maximum amount of time a read
      /// operation is allowed to take in milliseconds.
      /// </summary>
      public override int ReadTimeout
      {
         get
         {
            return base.ReadTimeout;
         }
         set

         {
            base.ReadTimeout = value;
            // The property can be set before the constructor has created or opened the port, and
            // after Close has set port to null. In those cases the value is only stored in the
            // base class and is applied to the stream after Open.
            if ( port != null && port.BaseStream != null )
            {
               port.BaseStream.ReadTimeout = value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the measurement of the maximum amount of time a write
      /// operation is allowed to take in milliseconds.
      /// </summary>
      public override int WriteTimeout
      {
         get
         {
            return base.WriteTimeout;
         }
         set

         {
            base.WriteTimeout = value;
            // Same rule as ReadTimeout: the value is only forwarded once an open port exists.
            if ( port != null && port.BaseStream != null )
            {
               port.BaseStream.WriteTimeout = value;
            }
         }
      }

      /// <summary>
      /// Gets back the number of bytes written via the <see cref="Write(byte[],int,int)"/> method.
      /// </summary>
      public override long WrittenBytesCount
      {
         get
         {
            return writtenBytesCount;
         }
      }

      /// <summary>
      /// Gets back the number of bytes read via the <see cref="Read(byte[],int,int)"/> methods.
      /// </summary>
      public override long ReadBytesCount
      {
         get
         {
            return readBytesCount;
         }
      }

      /// <summary>
      /// Not supported by the serial port channel.
      /// </summary>
      /// <param name="buffer">An array of bytes.</param>
      /// <param name="offset">The byte offset in buffer at which to begin copying bytes to the current stream.</param>
      /// <param name="count">The number of bytes to be written to the current stream.</param>
      /// <returns>Never returns.</returns>
      /// <exception cref="NotSupportedException">Always thrown.</exception>
      public override int PartialWrite( byte[] buffer, int offset, int count )
      {
         throw new NotSupportedException();
      }

      /// <summary>
      /// Clears buffers for the current channel and causes any buffered data to be written.
      /// </summary>
      public override void Flush()
      {
         // A null port means Close has already run, so the call is reported as a disposed object.
         if ( port == null )
         {
            throw new ObjectDisposedException( "SerialPortChannel" );
         }

         port.BaseStream.Flush();
      }

      /// <summary>
      /// Reads a sequence of bytes of a specified length from an input port and writes them into
      /// a byte array and advances the current position of the stream by the number of bytes read.
      /// </summary>
      /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the
      /// specified byte array with the values between offset and (offset + count - 1) replaced by
      /// the bytes read from the current source.</param>
      /// <param name="offset">The byte offset in buffer at which to begin writing data read from
      /// the stream.</param>
      /// <param name="count">The maximum number of bytes to be read from the stream.</param>
      /// <returns>The total number of bytes written into the buffer.</returns>
      public override int Read( byte[] buffer, int offset, int count )
      {
         if ( port == null )
         {
            throw new ObjectDisposedException( "SerialPortChannel" );
         }

         // The stream may return fewer bytes than requested. Only the bytes actually read are
         // counted and traced.
         int bytesRead = port.BaseStream.Read( buffer, offset, count );
         readBytesCount += bytesRead;
         // TraceRead can be called more than once for a single Read
         // because the port driver may return a less than requested
         // byte count
         if ( bytesRead > 0 )
         {
            // A zero-byte result is not traced.
            Transport.TraceRead( buffer, offset, bytesRead );
         }
         return bytesRead;
      }

      /// <summary>
      /// Writes a block of bytes to the current serial port channel.
      /// </summary>
      /// <param name="buffer">An array of bytes. This method copies count bytes from buffer 
      /// to the current serial port channel.</param>
      /// <param name="offset">The byte offset in buffer at which to begin copying bytes to the 
      /// serial port channel.</param>
      /// <param name="count">The number of bytes to be written to the connection to the current 
      /// serial port channel.</param>
      public override void Write( byte[] buffer, int offset, int count )
      {
         if ( port == null )
         {
            throw new ObjectDisposedException( "SerialPortChannel" );
         }

         port.BaseStream.Write( buffer, offset, count );
         // The full count is added only after Write returns. A timeout or other exception leaves
         // the counter unchanged and skips the trace.
         writtenBytesCount += count;
         Transport.TraceWrite( buffer, offset, count );
      }

      /// <summary>
      /// Closes the channel.
      /// </summary>
      public override void Close()
      {
         if ( ! IsDisposed )
         {
            // The name is saved before port is cleared, so the close trace can still report which
            // port it was.
            string address = port.PortName;
            // Setting port to null afterwards makes Read, Write and Flush throw
            // ObjectDisposedException.
            port.Close();
            port = null;
            Transport.TraceClose( string.Format( "Port {0} closed.", address ) );
         }
         // The base close runs on every call, including repeated ones after the port is already
         // closed.
         base.Close();
      }
   }
}
