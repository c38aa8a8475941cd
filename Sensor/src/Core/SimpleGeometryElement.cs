using System.Drawing;
using System.IO;

namespace Sensor.Core
{
    /// <summary>
    /// A geometry element described by a location, a size and a rotation.
    /// </summary>
    public class SimpleGeometryElement : GeometryElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleGeometryElement"/> class.
        /// </summary>
        /// <param name="typeCode">The type code.</param>
        public SimpleGeometryElement(short typeCode) : base(typeCode)
        {
        }

        /// <summary>
        /// When overridden in a derived class this property calculates the total length of the memory steam segment
        /// that is necessary to accommodate this element instance when serialized.
        /// </summary>
        protected internal override int ByteLength
        {
            // Adds five 16-bit fields (x, y, width, height, rotation), which is 10 bytes.
            get { return base.ByteLength + SimpleGeometryElementAdditionalByteLength; }
        }

        #region GeometryElement overrides

        /// <summary>
        /// Performs a deserialization from a specific memory stream segment.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        protected internal override void ReadData(BinaryReader reader)
        {
            // The field order is x, y, width, height, rotation and must match WriteData.
            short x = reader.ReadInt16();
            short y = reader.ReadInt16();
            short width = reader.ReadInt16();
            short height = reader.ReadInt16();
            short rotation = reader.ReadInt16();

            Location = new Position(x, y, rotation);
            Size = new Size(width, height);
        }

        /// <summary>
        /// Performs a serialization to a specific memory stream segment.
        /// </summary>
        /// <param name="writer">The binary writer.</param>
        protected internal override void WriteData(BinaryWriter writer)
        {
            // Rotation is written last even though it belongs to Location, to match the order read
            // back in ReadData; values outside the 16-bit range are truncated by the casts.
            writer.Write((short)Location.X);
            writer.Write((short)Location.Y);
            writer.Write((short)Size.Width);
            writer.Write((short)Size.Height);
            writer.Write((short)Location.Rotation);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("Type = {0} Location = {{{1}}}", TypeName, Location);
        }

        #endregion

        /// <summary>
        /// Constant. Contains a length a memory stream segment, one that is necessary to serialize
        /// the distinctive attributes of this specific instance of geometry element.
        /// </summary>
        protected internal static readonly int SimpleGeometryElementAdditionalByteLength = 10;
    }
}
