/*
 * Carries a list of LineSegment objects as a property value. The payload is a 12-byte header
 * (format, segment count, total pixel count) followed by each segment's own bytes, which
 * LineSegment.ReadThrough and WriteThrough handle. Only the LineSegments8Bpp format is decoded.
 * PatternValueBuilder supplies an empty pattern in that format.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Foundation;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a pattern of line segments.
	/// </summary>
	public class PatternValue : Value
	{
		public static readonly byte PatternTypeCode = 7;

		/// <summary>
		/// FormatType, Count, TotalPixels
		/// </summary>
		protected internal static readonly int StaticSize = 3 * sizeof(Int32);

		public PatternValue() : base(PatternTypeCode)
		{
			format = PatternFormat.LineSegments8Bpp;
			segments = new List<LineSegment>();
		}

		public IList<LineSegment> Segments
		{
			// Returns a fresh copy on every call, so callers cannot change the held segments
			// through it. Size, SegmentDataSize and WriteData each work on such a copy.
			get { return new List<LineSegment>(segments); }
		}

		public PatternFormat Format
		{
			get { return format; }
		}

		public override int Size
		{
			get { return StaticSize + SegmentDataSize; }
		}


		/// <summary>
		/// The sum of each segment's own Size; with no segments, Size is just the 12-byte header.
		/// </summary>
		protected internal virtual int SegmentDataSize
		{
			get
			{
				int totalSize = 0;
				foreach (LineSegment segment in Segments)
				{
					totalSize += segment.Size;
				}
				return totalSize;
			}
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			if (length < StaticSize)
				ThrowInvalidDataSize(length);

			// Segments are cleared first so a repeated read never mixes old and new segments. An
			// unknown format therefore leaves the list empty.
			segments.Clear();
			format = (PatternFormat)reader.ReadInt32();
			if (format != PatternFormat.LineSegments8Bpp)
			{
				PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyTraceId.UnknownSubProperty,
												"Ignoring overlay with unknown format: {0}", format);
				return;
			}

			int numSegments = reader.ReadInt32();
			if (numSegments < 0)
				throw new InvalidDataException(ResourceUtils.FormatString(this, "ErrorInvalidSegmentCount", numSegments));

			// The pixel total is only checked for being non-negative. It is not stored, and
			// WriteData recomputes it.
			int totalPixels = reader.ReadInt32();
			if (totalPixels < 0)
				throw new InvalidDataException(ResourceUtils.FormatString(this, "ErrorInvalidPixelCount", totalPixels));

			for (int i = 0; i < numSegments; i++)
			{
				LineSegment segment = LineSegment.ReadThrough(reader);
				// Null results from ReadThrough are skipped, so the list can end up shorter than
				// numSegments.
				if (segment != null)
				{
					segments.Add(segment);
				}
			}
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Format
			writer.Write((int)Format);

			// Num segments
			writer.Write(Segments.Count);

			// Num pixels
			int totalPixels = 0;
			// Total pixels is the sum of Pixels.Length over all segments; segments of 4 and 6
			// pixels, for example, write 10.
			foreach (LineSegment segment in Segments)
			{
				totalPixels += segment.Pixels.Length;
			}
			writer.Write(totalPixels);

			// Actual segments
			foreach (LineSegment segment in Segments)
			{
				segment.WriteThrough(writer);
			}
		}

		public override string ToString()
		{
			return string.Format("Format = {0} Segments = {{{1}}}", Format, Segments);
		}

		#region Private
		#endregion

		#region Fields

		private PatternFormat format;
		private IList<LineSegment> segments;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="PatternValue"/> objects.
	/// </summary>
	/// <seealso cref="PatternValue"/>
	public class PatternValueBuilder : ValueBuilder
	{
		public PatternValueBuilder()
			: base(PatternValue.PatternTypeCode)
		{ }

		public override Value BuildDefaultValue()
		{
			return new PatternValue();
		}
	}
}
