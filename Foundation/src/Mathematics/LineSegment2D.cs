/*
 * A segment stored as its start point plus the vector to its end point, so parameter 0 is the
 * start and 1 the end; each intersection method rejects crossings outside that range.
 */
namespace Foundation.Mathematics
{
	public class LineSegment2D : Line2D
	{
		public LineSegment2D(Point2D startPoint, Point2D endPoint) : base(new Vector2D(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y), startPoint) { }

		/// <summary>
		/// The end point is derived rather than stored; setting it keeps the start point and
		/// recomputes the vector.
		/// </summary>
		public Point2D EndPoint
		{
			get { return Point.Offset(this.Vector); }
			set { this.Vector = new Vector2D(value.X - Point.X, value.Y - Point.Y); }
		}

		public override Point2D CalculateIntersectionPoint(Line2D line2, ref double a)
		{
			double denominator = this.Vector.Y * line2.Vector.X - line2.Vector.Y * this.Vector.X;
			if (denominator == 0) return null;

			a = (line2.Point.Y * line2.Vector.X + this.Point.X * line2.Vector.Y - line2.Point.X * line2.Vector.Y - this.Point.Y * line2.Vector.X) / denominator; // a s.t. {0 <= a <= 1}
			// A crossing beyond either end of this segment gives null; line2 itself is not
			// range-checked, so it acts as an unbounded line.
			if (a < 0d || a > 1d) return null;
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}

		public Point2D CalculateIntersectionPoint(Ray2D ray2)
		{
			double a = 0;
			double b = 0;
			// b receives the ray parameter.
			return CalculateIntersectionPoint(ray2, ref a, ref b);
		}

		/// <summary>
		/// Solves for the segment parameter a and the ray parameter b; this denominator uses the
		/// opposite sign convention to the base class, with the numerator's signs flipped to match.
		/// </summary>
		public Point2D CalculateIntersectionPoint(Ray2D ray2, ref double a, ref double b)
		{
			double denominator = this.Vector.X * ray2.Vector.Y - this.Vector.Y * ray2.Vector.X;
			if (denominator == 0) return null;

			a = (this.Point.Y * ray2.Vector.X - ray2.Point.Y * ray2.Vector.X - this.Point.X * ray2.Vector.Y + ray2.Point.X * ray2.Vector.Y) / denominator; // a s.t. {0 <= a <= 1}
			// b is taken from the Y equation when the ray has a Y component, otherwise from the X
			// equation, so neither division is by zero.
			if (ray2.Vector.Y != 0)
				b = (a * this.Vector.Y + this.Point.Y - ray2.Point.Y) / ray2.Vector.Y;
			else if (ray2.Vector.X != 0)
				b = (a * this.Vector.X + this.Point.X - ray2.Point.X) / ray2.Vector.X;
			else
				return null;

			// Only crossings inside the segment (0 to 1) and on the ray's forward side (b of 0 or
			// more) are kept.
			if(a < 0d || a > 1d || b < 0d) return null;
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}

		public override string ToString()
		{
			return "Start Point: " + Point.ToString() + ", End Point: " + EndPoint.ToString();
		}
	}
}
