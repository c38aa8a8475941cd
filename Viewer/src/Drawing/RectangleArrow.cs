namespace Viewer.Drawing
{
  using System.Drawing;
  using System.Drawing.Drawing2D;

  /// <summary>
  /// A rotated rectangle with an arrow along its length that shows the search direction.
  /// </summary>
  public class RectangleArrow : TeachElement
  {
    public RectangleArrow(int x, int y, int deltaX, int deltaY, int rotation) : base(x, y, deltaX, deltaY, rotation) { }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddRectangle(new RectangleF(-DeltaX, -DeltaY, 2 * DeltaX, 2 * DeltaY));
      AddArrow(path, new PointF(-DeltaX, 0), new PointF(DeltaX, 0), System.Math.Min(DeltaX, 8));
      return path;
    }
  }
}
