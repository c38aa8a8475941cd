using System;
using System.Drawing;
using Sensor.Properties;
using System.IO;

namespace Sensor.Core {
    /// <summary>
    /// Represents a rotation type geometric element.
    /// </summary>
    public class RotationElement : GeometryElement {
        /// <summary>
        /// Reference direction for the rotation, stored in addition to the base location and size.
        /// </summary>
        Position lineLocation = Position.Empty;

        public static readonly Int16 RotationTypeCode = 8;

        protected internal static readonly int RotationElementAdditionalByteLength = 2*8; // the eight Int16 values of WriteData

        /// <summary>
        /// Initializes a new instance of the <see cref="RotationElement"/> class.
        /// </summary>
        public RotationElement()
            : base(RotationTypeCode) {
        }

        /// <summary>
        /// Gets or sets the location of the line side. This property provides the reference direction.
        /// </summary>
        /// <value>The location as a <see cref="Position"/>.</value>   
        public Position LineLocation {
            get { return lineLocation; }
            set { lineLocation = value; }
        }

        /// <summary>
        /// Gets the number of bytes required to hold a serialized version of this
        /// element (including the header bytes).
        /// </summary>
        /// <value>The number of bytes used.</value>
        protected internal override int ByteLength {
            get {
                return base.ByteLength + RotationElementAdditionalByteLength;
            }
        }

        /// <summary>
        /// Performs the actual raw serialization of this element's data.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> to read this data from.</param>
        protected internal override void ReadData(BinaryReader reader) {
            // Reads eight Int16 values in the order WriteData emits them; any change must be made
            // in both methods together.
            Int16 locationX = reader.ReadInt16();
            Int16 locationY = reader.ReadInt16();

            Int16 sizeWidth = reader.ReadInt16();
            Int16 sizeHeight = reader.ReadInt16();

            Int16 rotation = reader.ReadInt16();

            Int16 lineLocationX = reader.ReadInt16();
            Int16 lineLocationY = reader.ReadInt16();
            Int16 lineRotation = reader.ReadInt16();

            this.Location = new Position(locationX, locationY, rotation);
            this.Size = new Size(sizeWidth, sizeHeight);

            // Assigns the field directly, bypassing the LineLocation setter.
            this.lineLocation = new Position(lineLocationX, lineLocationY, lineRotation);
        }

        /// <summary>
        /// Performs the actual raw deserialization of this element's data.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> to write this data to.</param>
        protected internal override void WriteData(BinaryWriter writer) {
            // Rotation is written after the size, not next to X and Y, matching ReadData.
            writer.Write((Int16)this.Location.X);
            writer.Write((Int16)this.Location.Y);

            writer.Write((Int16)this.Size.Width);
            writer.Write((Int16)this.Size.Height);
            writer.Write((Int16)this.Location.Rotation);

            writer.Write((Int16)this.lineLocation.X);
            writer.Write((Int16)this.lineLocation.Y);
            writer.Write((Int16)this.lineLocation.Rotation);
        }

        public override string TypeName {
            get { return Resources.RotationTypeName; }
        }

        public override bool IsEqualTo(GeometryElement other) {
            RotationElement otherElement = other as RotationElement;
            if (otherElement != null) {
                if (this.ByteLength != otherElement.ByteLength)
                    return false;
                if (this.Flags != otherElement.Flags)
                    return false;
                // Compares the base location and size as well as the line location.
                if (!this.Location.Equals(otherElement.Location))
                    return false;
                if (!this.Size.Equals(otherElement.Size))
                    return false;
                if (!this.lineLocation.Equals(otherElement.lineLocation))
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
