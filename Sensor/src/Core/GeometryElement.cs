/*
 * Base for shape elements stored as a four-byte header, an Int16 type code followed by Int16
 * flags, then subclass data. WriteThrough writes the header and calls WriteData. ReadThrough reads
 * the type code, creates the matching instance through GeometryElementFactory, then reads the
 * flags and calls ReadData. A subclass must therefore read exactly the fields it writes, in the
 * same order. The ToAbsolute overloads turn a position relative to a reference pose into absolute
 * coordinates.
 */
using System;
using System.Drawing;
using System.IO;

using Sensor.IO;
using Sensor.Properties;
using System.Diagnostics;

namespace Sensor.Core
{
   public abstract class GeometryElement
   {
      [Flags]
      public enum GeometryFlags : Int16
      {
         Tracked = 0x1
      }

      /// <summary>
      /// The two Int16 header fields; subclasses add their own extra bytes in ByteLength.
      /// </summary>
      public static readonly Int32 StaticByteLength = 4;

      short typeCode;
      Int16 flags;
      Position location = Position.Empty;
      Size size = Size.Empty;

      protected GeometryElement(Int16 typeCode)
      {
         this.typeCode = typeCode;
      }

      public Int16 Flags
      {
         get { return flags; }
         set
         {
            flags = value;
         }
      }

      public Int16 TypeCode
      {
         get { return typeCode; }
      }

      public virtual String TypeName
      {
         get { return Resources.UnknownTypeName; }
      }

      /// <summary>
      /// The base reports a single angle: the location's rotation, which becomes absolute when
      /// tracked is true.
      /// </summary>
      public virtual Int32[] AngleArray(Position reference, bool tracked)
      {
         return new int[] { ToAbsolute(location, reference, tracked).Rotation };
      }

      protected internal virtual Int32 ByteLength
      {
         get
         {
            return StaticByteLength;
         }
      }

      public void WriteThrough(BinaryWriter writer)
      {
         writer.Write(this.TypeCode);
         writer.Write(this.Flags);
         WriteData(writer);
      }

      protected internal virtual void ReadData(BinaryReader reader)
      { }

      protected internal virtual void WriteData(BinaryWriter writer)
      { }

      /// <summary>
      /// The base has a single part, so the only order is index 0.
      /// </summary>
      public virtual Int32[] OrderArray(Position reference, bool tracked)
      {
         return new int[] { 0 };
      }

      public override String ToString()
      {
         return string.Format("Type = {0}", this.TypeName);
      }

      /// <summary>
      /// Rotations are in hundredths of a degree (36000 per turn). The relative point is rotated by
      /// the reference angle and then shifted by the reference position. Example: reference (100,
      /// 50, 9000), which is 90°, and relative (10, 0, 0) give x = 100 + 0·10 − 1·0 = 100, y = 50 +
      /// 1·10 + 0·0 = 60, rotation 9000. Rotations are summed without wrapping, so the result can
      /// exceed 36000.
      /// </summary>
      public static PositionF ToAbsolute(PositionF relative, Position reference, Boolean transform)
      {
         PositionF absolute;

         if (transform)
         {
            Double rad = reference.Rotation * 2.0 * Math.PI / 36000.0;
            Double x = reference.X + Math.Cos(rad) * relative.X - Math.Sin(rad) * relative.Y;
            Double y = reference.Y + Math.Sin(rad) * relative.X + Math.Cos(rad) * relative.Y;
            Int32 rotation = relative.Rotation + reference.Rotation;

            absolute = new PositionF((Single)x, (Single)y, rotation);
         }
         else
         {
            absolute = relative;
         }

         return absolute;
      }

      public static Position ToAbsolute(Position relative, Position reference, Boolean transform)
      {
         PositionF position = ToAbsolute(new PositionF(relative.X, relative.Y, relative.Rotation), reference, transform);
         // Math.Round uses round-half-to-even here, so 2.5 becomes 2 and 3.5 becomes 4.
         return new Position((Int32)Math.Round(position.X), (Int32)Math.Round(position.Y),
                          position.Rotation);
      }

      public static GeometryElement CreateWithType(Int16 typeCode)
      {
         return GeometryElementFactory.ConstructElement(typeCode);
      }

      /// <summary>
      /// The type code is already consumed when an unknown code is found; the factory's
      /// InvalidTypeCodeException is logged and rethrown as InvalidDataException with the original
      /// as its inner exception.
      /// </summary>
      public static GeometryElement ReadThrough(BinaryReader reader)
      {
         Int16 typeCode = reader.ReadInt16();
         GeometryElement instance;
         try
         {
            instance = CreateWithType(typeCode);
         }
         catch (InvalidTypeCodeException cause)
         {
            PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyError.GeometryElement_UnknownType,
                                            "Encountered unknown geometry element type: {0}", typeCode);
            throw new InvalidDataException(string.Format(Resources.ErrorUnknownGeometryElementType, typeCode), cause);
         }

         instance.Flags = reader.ReadInt16();
         instance.ReadData(reader);

         return instance;
      }

      public virtual Size Size
      {
         get { return size; }
         set
         {
            size = value;
         }
      }

      public virtual Position Location
      {
         get { return location; }
         set
         {
            location = value;
         }
      }

      /// <summary>
      /// Compares the size in bytes first, so subclasses of different lengths are never equal; a
      /// null argument gives false. Subclass-specific fields are only compared in overrides.
      /// </summary>
      public virtual Boolean IsEqualTo(GeometryElement other)
      {
         if (other != null)
         {

            if (this.ByteLength != other.ByteLength)
            { return false; }
            if (this.Flags != other.Flags)
            { return false; }
            if (!this.Location.Equals(other.Location))
            { return false; }
            if (!this.Size.Equals(other.Size))
            { return false; }
            if (this.TypeCode != other.TypeCode)
            { return false; }
            if (this.TypeName != other.TypeName)
            { return false; }
            return true;
         }
         return false;
      }
   }
}
