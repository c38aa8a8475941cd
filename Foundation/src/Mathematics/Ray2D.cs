/*
 * A ray that starts at Point and runs along Vector; it reuses the line intersection but keeps only
 * parameters a of 0 or more.
 */
namespace Foundation.Mathematics
{
	public class Ray2D : Line2D
	{
		public Ray2D() : base(new Vector2D(), new Point2D()) { }

		public Ray2D(Vector2D vector, Point2D point) : base(vector, point) { }

		public override Point2D CalculateIntersectionPoint(Line2D line2, ref double a)
		{
			double denominator = this.Vector.Y * line2.Vector.X - line2.Vector.Y * this.Vector.X;
			if (denominator == 0) return null;

			a = (line2.Point.Y * line2.Vector.X + this.Point.X * line2.Vector.Y - line2.Point.X * line2.Vector.Y - this.Point.Y * line2.Vector.X) / denominator; // a s.t. {a >= 0}
			// A negative a lies behind the start point, so null is returned; a = 0 is the start
			// itself and is accepted.
			if (a < 0) return null;
			
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}
	}
}
