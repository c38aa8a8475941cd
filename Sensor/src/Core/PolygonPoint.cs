/*
 * Holds one polygon vertex: its coordinates, its connection type, and a height that is serialized
 * only for circle-segment connections. PolygonElement fills these fields in ReadData, writes them
 * in WriteData, and compares points through Equals.
 */
using System;
using System.Drawing;

namespace Sensor.Core {
    public class PolygonPoint {
        private PointF point;

        private ConnectionType connection;

        private Int32 height;


        /// <summary>
        /// The enum is byte-backed, so Straight is stored as 0 and CircleSegment as 1 in the
        /// serialized connection byte.
        /// </summary>
        public enum ConnectionType : byte {
            Straight,
            CircleSegment,
        }

        /// <summary>
        /// Defaults to a straight connection at the origin with height 0.
        /// </summary>
        public PolygonPoint() {
            point = new PointF();
            connection = ConnectionType.Straight;
            height = 0;
        }

        public PolygonPoint(PointF point, ConnectionType connectionType, Int32 height) {
            this.point = point;
            this.connection = connectionType;
            this.height = height;
        }

        public PolygonPoint(Single x, Single y, ConnectionType connectionType, Int32 height)
           : this(new PointF(x, y), connectionType, height) {
        }

        public PointF Point {
            get { return point; }
            set { point = value; }
        }

        public ConnectionType Connection {
            get { return connection; }
            set { connection = value; }
        }

        public Int32 Height {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Compares all three fields, including Height on straight points. Serialization keeps the
        /// height only for circle segments, so a straight point with a nonzero height does not
        /// equal its own read-back copy.
        /// </summary>
        public override bool Equals(object o) {
            PolygonPoint otherPoint = o as PolygonPoint;
            if (otherPoint == null)
                return false;
            if (this.Height != otherPoint.Height)
                return false;
            if (!this.Connection.Equals(otherPoint.Connection))
                return false;
            if (!this.Point.Equals(otherPoint.Point))
                return false;
            return true;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public override string ToString() {
            return ("PolygonPoint: (" + point.X + ", " + point.Y + ", " + connection + ", " + height);
        }
    }
}
