/*
 * Stores a point as an angle in radians and a distance from the origin, converting to and from
 * PointF with cosine, sine and Atan2. Equality between two polar values compares the stored fields
 * exactly, while equality against a PointF compares after converting to Cartesian form.
 */
using System;
using System.Drawing;


namespace Foundation.Forms
{
    class PolarPoint
    {
        public PolarPoint()
        {
        }
    }

    public struct PolarPointF
    {
        public static readonly PolarPointF Empty = new PolarPointF(0.0f, 0.0f);

        float angle;
        float distance;

        public PolarPointF(float angle, float distance)
        {
            // Only angles above pi are brought down by whole turns; for example 4 becomes about
            // -2.283. Angles at or below -pi are left as given.
            while (angle > (float)Math.PI)
                angle -= (float)(2 * Math.PI);

            this.angle = angle;
            this.distance = distance;
        }

        public PolarPointF(PointF point)
        {
            distance = (float)Math.Sqrt(point.X * point.X + point.Y * point.Y);
            // Atan2 yields an angle in -pi..pi, and the point (0,0) gives angle 0 and distance 0,
            // which equals Empty.
            angle = (float)Math.Atan2(point.Y, point.X);
        }

        public float Angle
        {
            get { return angle; }
            // The setter stores the value without the reduction the constructor applies.
            set { angle = value; }
        }

        public float Distance
        {
            get { return distance; }
            set { distance = value; }
        }

        public PointF ToPointF()
        {
            PointF ret = new PointF();

            ret.X = (float)Math.Cos(angle) * distance;
            ret.Y = (float)Math.Sin(angle) * distance;

            return ret;
        }

        public bool IsEmpty
        {
            get { return angle == 0.0f && distance == 0.0f; }
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{{Angle = {0}, Distance = {1}}}", new object[] {
            angle, distance});
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool ret = false;

            if (obj is PolarPointF)
            {
                PolarPointF comp = (PolarPointF)obj;

                if (comp.Angle == this.Angle && comp.Distance == this.Distance)
                    ret = comp.GetType().Equals(this.GetType());
            }

            return ret;
        }

        public static bool operator ==(PolarPointF left, PolarPointF right)
        {
            return (left.Angle == right.Angle && left.Distance == right.Distance);
        }

        /// <summary>
        /// Because this comparison is in Cartesian form, a distance of 0 with any angle equals
        /// PointF (0,0), though such a value differs from Empty under the polar == operator.
        /// </summary>
        public static bool operator ==(PolarPointF left, PointF right)
        {
            return left.ToPointF() == right;
        }

        public static bool operator ==(PointF left, PolarPointF right)
        {
            return left == right.ToPointF();
        }

        public static bool operator !=(PolarPointF left, PolarPointF right)
        {
            return !(left == right);
        }

        public static bool operator !=(PolarPointF left, PointF right)
        {
            return !(left == right);
        }

        public static bool operator !=(PointF left, PolarPointF right)
        {
            return !(left == right);
        }
    }
}
