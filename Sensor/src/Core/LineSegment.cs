using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// A line segment is a serializable sequence of consecutive white pixels on
    /// one line.
    /// </summary>    
    public class LineSegment
    {
        #region private data members
        /// <summary>
        /// The starting x coordinate.
        /// </summary>
        private int x;

        /// <summary>
        /// The starting y coordinate.
        /// </summary>
        private int y;

        /// <summary>
        /// The pixels contained within this segment, arranged from left to right,
        /// each byte containing one pixel, with white being 255, and black being 0.
        /// </summary>
        /// <remarks>
        /// Individual pixels do not contain color information, as line segments are 
        /// only defined in connection with a mask image.</remarks>
        private byte[] pixels;

        /// <summary>
        /// Length of the X and Y fields; Size adds the pixel count to this.
        /// </summary>
        protected internal static readonly int StaticSize = 8;

        #endregion

        #region factory methods
        /// <summary>
        /// Reads a segment written by WriteThrough: X, Y, length, then that many pixel bytes.
        /// </summary>
        public static LineSegment ReadThrough(BinaryReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // read the start position
            int x = reader.ReadInt32();
            int y = reader.ReadInt32();
            // read the pixel array
            int length = reader.ReadInt32();
            // A negative length means corrupt input and is rejected rather than passed to
            // ReadBytes.
            if (length < 0)
                throw new InvalidDataException(
                        string.Format(Resources.ErrorInvalidSegmentLength, length));
            // Zero-length segments come back as null, so callers must expect null entries.
            if (length == 0)
                return null;
            // ReadBytes can return fewer bytes at end of stream; the array is used as returned.
            byte[] pixels = reader.ReadBytes(length);
            return new LineSegment(x, y, pixels);
        }
        #endregion

        #region public constructors
        /// <summary>
        /// Creates a new line segment with the specified location and data pixels.
        /// </summary>
        /// <param name="x">The x coordinate of the starting point.</param>
        /// <param name="y">The y coordinate of the starting point.</param>
        /// <param name="pixels">The pixel data
        /// </param>
        /// <remarks>The receiver takes responsibility for dealing with the 
        /// provided data array. Copying the it if necessary.</remarks>
        public LineSegment(Int32 x, Int32 y, byte[] pixels)
        {
            if (pixels == null)
                throw new ArgumentNullException("data");
            this.x = x;
            this.y = y;
            // Keeps the caller's array, so later changes to it show through Pixels.
            this.pixels = pixels;
        }

        #endregion

        #region public instance properties
        /// <summary>
        /// Gets the actual pixel data of this segment.
        /// </summary>
        public byte[] Pixels
        {
            get { return pixels; }
        }

        /// <summary>
        /// Gets the x coordinate of the starting point of this segment.
        /// </summary>
        public int X
        {
            get { return x; }
        }

        /// <summary>
        /// Gets the y coordinate of the starting point of this segment.
        /// </summary>
        public int Y
        {
            get { return y; }
        }

        /// <summary>
        /// Gets the number of bytes required to hold a raw version of
        /// the receiver.
        /// </summary>
        public int Size
        {
            get
            {
                // Counts X, Y and the pixels but not the Int32 length field that WriteThrough also
                // writes.
                return StaticSize + Pixels.Length;
            }
        }
        #endregion

        #region public instance methods
        public virtual void WriteThrough(BinaryWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            writer.Write(X);
            writer.Write(Y);
            // Length prefix lets ReadThrough know how many pixel bytes follow.
            writer.Write(Pixels.Length);
            writer.Write(Pixels);
        }
        #endregion
    }
}
