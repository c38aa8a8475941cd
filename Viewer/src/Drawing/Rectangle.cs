/*
 * Rectangle is a TeachElement whose local path spans −DeltaX to DeltaX and −DeltaY to DeltaY, so
 * the deltas are half sides. DeltaX 20 and DeltaY 10 draw a 40 by 20 rectangle before rotation.
 */
namespace Viewer.Drawing
{
  using System.Drawing;
  using System.Drawing.Drawing2D;

  /// <summary>
  /// A rotated rectangle; a zero-sized one only anchors its texts.
  /// </summary>
  public class Rectangle : TeachElement
  {
    public Rectangle(int x, int y, int deltaX, int deltaY, int rotation) : base(x, y, deltaX, deltaY, rotation) { }

    public Rectangle(int x, int y, int deltaX, int deltaY) : base(x, y, deltaX, deltaY, 0) { }

    public Rectangle(Point center, int deltaX, int deltaY) : base(center.X, center.Y, deltaX, deltaY, 0) { }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddRectangle(new RectangleF(-DeltaX, -DeltaY, 2 * DeltaX, 2 * DeltaY));
      return path;
    }
  }
}
