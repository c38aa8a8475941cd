using System;

using System.Text;

namespace Foundation.Diagnostics
    {
    /// <summary>
    /// Enables you to 'format' a bunch of raw data so that it can easily
    /// be inserted into some sort of debug listing.
    /// </summary>
    public static class RawDataFormatter
        {
        /// <summary>
        /// Formats the specified <paramref name="data"/>, starting at an
        /// <paramref name="offset">offset</paramref> with a
        /// <paramref name="count">length</paramref>.
        /// </summary>
        /// <param name="data">The data to be formatted.</param>
        /// <param name="offset">The offset of the raw data.</param>
        /// <param name="count">The length of the raw data.</param>
        /// <returns>The bytes as space-separated hexadecimal values.</returns>
        public static string Format(byte[] data, int offset, int count)
            {
            if (data== null) throw new ArgumentNullException("data");
            if (offset   < 0) throw new ArgumentOutOfRangeException("offset");
            if (count    < 0) throw new ArgumentOutOfRangeException("count");
            // This rejects offset == Length even when count is 0, so an empty array always throws.
            if (offset   >= data.Length) throw new ArgumentOutOfRangeException("offset");
            if (count    > data.Length-offset) throw new ArgumentOutOfRangeException("count");

            StringBuilder   result  = new StringBuilder();

            int max_count= count;
            // MaximumBytes of 0 or below means no limit.
            if (MaximumBytes > 0)
                {
                max_count = Math.Min(count, MaximumBytes);
                }

            // Each byte takes at most 3 characters: 2 hex digits and a space.
            result.EnsureCapacity(3*max_count);

            // This is the inclusive last index; for example, offset 2 and max_count 3 give indices
            // 2 to 4.
            int max     = offset+max_count-1;

            for (int i=offset; i<=max; ++i)
                {
                result.Append(string.Format("{0:X2}", data[i]));
                if (i!=max)
                    result.Append(' ');
                }
			// The marker signals that the output was truncated by MaximumBytes.
			if (max_count < count)
				result.Append(" ...");

            return result.ToString();
            }


        /// <summary>
        /// if > 0, specifies maximum amount of bytes to be displayed in the
        /// formatted result
        /// </summary>
        public static int   MaximumBytes = -1;
        }
    }
