using System;
using System.Drawing;

namespace Sensor.Core
{
    /// <summary>
    /// A location in the image with a rotation in hundredths of a degree (36000 is a full turn).
    /// A mutable struct: the property values assign its fields in place while reading.
    /// </summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(0, 0, 0);

        private int x;
        private int y;
        private int rotation;

        public Position(int x, int y, int rotation)
        {
            this.x = x;
            this.y = y;
            this.rotation = rotation;
        }

        public Position(Point point, int rotation) : this(point.X, point.Y, rotation)
        {
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Point Point
        {
            get { return new Point(x, y); }
        }

        /// <summary>
        /// The rotation in radians.
        /// </summary>
        public double RotationRAD
        {
            get { return rotation * Math.PI / 18000.0; }
        }

        public override string ToString()
        {
            return string.Format("X = {0}, Y = {1}, Rotation = {2}", x, y, rotation);
        }
    }

    /// <summary>
    /// A location with fractional coordinates and a rotation in hundredths of a degree.
    /// </summary>
    public struct PositionF
    {
        private float x;
        private float y;
        private int rotation;

        public PositionF(float x, float y, int rotation)
        {
            this.x = x;
            this.y = y;
            this.rotation = rotation;
        }

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }

    /// <summary>
    /// A circle given by its center and radius; mutable like <see cref="Position"/>.
    /// </summary>
    public struct Circle
    {
        private int x;
        private int y;
        private int radius;

        public Circle(int x, int y, int radius)
        {
            this.x = x;
            this.y = y;
            this.radius = radius;
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public int Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public Point Center
        {
            get { return new Point(x, y); }
        }

        public override string ToString()
        {
            return string.Format("X = {0}, Y = {1}, Radius = {2}", x, y, radius);
        }
    }
}
