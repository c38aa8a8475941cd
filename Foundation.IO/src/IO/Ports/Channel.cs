using System;
using System.IO;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Provides a base abstraction for I/O communication end-point devices.
    /// Extensions automatically work as streams.
    /// </summary>
    public abstract class Channel : Stream
    {
        /// <summary>
        /// The device the channel is attached to.
        /// </summary>
        private Device device;

        private bool disposed;

        private int readTimeout;

        private int writeTimeout;

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        /// <param name="device">The device the channel is attached to.</param>
        protected Channel(Device device)
        {
            this.device = device;
            disposed = false;
            // -1 follows the Stream convention for an infinite timeout. This base class only
            // stores the values; subclasses decide whether to enforce them.
            readTimeout = -1;
            writeTimeout = -1;
        }

        /// <summary>
        /// Gets a value indicating whether the object has been disposed.
        /// </summary>
        /// <value><c>true</c> if this channel has been disposed; otherwise, <c>false</c>.</value>
        protected Boolean IsDisposed
        {
            get { return disposed; }
        }

        /// <summary>
        /// Gets the device that the channel is attached to.
        /// </summary>
        public Device Device
        {
            get { return device; }
        }

        #region Stream overrides

        /// <summary>
        /// Sealed because a channel is never seekable. Length, Position, Seek and SetLength
        /// therefore always throw.
        /// </summary>
        public sealed override Boolean CanSeek
        {
            get { return false; }
        }

        public override Boolean CanRead
        {
            get { return true; }
        }

        public override Boolean CanWrite
        {
            get { return true; }
        }

        public sealed override Boolean CanTimeout
        {
            get { return true; }
        }

        public override int ReadTimeout
        {
            get { return readTimeout; }
            set { this.readTimeout = value; }
        }

        public override int WriteTimeout
        {
            get { return writeTimeout; }
            set { this.writeTimeout = value; }
        }

        public abstract long WrittenBytesCount
        {
            get;
        }

        public abstract long ReadBytesCount
        {
            get;
        }

        public sealed override Int64 Length
        {
            get
            {
                // Disposal is checked first, so a closed channel reports ObjectDisposedException
                // rather than NotSupportedException.
                if (this.IsDisposed)
                    throw new ObjectDisposedException(this.GetType().ToString());
                else
                    throw new NotSupportedException(Properties.Resources.ChannelCanNotSeek);
            }
        }

        public sealed override Int64 Position
        {
            get
            {
                if (this.IsDisposed)
                    throw new ObjectDisposedException(this.GetType().ToString());
                else
                    throw new NotSupportedException(Properties.Resources.ChannelCanNotSeek);
            }
            set
            {
                if (this.IsDisposed)
                    throw new ObjectDisposedException(this.GetType().ToString());
                else
                    throw new NotSupportedException(Properties.Resources.ChannelCanNotSeek);
            }
        }



        public sealed override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            if (this.IsDisposed)
                throw new ObjectDisposedException(this.GetType().ToString());
            else
                throw new NotSupportedException(Properties.Resources.ChannelCanNotSeek);
        }

        public override void SetLength(Int64 value)
        {
            if (this.IsDisposed)
                throw new ObjectDisposedException(this.GetType().ToString());
            else
                throw new NotSupportedException(Properties.Resources.ChannelCanNotSeek);
        }

        public override void Close()
        {
            if (!this.IsDisposed)
            {
                // The flag is set only after base.Close runs, so a second Close does nothing and
                // does not notify the device twice.
                base.Close();
                // The device is notified exactly once; it clears its channel and raises Closed.
                disposed = true;
                // Tell the device that we have been disposed.
                if (this.Device != null) this.Device.ChannelClosed(this);
            }
        }

        public abstract int PartialWrite(byte[] buffer, int offset, int count);

        #endregion Stream overrides
    }
}
