using System;
using System.Drawing;
using System.IO;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Represents a position type geometric element.
    /// </summary>
    public class PositionElement : GeometryElement
    {
        /// <summary>
        /// Perpendicular shift of the whole vector, stored as its own Int16 in the binary format.
        /// </summary>
        Int16 offset;

        ArrowDirection direction1;

        Size size1 = Size.Empty;

        public static readonly Int16 PositionTypeCode = 7;

        protected internal static readonly int PositionElementAdditionalByteLength = 14;

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionElement"/> class.
        /// </summary>
        public PositionElement()
            : base(PositionTypeCode)
        {
        }

        /// <summary>
        /// Returns one direction; angles are in hundredths of a degree, so 18000 means a half turn.
        /// </summary>
        public override int[] AngleArray(Position reference, Boolean tracked) {
            int[] result = new int[1];
            // Inside-to-outside arrows point the opposite way, so their angle is turned by 180
            // degrees.
            if (Direction1 == ArrowDirection.insideToOutside)
                // need to add 180 degrees
                result[0] = ToAbsolute(Location, reference, tracked).Rotation + 18000;
            else
                result[0] = ToAbsolute(Location, reference, tracked).Rotation;
            return result;
        }

        /// <summary>
        /// Returns the order of this element's vectors. This is only important 
        /// for types with multiple vectors.
        /// </summary>
        /// <param name="reference">The origin of the coordinate system
        /// these values are to be interpreted in.</param>
        /// <param name="tracked">True, if the receiver rotates</param>
        /// <returns>The order vector. For a position, this holds a single zero, as it only contains one element.</returns>
        public override int[] OrderArray(Position reference, Boolean tracked) {
            // Single vector, so the order is always { 0 }.
            return new int[1];
        }

        /// <summary>
        /// Gets or sets the offset distance. This is a shift of the whole vector away
        /// from its original direction.
        /// </summary>
        /// <value>
        /// The value provided as a <see cref="Int16"/>.
        /// </value>   
        public Int16 Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Gets or sets the size of the line of this element.
        /// </summary>
        /// <value>The size in pixels.</value>        
        public Size Size1
        {
            get { return size1; }
            set { size1 = value; }
        }

        public ArrowDirection Direction1
        {
            get { return direction1; }
            set { direction1 = value; }
        }

        /// <summary>
        /// Gets or sets the size of this element.
        /// </summary>
        /// <value>The size in pixels.</value>
        /// <remarks>The size of a position element is set explicitely by assigning the the single
        /// size value of its sidebar. It cannot be assigned as a total aggregate.
        /// </remarks>
        public override Size Size
        {
            get
            {
                // Always empty; the real extent is held in Size1, and writes are ignored.
                return Size.Empty;
            }
            set
            {
            }
        }



        /// <summary>
        /// Gets the number of bytes required to hold a serialized version of this
        /// element (including the header bytes).
        /// </summary>
        /// <value>The number of bytes used.</value>
        protected internal override int ByteLength
        {
            get
            {
                return base.ByteLength + PositionElementAdditionalByteLength;
            }
        }

        /// <summary>
        /// Performs the actual raw serialization of this element's data.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> to read this data from.</param>
        protected internal override void ReadData(BinaryReader reader)
        {
            // Seven Int16 values; rotation follows X and Y here, unlike RotationElement.
            Int16 locationX = reader.ReadInt16();
            Int16 locationY = reader.ReadInt16();
            Int16 locationRotation = reader.ReadInt16();
            Offset = reader.ReadInt16();
            Int16 sizeWidth = reader.ReadInt16();
            Int16 sizeHeight = reader.ReadInt16();
            Int16 direction = reader.ReadInt16();

            Location = new Position(locationX, locationY, locationRotation);
            Size1 = new Size(sizeWidth, sizeHeight);
            // Only -1 maps to outsideToInside; any other stored value is read as insideToOutside.
            Direction1 = (direction == -1) ? ArrowDirection.outsideToInside : ArrowDirection.insideToOutside;

        }

        /// <summary>
        /// Performs the actual raw deserialization of this element's data.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> to write this data to.</param>
        protected internal override void WriteData(BinaryWriter writer)
        {
            writer.Write((Int16)this.Location.X);
            writer.Write((Int16)this.Location.Y);
            writer.Write((Int16)this.Location.Rotation);
            writer.Write(this.Offset);
            writer.Write((Int16)this.Size1.Width);
            writer.Write((Int16)this.Size1.Height);
            // Written as the enum's numeric value, which ReadData decodes by comparing with -1.
            writer.Write((Int16)this.Direction1);
        }

        public override string TypeName
        {
            get { return Resources.PositionTypeName; }
        }

        public override bool IsEqualTo(GeometryElement other) {
            PositionElement otherElement = other as PositionElement;
            if (otherElement != null) {
                if (this.ByteLength != otherElement.ByteLength)
                    return false;
                if (this.Flags != otherElement.Flags)
                    return false;
                if (!this.Location.Equals(otherElement.Location))
                    return false;
                if (!this.Offset.Equals(otherElement.Offset))
                    return false;
                if (!this.Size1.Equals(otherElement.Size1))
                    return false;
                if (!this.Direction1.Equals(otherElement.Direction1))
                    return false;
                if (this.TypeCode != otherElement.TypeCode)
                    return false;
                if (this.TypeName != otherElement.TypeName)
                    return false;
                return true;
            }
            else
                return false;
        }
    }
}
