/*
 * Decodes and encodes the reply to the determine preview command. The reply is a 16-bit error
 * code. Only when that code is Success does a 16-bit sample count follow, and then for each sample
 * its line segments, its used edge points, its filtered edge points and a 32-bit function error
 * code. ReadData fills four parallel arrays indexed by sample, and WriteData walks them in the
 * same order, so a written response reads back with the same layout. Segments are handed to
 * LineSegment.ReadThrough and WriteThrough, while points are raw pairs of 32-bit X and Y.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using Sensor.Core;

namespace Sensor.IO
{
    public class DeterminePreviewResponse : Response
    {
        /// <summary>
        /// An error code of 0 is the only value that is followed by sample data.
        /// </summary>
        public static readonly short Success = 0;

        /// <summary>
        /// The device's own result code, kept apart from the status passed to the base constructor.
        /// </summary>
        private short errorCode;

        /// <summary>
        /// Holds one entry per sample: the 32-bit code read after that sample's two point lists.
        /// </summary>
        private int[] functionErrorCodeArray;

        /// <summary>
        /// This array and the point arrays are parallel, so index i in each belongs to sample i.
        /// </summary>
        private System.Collections.Generic.List<Sensor.Core.LineSegment>[] segmentsArray;

        private System.Collections.Generic.List<System.Drawing.Point>[] usedEdgepointsArray;

        private System.Collections.Generic.List<System.Drawing.Point>[] filteredEdgepointsArray;

        private int[] angleArray;

        private int[] orderArray;

        /// <summary>
        /// Uses a status of 0 when none is given.
        /// </summary>
        public DeterminePreviewResponse()
            : this(0) {}

        public DeterminePreviewResponse(short status)
            : base(status, DeterminePreviewRequest.DeterminePreviewCommand) {
            // Starting at Success means a response built for sending writes its sample data unless
            // ErrorCode is changed.
            this.errorCode = Success;
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        public int[] FunctionErrorCodeArray {
            get => this.functionErrorCodeArray;
            set => this.functionErrorCodeArray = value;
        }

        public List<LineSegment>[] SegmentsArray {
            get => this.segmentsArray;
            set => this.segmentsArray = value;
        }

        public System.Collections.Generic.List<System.Drawing.Point>[] UsedEdgepointsArray {
            get => this.usedEdgepointsArray;
            set => this.usedEdgepointsArray = value;
        }

        public System.Collections.Generic.List<System.Drawing.Point>[] FilteredEdgepointsArray {
            get => this.filteredEdgepointsArray;
            set => this.filteredEdgepointsArray = value;
        }

        public int[] AngleArray {
            get => this.angleArray;
            set => this.angleArray = value;
        }

        public int[] OrderArray {
            get => this.orderArray;
            set => this.orderArray = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // The error code comes first. Any value other than Success ends the read here and
            // leaves the arrays untouched, which means null on a new instance.
            this.ErrorCode = reader.ReadInt16();
            if (this.ErrorCode != Success) {
                return;
            }

            // The sample count is a 16-bit value, while the per-sample counts below are 32-bit.
            var sampleArraySize = reader.ReadInt16();

            // All four arrays get the same length, which keeps them parallel for callers and for
            // WriteData.
            this.functionErrorCodeArray = new int[sampleArraySize];
            this.segmentsArray = new System.Collections.Generic.List<Sensor.Core.LineSegment>[sampleArraySize];
            this.usedEdgepointsArray = new System.Collections.Generic.List<System.Drawing.Point>[sampleArraySize];
            this.filteredEdgepointsArray = new System.Collections.Generic.List<System.Drawing.Point>[sampleArraySize];

            for (var sampleIndex = 0; sampleIndex < sampleArraySize; sampleIndex++) {
                // The list is created before its count is read, so every sample slot is non-null
                // even when the count is 0.
                this.segmentsArray[sampleIndex] = new System.Collections.Generic.List<Sensor.Core.LineSegment>();
                var segmentCount = reader.ReadInt32();
                // A negative count stops the read with an InvalidDataException whose message is
                // built from the resource text and the count.
                if (segmentCount < 0) {
                    throw new InvalidDataException(
                        ResourceUtils.FormatString(
                            this,
                            "ErrorInvalidSegmentCount",
                            new object[] { segmentCount }));
                }

                for (var segmentIndex = 0; segmentIndex < segmentCount; segmentIndex++) {
                    var segment = Sensor.Core.LineSegment.ReadThrough(reader);
                    // Segments that ReadThrough returns as null are dropped. With a count of 3 and
                    // one null, the list holds 2 entries, and a later write sends 2.
                    if (segment != null) {
                        this.segmentsArray[sampleIndex].Add(segment);
                    }
                }

                this.usedEdgepointsArray[sampleIndex] = new System.Collections.Generic.List<System.Drawing.Point>();
                var pointCount = reader.ReadInt32();
                if (pointCount < 0) {
                    throw new InvalidDataException(
                        ResourceUtils.FormatString(
                            this,
                            "ErrorInvalidPointCount",
                            new object[] { pointCount }));
                }

                for (var pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                    // Each point is two 32-bit values, X then Y, so a count of 2 consumes 16
                    // bytes.
                    var x = reader.ReadInt32();
                    var y = reader.ReadInt32();
                    this.usedEdgepointsArray[sampleIndex].Add(new System.Drawing.Point(x, y));
                }

                this.filteredEdgepointsArray[sampleIndex] = new System.Collections.Generic.List<System.Drawing.Point>();
                // The filtered list reuses pointCount and follows the same count-then-pairs layout
                // as the used list.
                pointCount = reader.ReadInt32();
                if (pointCount < 0) {
                    throw new InvalidDataException(
                        ResourceUtils.FormatString(
                            this,
                            "ErrorInvalidPointCount",
                            new object[] { pointCount }));
                }

                for (var pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                    var x = reader.ReadInt32();
                    var y = reader.ReadInt32();
                    this.filteredEdgepointsArray[sampleIndex].Add(new System.Drawing.Point(x, y));
                }

                // The function error code closes each sample, so the next sample's segment count
                // starts right after it.
                this.functionErrorCodeArray[sampleIndex] = reader.ReadInt32();
            }
        }

        /// <summary>
        /// The writer takes the sample count from segmentsArray alone, so the other arrays need at
        /// least that many entries. Like the reader, it puts the function error code after the point lists.
        /// </summary>
        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            // This mirrors ReadData: for an error code other than Success, only the 16-bit code is
            // written.
            writer.Write(this.ErrorCode);
            if (this.ErrorCode != Success) {
                return;
            }

            // The count is written as 16 bits to match the ReadInt16 on the read side.
            writer.Write((short) this.segmentsArray.Length);

            for (var sampleIndex = 0; sampleIndex < this.segmentsArray.Length; sampleIndex++) {
                var segmentCount = this.segmentsArray[sampleIndex].Count;
                // The list's Count goes out as a 32-bit value, which matches the ReadInt32 on the
                // read side.
                writer.Write(segmentCount);

                for (var segmentIndex = 0; segmentIndex < segmentCount; segmentIndex++) {
                    // WriteThrough must emit exactly the bytes that LineSegment.ReadThrough
                    // consumes, or the reader loses its place in the stream.
                    this.segmentsArray[sampleIndex][segmentIndex].WriteThrough(writer);
                }

                var pointCount = this.usedEdgepointsArray[sampleIndex].Count;
                writer.Write(pointCount);

                for (var pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                    // X is written before Y, in the same order that ReadData reads them.
                    writer.Write(this.usedEdgepointsArray[sampleIndex][pointIndex].X);
                    writer.Write(this.usedEdgepointsArray[sampleIndex][pointIndex].Y);
                }

                pointCount = this.filteredEdgepointsArray[sampleIndex].Count;
                writer.Write(pointCount);

                for (var pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                    writer.Write(this.filteredEdgepointsArray[sampleIndex][pointIndex].X);
                    writer.Write(this.filteredEdgepointsArray[sampleIndex][pointIndex].Y);
                }

                writer.Write(this.functionErrorCodeArray[sampleIndex]);
            }
        }
    }
}
