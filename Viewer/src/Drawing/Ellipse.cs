/*
 * Ellipse is a TeachElement whose local path is an ellipse centered at the origin with radii
 * DeltaX and DeltaY. Its Area is π · DeltaX · DeltaY truncated, so radii 10 and 5 give 157.
 */
namespace Viewer.Drawing
{
  using System.Drawing;
  using System.Drawing.Drawing2D;

  /// <summary>
  /// A rotated ellipse with the radii DeltaX and DeltaY.
  /// </summary>
  public class Ellipse : TeachElement
  {
    public Ellipse(int x, int y, int deltaX, int deltaY, int rotation) : base(x, y, deltaX, deltaY, rotation) { }

    public Ellipse(Point center, int radiusX, int radiusY) : base(center.X, center.Y, radiusX, radiusY, 0) { }

    public override int Area { get { return (int)(System.Math.PI * DeltaX * DeltaY); } }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddEllipse(-DeltaX, -DeltaY, 2 * DeltaX, 2 * DeltaY);
      return path;
    }
  }
}
