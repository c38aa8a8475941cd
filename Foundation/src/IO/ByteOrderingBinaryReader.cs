using System;

using System.IO;
using System.Text;

using Foundation;


namespace Foundation.IO
    {
    /// <summary>
    /// Enables, in one way or another, the possibility to specify the byte
    /// ordering of the environment... This is standard in .NET (no way to
    /// overrule endianness)
    /// </summary>
    public class ByteOrderingBinaryReader : BinaryReader
        {
        // Public constructors
        // -------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryReader class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        public ByteOrderingBinaryReader(Stream baseStream)
        : this(baseStream, Encoding.UTF8, ByteOrder.LittleEndian)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryReader class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="endianness">The endianness to be used while reading
        /// from the stream.</param>
        public ByteOrderingBinaryReader(Stream baseStream, ByteOrder endianness)
        : this(baseStream, Encoding.UTF8, endianness)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryReader class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="encoding">The character encoding.</param>
        public ByteOrderingBinaryReader(Stream baseStream, Encoding encoding)
        : this(baseStream, encoding, ByteOrder.LittleEndian)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryReader class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="encoding">The character encoding.</param>
        /// <param name="endianness">The endianness to be used while reading
        /// from the stream.</param>
        public ByteOrderingBinaryReader(Stream baseStream, Encoding encoding, ByteOrder endianness)
        : base(baseStream, encoding)
            {
            // All multi-byte reads are routed through this converter so that the chosen byte order
            // is applied whatever the machine's own order is.
            converter = new ByteOrderingBitConverter(endianness);
            }


        // Public properties
        // -------------------------------------------------

        /// <summary>
        /// Gets the endianness of the data read
        /// </summary>
        public ByteOrder DataByteOrder
            {
            // Reports the byte order that the converter was created with; it cannot change after
            // construction.
            get { return converter.DataByteOrder; }
            }


        // Public overriden methods
        // -------------------------------------------------

        /// <summary>
        /// Read a double-precision floating-point number from the stream.
        /// </summary>
        /// <returns>A double read from the stream.</returns>
        public override double ReadDouble()
            {
            // ReadBytes can return fewer than 8 bytes at the end of the stream, and in that case
            // the converter is given a short array.
            byte[] value = ReadBytes(8);

            return converter.ToDouble(value, 0);
            }


        /// <summary>
        /// Read a 16-bit integer from the stream.
        /// </summary>
        /// <returns>A 16-bit integer</returns>
        public override short ReadInt16()
            {
            // Each override reads the exact width of its type and lets the converter reorder the
            // bytes; single bytes, bools and strings still use the base reader.
            byte[] data = ReadBytes(2);

            return converter.ToInt16(data, 0);
            }


        /// <summary>
        /// Read a 32-bit integer from the stream.
        /// </summary>
        /// <returns>A 32-bit integer.</returns>
        public override int ReadInt32()
            {
            // Four bytes are read for an int regardless of byte order; only their interpretation
            // changes.
            byte[] data = ReadBytes(4);

            return converter.ToInt32(data, 0);
            }


        /// <summary>
        /// Read a 64-bit integer from the stream.
        /// </summary>
        /// <returns>A 64-bit integer.</returns>
        public override long ReadInt64()
            {
            // Eight bytes are read for a long, as the base reader does, so stream positions stay
            // the same as with a plain BinaryReader.
            byte[] data = ReadBytes(8);

            return converter.ToInt64(data, 0);
            }


        /// <summary>
        /// Read a single-precision floating-point number from the stream.
        /// </summary>
        /// <returns>A float read from the stream.</returns>
        public override float ReadSingle()
            {
            // A float is reinterpreted from its 4 raw bytes in the configured order.
            byte[] data = ReadBytes(4);

            return converter.ToSingle(data, 0);
            }


        /// <summary>
        /// Read an unsigned 16-bit integer from the stream.
        /// </summary>
        /// <returns>An unsigned 16-bit integer.</returns>
        [CLSCompliant(false)]
        public override ushort ReadUInt16()
            {
            // Unsigned variants share the signed widths: 2, 4 and 8 bytes.
            byte[] data = ReadBytes(2);

            return converter.ToUInt16(data, 0);
            }


        /// <summary>
        /// Read an unsigned 32-bit integer from the stream.
        /// </summary>
        /// <returns>An unsigned 32-bit integer.</returns>
        [CLSCompliant(false)]
        public override uint ReadUInt32()
            {
            byte[] data = ReadBytes(4);

            return converter.ToUInt32(data, 0);
            }


        /// <summary>
        /// Read an unsigned 64-bit integer from the stream.
        /// </summary>
        /// <returns>An unsigned 64-bit integer.</returns>
        [CLSCompliant(false)]
        public override ulong ReadUInt64()
            {
            byte[] data = ReadBytes(8);

            return converter.ToUInt64(data, 0);
            }


        // Private members
        // ==================================================

        /// <summary>the actual internal byte ordering converter</summary>
        private readonly ByteOrderingBitConverter converter;
        }
    }
