namespace Viewer.Drawing
{
  using System.Drawing;

  /// <summary>
  /// A half line from Center in the direction Rotation.
  /// </summary>
  public class Ray : Line
  {
    public Ray(Point point, int rotation) : base(point, rotation) { }

    protected override float From { get { return 0; } }
  }
}
