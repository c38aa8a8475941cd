using System;

namespace Foundation.IO
    {
    /// <summary>
    /// Defines a set of utility methods for Streams.
    /// </summary>
    public static class StreamUtilities
        {
        /// <summary>
        /// Validates common arguments for Read and Write methods.
        /// </summary>
        /// <param name="buffer">Buffer used in the Read or Write method.</param>
        /// <param name="offset">The starting location of the data in the buffer.</param>
        /// <param name="count">The number of bytes requested to be read or written.</param>
        public static void CheckReadWriteArguments(byte[] buffer, int offset, int count)
            {
            if (buffer == null)
                throw new System.ArgumentNullException("buffer");
            if (offset < 0)
                throw new System.ArgumentOutOfRangeException("offset");
            if (count < 0)
                throw new System.ArgumentOutOfRangeException("count");

            // This rejects an offset past the end of the buffer; offset == Length is allowed when count is 0.
            if (offset > buffer.Length)
                {
                string resourceFormat = Properties.Resources.ErrorOffsetArgumentTooLarge;
                throw new System.ArgumentException(resourceFormat, "offset");
                }

            // Subtraction is used instead of offset + count to avoid int overflow; for example,
            // with a buffer of 10 and offset 4, count may be at most 6.
            if (count > (buffer.Length - offset))
                {
                string resourceFormat = Properties.Resources.ErrorCountArgumentTooLarge;
                throw new System.ArgumentException(resourceFormat, "count");
                }
            }
        }
    }
