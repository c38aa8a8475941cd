/*
 * Element describing a measured segment of a circular ring, stored as eight Int16 values after the
 * header. The values are x, y, width, rotation, ring width, segment start, segment end and
 * direction. Only Size.Width is stored, and reading sets the size to a square of that width. A new
 * element starts with a segment from 4500 to −4500.
 */
using System;
using System.Drawing;
using System.IO;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
   public class MeasureCircleRingSegmentElement : GeometryElement
   {
      public static readonly short MeasureCircleRingSegmentTypeCode = 9;
      /// <summary>
      /// ByteLength is 4 header bytes + 16 = 20.
      /// </summary>
      protected internal static readonly int MeasureCircleRingSegmentAdditionalByteLength = 2*8; // the eight Int16 values of WriteData
      int ringWidth;
      int segmentStart;
      int segmentEnd;
      ArrowDirection direction;

      public MeasureCircleRingSegmentElement()
         : base(MeasureCircleRingSegmentTypeCode)
      {
         segmentStart = 4500;
         segmentEnd = -4500;
      }

      public override Int32[] AngleArray(Position reference, bool tracked)
      {
         // A single zero, whatever the location, reference or tracked flag.
         return new int[1];
      }

      public Int32 SegmentEnd
      {
         get { return segmentEnd; }
         set
         {
            segmentEnd = value;
         }
      }

      public Int32 SegmentStart
      {
         get { return segmentStart; }
         set
         {
            segmentStart = value;
         }
      }

      public Int32 RingWidth
      {
         get { return ringWidth; }
         set
         {
            ringWidth = value;
         }
      }

      public ArrowDirection Direction
      {
         get { return direction; }
         set
         {
            direction = value;
         }
      }

      protected internal override int ByteLength
      {
         get
         {
            return base.ByteLength + MeasureCircleRingSegmentAdditionalByteLength;
         }
      }

      protected internal override void ReadData(BinaryReader reader)
      {
         short lx = reader.ReadInt16();
         short ly = reader.ReadInt16();
         short w = reader.ReadInt16();
         short lr = reader.ReadInt16();
         this.RingWidth = reader.ReadInt16();
         this.SegmentStart = reader.ReadInt16();
         this.SegmentEnd = reader.ReadInt16();
         short direction = reader.ReadInt16();
         // Only −1 maps to outsideToInside; every other stored value becomes insideToOutside.
         this.direction = (direction == -1) ? ArrowDirection.outsideToInside : ArrowDirection.insideToOutside;
         this.Location = new Position(lx, ly, lr);
         // The height is not stored, so the one width fills both dimensions.
         this.Size = new Size(w, w);
      }

      protected internal override void WriteData(BinaryWriter writer)
      {
         // GeometryElement.WriteData writes nothing, so the first bytes after the header are the
         // location.
         base.WriteData(writer);

         writer.Write((Int16)(Location.X));
         writer.Write((Int16)(Location.Y));
         writer.Write((Int16)(Size.Width));
         writer.Write((Int16)(Location.Rotation));
         writer.Write((Int16)(RingWidth));
         writer.Write((Int16)(SegmentStart));
         writer.Write((Int16)(SegmentEnd));
         // The enum is written through an Int16 cast. Direction survives a round trip only if
         // outsideToInside converts to −1, since ReadData maps just that value back to
         // outsideToInside.
         writer.Write((Int16)(Direction));
      }

      public override String TypeName
      {
         get { return Resources.MeasureCircleRingSegmentTypeName; }
      }

      /// <summary>
      /// Compares all stored fields plus the derived Size; only another
      /// MeasureCircleRingSegmentElement can be equal.
      /// </summary>
      public override bool IsEqualTo(GeometryElement other)
      {
         if (other is MeasureCircleRingSegmentElement)
         {
            MeasureCircleRingSegmentElement otherElement = (MeasureCircleRingSegmentElement)other;

            if (this.ByteLength != otherElement.ByteLength)
            { return false; }
            if (this.Flags != otherElement.Flags)
            { return false; }
            if (!this.Location.Equals(otherElement.Location))
            { return false; }
            if (!this.Size.Equals(otherElement.Size))
            { return false; }
            if (this.TypeCode != otherElement.TypeCode)
            { return false; }
            if (this.TypeName != otherElement.TypeName)
            { return false; }
            if (this.RingWidth != otherElement.RingWidth)
            { return false; }
            if (this.SegmentEnd != otherElement.SegmentEnd)
            { return false; }
            if (this.SegmentStart != otherElement.SegmentStart)
            { return false; }
            if (this.Direction != otherElement.Direction)
            { return false; }
            return true;
         }
         return false;
      }
   }
}
