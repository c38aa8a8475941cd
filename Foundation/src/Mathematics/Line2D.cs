/*
 * An unbounded line stored as a base point and a direction; each parameter a gives Point +
 * a*Vector, and subclasses override the intersection to restrict which values of a they accept.
 */
namespace Foundation.Mathematics
{
	public class Line2D
	{
		private Vector2D vector;
		private Point2D point;

		public Line2D() : this(new Vector2D(), new Point2D()) { }

		public Line2D(Vector2D vector, Point2D point)
		{
			this.vector = vector;
			this.point = point;
		}

		public Vector2D Vector
		{
			get { return vector; }
			set { vector = value; }
		}

		public Point2D Point
		{
			get { return point; }
			set { point = value; }
		}
		
		public virtual Point2D CalculateIntersectionPoint(Line2D line2)
		{
			double a = 0;
			return CalculateIntersectionPoint(line2, ref a);
		}

		public virtual Point2D CalculateIntersectionPoint(Line2D line2, ref double a)
		{
			double denominator = this.Vector.Y * line2.Vector.X - line2.Vector.Y * this.Vector.X;
			// The denominator is the cross product of both directions; it is zero for parallel
			// lines or a zero-length vector, and then null is returned.
			if (denominator == 0) return null;
			
			// a is the parameter on this line; e.g. point (0,0) with direction (1,1) against point
			// (2,0) with direction (0,1) gives denominator -1, a = 2 and intersection (2,2).
			a = (line2.Point.Y * line2.Vector.X + this.Point.X * line2.Vector.Y - line2.Point.X * line2.Vector.Y - this.Point.Y * line2.Vector.X) / denominator; // this.Point.X * line2.Vector.Y - this.Point.Y * line2.Vector.X - line2.Point.X * line2.Vector.Y + line2.Point.Y * line2.Vector.X
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}

		public override string ToString()
		{
			return "Point: " + point.ToString() + ", Vector: " + vector.ToString();
		}
	}
}
