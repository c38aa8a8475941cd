namespace Foundation.IO.Protocols
{
    /// <summary>
    /// Checksum algoritms.
    /// </summary>
    public static class Checksum
    {
        /// <summary>
        /// Calculates the XOR of all bytes in the buffer except the last one.
        /// </summary>
        /// <param name="buffer">The buffer to calculate the checksum for.</param>
        /// <returns>The XOR of the bytes.</returns>
        public static byte xor(byte[] buffer)
        {
            byte result = 0;

            // The last byte is excluded. For example, {0x01, 0x02, 0x03, 0xFF} gives 0x00. An
            // empty or one-byte buffer gives 0.
            for (int i = 0; i < buffer.Length - 1; i++)
            {
                result ^= buffer[i];
            }

            return result;
        }
    }
}
