/*
 * Holds one polygon vertex: x and y coordinates, a connection type and an integer height. Each
 * property setter stores its value and then raises PolygonPointChanged, so listeners hear about
 * every single change. The constructor writes the fields directly, so building a point raises no
 * event. copy builds a new point from the same four fields, without the old point's subscribers.
 */
using System;

namespace Viewer.Services
{
    #region Polygon Point

    public class PolygonPoint
    {
        // Event

        public event EventHandler PolygonPointChanged;
        /// <summary>
        /// Handlers get a plain EventArgs, which does not say which property changed.
        /// </summary>
        private void OnPolygonPointChanged(EventArgs eventArgs)
        {
            if (null != PolygonPointChanged)
                PolygonPointChanged(this, eventArgs);
        }



        // Constructors

        public PolygonPoint() : this(0, 0, ConnectionType.Straight, 0) { }

        public PolygonPoint(double x, double y, PolygonPoint.ConnectionType connectionType, int height)
        {
            this.x = x;
            this.y = y;
            this.connection = connectionType;
            this.height = height;
        }



        // Properties

        private double x;
        public double X
        {
            // The event fires even when the new value equals the old one.
            set { x = value; OnPolygonPointChanged(new EventArgs()); }
            get { return x; }
        }

        private double y;
        public double Y
        {
            set { y = value; OnPolygonPointChanged(new EventArgs()); }
            get { return y; }
        }

        private ConnectionType connection;
        public ConnectionType Connection
        {
            set { connection = value; OnPolygonPointChanged(new EventArgs()); }
            get { return connection; }
        }

        private int height;
        public int Height
        {
            set { height = value; OnPolygonPointChanged(new EventArgs()); }
            get { return height; }
        }



        // Methods

        public PolygonPoint copy() { return new PolygonPoint(x, y, connection, height); }
        public override string ToString() { return "PolygonPoint: (" + x + ", " + y + ", " + connection + ", " + height + ")"; }

        public override bool Equals(object o)
        {
            PolygonPoint o2 = o as PolygonPoint;
            if (null == o2) return false;
            if (Height != o2.Height) return false;
            if (!Connection.Equals(o2.Connection)) return false;
            // Casting to int truncates toward zero, so X values of 3.9 and 3.1 both give 3 and
            // count as equal, and so do -0.5 and 0.5.
            if ((int)X != (int)o2.X) return false;
            if ((int)Y != (int)o2.Y) return false;

            return true;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        #endregion



        #region Enums
        public enum ConnectionType : byte
        {
            Straight = 0,
            CircleSegment = 1,
        }
        #endregion
    }
}
