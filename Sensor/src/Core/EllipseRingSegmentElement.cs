/*
 * Adds a ring width and a start and end angle to the simple-element data, and moves them to and
 * from a binary stream. ReadData and WriteData let the base handle its own bytes first, then
 * handle the three extra values as Int16 in one fixed order. ByteLength adds the same six bytes to
 * the base length. IsEqualTo checks the shared header and geometry before the three extra values.
 */
using System;
using System.Drawing;
using System.IO;

using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
   /// <summary>
   /// Ellipse with a ring width and an angular segment added after the base simple-element data.
   /// </summary>
   public class EllipseRingSegmentElement : SimpleGeometryElement
   {
      /// <summary>
      /// Passed to the base constructor, and IsEqualTo compares it through TypeCode.
      /// </summary>
      public static readonly short EllipseRingSegmentTypeCode = 3;
      /// <summary>
      /// Three Int16 fields give six extra bytes, matching ReadData and WriteData.
      /// </summary>
      protected internal static readonly int EllipseRingSegmentAdditionalByteLength = 6;
      /// <summary>
      /// The three values are Int32 in memory but only Int16 on the wire, so they must stay within
      /// -32768 to 32767 to survive a write and a read.
      /// </summary>
      int ringWidth;
      int segmentStart;
      int segmentEnd;

      public EllipseRingSegmentElement()
         : base(EllipseRingSegmentTypeCode)
      {
         // Default segment runs from plus to minus 45 degrees in hundredths of a degree.
         segmentStart = 4500;
         segmentEnd = -4500;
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

      /// <summary>
      /// Must stay in step with WriteData: if the base reports N bytes, this gives N plus 6.
      /// </summary>
      protected internal override int ByteLength
      {
         get
         {
            return base.ByteLength + EllipseRingSegmentAdditionalByteLength;
         }
      }

      protected internal override void ReadData(BinaryReader reader)
      {
         // The base data comes first; the extra fields follow in the same order WriteData uses.
         base.ReadData(reader);
         RingWidth = reader.ReadInt16();
         SegmentStart = reader.ReadInt16();
         SegmentEnd = reader.ReadInt16();
      }

      protected internal override void WriteData(BinaryWriter writer)
      {
         base.WriteData(writer);
         // Each cast keeps only the low 16 bits, so a ring width of 40000 is written as -25536 and
         // is read back as that value.
         writer.Write((Int16)(RingWidth));
         writer.Write((Int16)(SegmentStart));
         writer.Write((Int16)(SegmentEnd));
      }

      public override String TypeName
      {
         get { return Resources.EllipseRingSegmentTypeName; }
      }

      public override bool IsEqualTo(GeometryElement other)
      {
         // Null or any other type fails this test and compares unequal. A derived type passes and
         // is compared only on the fields below.
         if (other is EllipseRingSegmentElement)
         {
            EllipseRingSegmentElement otherElement = (EllipseRingSegmentElement)other;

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
            return true;
         }
         return false;
      }
   }
}
