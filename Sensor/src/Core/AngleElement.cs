using System;
using System.Drawing;
using System.IO;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Represents an angle type geometric element.
    /// </summary>
    public class AngleElement : GeometryElement
    {
        /// <summary>
        /// The two legs are stored separately; Location and Size are derived from them and cannot
        /// be assigned.
        /// </summary>
        Position location1 = Position.Empty;

        Size size1 = Size.Empty;

        Position location2 = Position.Empty;

        Size size2 = Size.Empty;

        public static readonly Int16 AngleTypeCode = 6;

        /// <summary>
        /// Bytes added beyond the base header length: the ten Int16 values written by WriteData.
        /// </summary>
        protected internal static readonly int AngleElementAdditionalByteLength = 2*10;

        /// <summary>
        /// Initializes a new instance of the <see cref="AngleElement"/> class.
        /// </summary>
        public AngleElement()
            : base(AngleTypeCode)
        {
        }

        /// <summary>
        /// One direction per leg, taken from each leg's rotation after mapping into the reference
        /// frame.
        /// </summary>
        public override int[] AngleArray(Position reference, Boolean tracked) {
            return new int[] { ToAbsolute(this.Location1, reference, tracked).Rotation,
                               ToAbsolute(this.Location2, reference, tracked).Rotation };
        }

        /// <summary>
        /// Orders the legs by absolute X, so index 0 is always the leftmost leg; equal X puts leg 2
        /// first.
        /// </summary>
        public override int[] OrderArray(Position reference, Boolean tracked) {
            // need to sort, so first element will be the left leg
            if (ToAbsolute(this.Location1, reference, tracked).X <
                             ToAbsolute(this.Location2, reference, tracked).X) {
                return new int[] { 0, 1 };
            }
            else
                return new int[] { 1, 0 };
        }

        /// <summary>
        /// Gets or sets the size of this element. This property is read only for this element.
        /// </summary>
        /// <value>The size in pixels.</value>
        /// <remarks>The size of an angle element is set explicitely by assigning the the single
        /// size values of its legs. It cannot be assigned as a total aggregate.
        /// </remarks>
        public override Size Size
        {
            get
            {
                // Component-wise sum of both leg sizes, e.g. 10x4 and 6x2 give 16x6.
                return size1 + size2;
            }
            // Ignored by design; set Size1 and Size2 instead.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the total location of this element. This property is read only for this element.
        /// </summary>
        /// <value>The location as a <see cref="Position"/>.</value>        
        /// <remarks>The location of an angle element is the difference of the two inner locations of its legs.
        /// It cannot be assigned as a total location.
        /// </remarks>
        public override Position Location
        {
            get
            {
                // Leg 2 minus leg 1, e.g. (10,5,900) and (30,8,2700) give (20,3,1800).
                return new Position(this.Location2.X - this.Location1.X,
                                           this.Location2.Y - this.Location1.Y,
                                           this.Location2.Rotation - this.Location1.Rotation);
            }
            // Ignored by design; set Location1 and Location2 instead.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the location of the first inner leg of this element.
        /// </summary>
        /// <value>The location as a <see cref="Position"/>.</value>   
        public Position Location1
        {
            get { return location1; }
            set { location1 = value; }
        }

        /// <summary>
        /// Gets or sets the size of the first inner leg of this element.
        /// </summary>
        /// <value>The size in pixels.</value>        
        public Size Size1
        {
            get { return size1; }
            set { size1 = value; }
        }

        /// <summary>
        /// Gets or sets the location of the second inner leg of this element.
        /// </summary>
        /// <value>The location as a <see cref="Position"/>.</value>   
        public Position Location2
        {
            get { return location2; }
            set { location2 = value; }
        }

        /// <summary>
        /// Gets or sets the size of the second inner leg of this element.
        /// </summary>
        /// <value>The size in pixels.</value>        
        public Size Size2
        {
            get { return size2; }
            set { size2 = value; }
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
                return base.ByteLength + AngleElementAdditionalByteLength;
            }
        }

        /// <summary>
        /// Performs the actual raw serialization of this element's data.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> to read this data from.</param>
        protected internal override void ReadData(BinaryReader reader)
        {
            // Field order here must match WriteData exactly: x, y, width, height, rotation for
            // each leg.
            Int16 location1X = reader.ReadInt16();
            Int16 location1Y = reader.ReadInt16();
            Int16 size1Width = reader.ReadInt16();
            Int16 size1Height = reader.ReadInt16();
            Int16 rotation1 = reader.ReadInt16();

            Int16 location2X = reader.ReadInt16();
            Int16 location2Y = reader.ReadInt16();
            Int16 size2Width = reader.ReadInt16();
            Int16 size2Height = reader.ReadInt16();
            Int16 rotation2 = reader.ReadInt16();

            Location1 = new Position(location1X, location1Y, rotation1);
            Location2 = new Position(location2X, location2Y, rotation2);
            Size1 = new Size(size1Width, size1Height);
            Size2 = new Size(size2Width, size2Height);

        }

        /// <summary>
        /// Performs the actual raw deserialization of this element's data.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> to write this data to.</param>
        protected internal override void WriteData(BinaryWriter writer)
        {
            // Every value is narrowed to Int16, so values outside its range do not round-trip.
            writer.Write((Int16)this.Location1.X);
            writer.Write((Int16)this.Location1.Y);
            writer.Write((Int16)this.Size1.Width);
            writer.Write((Int16)this.Size1.Height);
            writer.Write((Int16)this.Location1.Rotation);
            writer.Write((Int16)this.Location2.X);
            writer.Write((Int16)this.Location2.Y);
            writer.Write((Int16)this.Size2.Width);
            writer.Write((Int16)this.Size2.Height);
            writer.Write((Int16)this.Location2.Rotation);
        }

        public override string TypeName
        {
            get { return Resources.AngleTypeName; }
        }

        public override bool IsEqualTo(GeometryElement other) {
            AngleElement otherElement = other as AngleElement;
            if (otherElement != null) {
                // Checks cheap header values first, then both legs, then type identity.
                if (this.ByteLength != otherElement.ByteLength)
                    return false;
                if (this.Flags != otherElement.Flags)
                    return false;
                if (!this.Location1.Equals(otherElement.Location1))
                    return false;
                if (!this.Size1.Equals(otherElement.Size1))
                    return false;
                if (!this.Location2.Equals(otherElement.Location2))
                    return false;
                if (!this.Size2.Equals(otherElement.Size2))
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
