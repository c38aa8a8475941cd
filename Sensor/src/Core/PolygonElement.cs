/*
 * Stores a geometry element made of several polygons, each an ordered list of PolygonPoint values,
 * and serializes them in a count-prefixed binary layout. ReadData and WriteData share one field
 * order: an Int16 polygon count, then per polygon an Int16 point count, then per point two
 * Singles, a connection byte, and an Int16 height only for circle-segment connections. ByteLength
 * computes the size of that layout from the current polygons, so it has to change whenever the
 * layout does. IsEqualTo compares the header values and then every point in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core {
    public class PolygonElement : GeometryElement {
        /// <summary>
        /// The outer list holds the polygons and the inner lists hold their points in order. The
        /// property hands out this same list reference, so callers edit it in place.
        /// </summary>
        List<List<PolygonPoint>> polygons;

        /// <summary>
        /// Type code 4 is the key for PolygonElementBuilder in the factory roster, and no other
        /// element type may use it.
        /// </summary>
        public static readonly Int16 PolygonTypeCode   = 4;

        public PolygonElement() : base(PolygonTypeCode) {
            polygons = new List<List<PolygonPoint>>();
        }

        public List<List<PolygonPoint>> Polygons {
            get { return polygons; }
            set { polygons = value; }
        }

        /// <summary>
        /// Walks every point on each call, so the cost grows with the point count. Example: one
        /// polygon of three points, one of them a circle segment, gives StaticByteLength + 2 + 2 +
        /// 3 × 9 + 2 = StaticByteLength + 33.
        /// </summary>
        protected internal override int ByteLength {
            get {
                int result = StaticByteLength + 2;  // number of polygons in the collection
                foreach (List<PolygonPoint> polygon in polygons) {
                    result += 2;    // number of point in the polygon
                    foreach (PolygonPoint point in polygon) {
                        // Two 4-byte Singles plus one connection byte.
                        result += 9;    // x, y, type
                        if (point.Connection == PolygonPoint.ConnectionType.CircleSegment) {
                            result += 2;    // height (radius) in case of polygon segment
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Replaces the polygon list instead of appending to it, so earlier contents are dropped. A
        /// count of zero or below yields no polygons.
        /// </summary>
        protected internal override void ReadData(BinaryReader reader) {
            polygons = new List<List<PolygonPoint>>();
            int polygonCount = reader.ReadInt16();
            for (int pCount = 0; pCount < polygonCount; pCount++) {
                List<PolygonPoint> currentPolygon = new List<PolygonPoint>();
                int pointCount = reader.ReadInt16();
                for (int actPCount = 0; actPCount < pointCount; actPCount++) {
                    PolygonPoint newPoint = new PolygonPoint();
                    Single ordX = reader.ReadSingle();
                    Single ordY = reader.ReadSingle();
                    newPoint.Point = new PointF(ordX, ordY);
                    // The byte is cast to the enum without a range check. Any value other than
                    // CircleSegment is read with no height, which matches what WriteData writes.
                    newPoint.Connection =
                               (PolygonPoint.ConnectionType)(reader.ReadByte());
                    if (newPoint.Connection == PolygonPoint.ConnectionType.CircleSegment) {
                        newPoint.Height = reader.ReadInt16();
                    }
                    currentPolygon.Add(newPoint);
                }
                polygons.Add(currentPolygon);
            }
        }

        protected internal override void WriteData(BinaryWriter writer) {
            // If Polygons is null, nothing is written, not even the polygon count.
            if (polygons == null)
                return;
            // first, write the number of polygons available in this collection
            writer.Write((Int16)polygons.Count);
            // then iterate over all polygon
            for (int i = 0; i < polygons.Count; i++) {
                // write the number of data point available for this polygon
                writer.Write((Int16)polygons[i].Count);
                for (int j = 0; j < polygons[i].Count; j++) {
                    writer.Write((Single)polygons[i][j].Point.X);
                    writer.Write((Single)polygons[i][j].Point.Y);
                    writer.Write((Byte)polygons[i][j].Connection);
                    if (polygons[i][j].Connection == PolygonPoint.ConnectionType.CircleSegment) {
                        // Height is narrowed from Int32 to Int16, so only values within the Int16
                        // range survive a round trip.
                        writer.Write((Int16)polygons[i][j].Height);
                    }
                }
            }
        }

        public override string TypeName {
            get { return Resources.PolygonTypeName; }
        }


        /// <summary>
        /// The header fields come first. A ByteLength mismatch already rejects elements that differ
        /// in point counts or in the number of circle segments. Polygons and their points are then
        /// compared by position, so the same points in another order are unequal.
        /// </summary>
        public override bool IsEqualTo(GeometryElement other) {
            PolygonElement otherElement = other as PolygonElement;
            if (otherElement != null) {
                if (this.ByteLength != otherElement.ByteLength)
                    return false;
                if (this.Flags != otherElement.Flags)
                    return false;
                if (!this.Location.Equals(otherElement.Location))
                    return false;
                if (!this.Size.Equals(otherElement.Size))
                    return false;
                if (this.TypeCode != otherElement.TypeCode)
                    return false;
                if (this.TypeName != otherElement.TypeName)
                    return false;
                // finally test, if our sets of polygons are equal.
                if (this.Polygons.Count != otherElement.Polygons.Count)
                    return false;
                for (int counter = 0; counter < this.Polygons.Count; counter++) {
                    List<PolygonPoint> thisCurrentPoly = this.Polygons[counter];
                    List<PolygonPoint> otherCurrentPoly = otherElement.Polygons[counter];
                    if (thisCurrentPoly.Count != otherCurrentPoly.Count)
                        return false;
                    for (int coordCount = 0; coordCount < thisCurrentPoly.Count; coordCount++) {
                        // Uses PolygonPoint.Equals, which compares the height, the connection and
                        // the coordinates.
                        if (!thisCurrentPoly[coordCount].Equals(otherCurrentPoly[coordCount]))
                            return false;
                    }
                }
                return true;
            }
            else
                return false;
        }
    }
}
