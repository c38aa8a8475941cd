/*
 * Element made of two corner boxes, each with a position and a size, stored as ten Int16 values
 * after the header. Each group is x, y, width, height, rotation, first for corner 1 and then for
 * corner 2. Location and Size are derived values and their setters ignore what is assigned, so
 * callers must set Location1, Location2, Size1 and Size2. AngleArray and OrderArray report both
 * corners, ordered by absolute X.
 */
using System;
using System.Drawing;
using System.IO;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
   public class LocateCornerElement : GeometryElement
   {
      public static readonly short LocateCornerTypeCode = 10;
      /// <summary>
      /// Extra length beyond the four-byte header: the ten Int16 values that ReadData and
      /// WriteData move.
      /// </summary>
      protected internal static readonly int LocateCornerElementAdditionalByteLength = 2*10;
      Position location1 = Position.Empty;
      Size size1 = Size.Empty;
      Position location2 = Position.Empty;
      Size size2 = Size.Empty;

      public LocateCornerElement()
         : base(LocateCornerTypeCode)
      { }

      public override Int32[] AngleArray(Position reference, bool tracked)
      {
         // The two angles are returned in fixed order: corner 1, then corner 2.
         return new int[] { ToAbsolute(Location1, reference, tracked).Rotation, ToAbsolute(Location2, reference, tracked).Rotation };
      }

      /// <summary>
      /// Returns the corner indices from left to right by absolute X; equal X values give {1, 0}.
      /// Example: untracked corners at X 10 and 40 give {0, 1}.
      /// </summary>
      public override Int32[] OrderArray(Position reference, bool tracked)
      {
         if (ToAbsolute(Location1, reference, tracked).X < ToAbsolute(Location2, reference, tracked).X)
         { return new int[] { 0, 1 }; }
         return new int[] { 1, 0 };
      }

      /// <summary>
      /// Sum of both sizes, for example (20, 10) + (30, 5) = (50, 15).
      /// </summary>
      public override Size Size
      {
         get
         { return this.Size1 + this.Size2; }
         set
         { }
      }

      /// <summary>
      /// Offset of corner 2 from corner 1, for example (10, 20, 100) and (40, 25, 300) give (30, 5,
      /// 200).
      /// </summary>
      public override Position Location
      {
         get { return new Position(location2.X - location1.X, location2.Y - location1.Y, location2.Rotation - location1.Rotation); }
         set
         { }
      }

      public Position Location1
      {
         get { return location1; }
         set
         {
            location1 = value;
         }
      }

      public Size Size1
      {
         get { return size1; }
         set
         {
            size1 = value;
         }
      }

      public Position Location2
      {
         get { return location2; }
         set
         {
            location2 = value;
         }
      }

      public Size Size2
      {
         get { return size2; }
         set
         {
            size2 = value;
         }
      }

      protected internal override int ByteLength
      {
         get
         {
            // 4 header bytes + 20 = 24.
            return base.ByteLength + LocateCornerElementAdditionalByteLength;
         }
      }

      /// <summary>
      /// Mirrors WriteData field by field; in each group the rotation comes after the size.
      /// </summary>
      protected internal override void ReadData(BinaryReader reader)
      {
         short l1x = reader.ReadInt16();
         short l1y = reader.ReadInt16();
         short s1w = reader.ReadInt16();
         short s1h = reader.ReadInt16();
         short l1r = reader.ReadInt16();
         short l2x = reader.ReadInt16();
         short l2y = reader.ReadInt16();
         short s2w = reader.ReadInt16();
         short s2h = reader.ReadInt16();
         short l2r = reader.ReadInt16();

         Location1 = new Position(l1x, l1y, l1r);
         Location2 = new Position(l2x, l2y, l2r);
         Size1 = new Size(s1w, s1h);
         Size2 = new Size(s2w, s2h);
      }

      /// <summary>
      /// Each value is cast to Int16, which wraps in the default unchecked context: an X of 40000
      /// is written as −25536.
      /// </summary>
      protected internal override void WriteData(BinaryWriter writer)
      {
         writer.Write((Int16)(Location1.X));
         writer.Write((Int16)(Location1.Y));
         writer.Write((Int16)(Size1.Width));
         writer.Write((Int16)(Size1.Height));
         writer.Write((Int16)(Location1.Rotation));
         writer.Write((Int16)(Location2.X));
         writer.Write((Int16)(Location2.Y));
         writer.Write((Int16)(Size2.Width));
         writer.Write((Int16)(Size2.Height));
         writer.Write((Int16)(Location2.Rotation));
      }

      public override String TypeName
      {
         get { return Resources.LocateCornerTypeName; }
      }

      /// <summary>
      /// Only another LocateCornerElement can be equal; both corners are compared directly rather
      /// than the derived Location and Size.
      /// </summary>
      public override bool IsEqualTo(GeometryElement other)
      {
         if (other is LocateCornerElement)
         {
            LocateCornerElement cornerOther = (LocateCornerElement)other;

            if (this.ByteLength != cornerOther.ByteLength)
            { return false; }
            if (this.Flags != cornerOther.Flags)
            { return false; }
            if (!this.Location1.Equals(cornerOther.Location1))
            { return false; }
            if (!this.Size1.Equals(cornerOther.Size1))
            { return false; }
            if (!this.Location2.Equals(cornerOther.Location2))
            { return false; }
            if (!this.Size2.Equals(cornerOther.Size2))
            { return false; }
            if (this.TypeCode != cornerOther.TypeCode)
            { return false; }
            if (this.TypeName != cornerOther.TypeName)
            { return false; }
            return true;
         }
         return false;
      }
   }
}
