using System;
using System.IO;
using System.Text;


namespace Foundation.IO
    {
    /// <summary>
    /// Enables, in one way or another, the possibility to specify the byte
    /// ordering of the environment... This is standard in .NET (no way to
    /// overrule endianness)
    /// </summary>
    public class ByteOrderingBinaryWriter : BinaryWriter
        {
        // Public constructors
        // -------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryWriter class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        public ByteOrderingBinaryWriter(Stream baseStream)
        : this(baseStream, Encoding.UTF8, ByteOrder.LittleEndian)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryWriter class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="encoding">The character encoding.</param>
        public ByteOrderingBinaryWriter(Stream baseStream, Encoding encoding)
        : this(baseStream, encoding, ByteOrder.LittleEndian)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryWriter class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="endianness">The endianness to be used while writing
        /// to the stream.</param>
        public ByteOrderingBinaryWriter(Stream baseStream, ByteOrder endianness)
        : this(baseStream, Encoding.UTF8, endianness)
            { }


        /// <summary>
        /// Initializes a new instance of the ByteOrderingBinaryWriter class
        /// based on the supplied stream and a specific character encoding.
        /// </summary>
        /// <param name="baseStream">The supplied stream.</param>
        /// <param name="encoding">The character encoding.</param>
        /// <param name="endianness">The endianness to be used while writing
        /// to the stream.</param>
        public ByteOrderingBinaryWriter(Stream baseStream, Encoding encoding, ByteOrder endianness)
        : base(baseStream, encoding)
            {
            // The converter determines the byte order of every multi-byte value written; the
            // encoding only affects chars and strings in the base writer.
            converter = new ByteOrderingBitConverter(endianness);
            }


        // Public properties
        // -------------------------------------------------

        /// <summary>
        /// Gets endianness of the data read
        /// </summary>
        public ByteOrder DataByteOrder
            {
            // Returns the byte order fixed at construction.
            get { return converter.DataByteOrder; }
            }


        // Public overriden methods
        // -------------------------------------------------

        /// <summary>
        /// Writes a double-precision floating-point number to the stream.
        /// </summary>
        /// <param name="value">A double</param>
        public override void Write(double value)
            {
            // The converter produces the 8 bytes already ordered for the stream, and Write(byte[])
            // copies them out unchanged.
            byte[] data = converter.GetBytes(value);
            // This resolves to the base Write(byte[]) overload, which is not overridden, so there
            // is no recursion back into these methods.
            Write(data);
            }


        /// <summary>
        /// Writes a 16-bit integer to the stream.
        /// </summary>
        /// <param name="value">A 16-bit integer</param>
        public override void Write(short value)
            {
            // A short is written as 2 bytes in the configured order.
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        /// <summary>
        /// Writes a 32-bit integer to the stream.
        /// </summary>
        /// <param name="value">A 32-bit integer.</param>
        public override void Write(int value)
            {
            // An int is written as 4 bytes in the configured order.
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        /// <summary>
        /// Writes a 64-bit integer to the stream.
        /// </summary>
        /// <param name="value">A 64-bit integer.</param>
        public override void Write(long value)
            {
            // A long is written as 8 bytes in the configured order.
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        /// <summary>
        /// Writes a single-precision floating-point number to the stream.
        /// </summary>
        /// <param name="value">A single-precision floating-point number.</param>
        public override void Write(float value)
            {
            // A float's 4 raw bytes are written in the configured order.
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        /// <summary>
        /// Write an unsigned 16-bit integer from the stream.
        /// </summary>
        /// <param name="value">An unsigned 16-bit integer.</param>
        [CLSCompliant(false)]
        public override void Write(ushort value)
            {
            // Unsigned values use the same widths as their signed counterparts.
            byte[] data = converter.GetBytes(value);
            Write(data);
            }

        /// <summary>
        /// Write an unsigned 32-bit integer from the stream.
        /// </summary>
        /// <param name="value">An unsigned 32-bit integer.</param>
        [CLSCompliant(false)]
        public override void Write(uint value)
            {
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        /// <summary>
        /// Write an unsigned 64-bit integer from the stream.
        /// </summary>
        /// <param name="value">An unsigned 64-bit integer.</param>
        [CLSCompliant(false)]
        public override void Write(ulong value)
            {
            byte[] data = converter.GetBytes(value);
            Write(data);
            }


        // Private members
        // ==================================================

        /// <summary>the actual internal byte ordering converter</summary>
        private readonly ByteOrderingBitConverter converter;
        }
    }
