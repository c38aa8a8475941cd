namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Viewer.Services;

  /// <summary>
  /// A search rectangle (half extents DeltaX1/DeltaY1) with an arrow in its search direction and a
  /// reference line across it, Offset along the arrow from the center.
  /// </summary>
  public class EdgePosition : TeachElement
  {
    public EdgePosition(int x, int y, ArrowDirection direction1, short offset, int deltaX1, int deltaY1, int rotation)
      : base(x, y, 0, 0, rotation)
    {
      Direction1 = direction1;
      Offset = offset;
      DeltaX1 = deltaX1;
      DeltaY1 = deltaY1;
      Capability |= TeachElementCapabilities.SupportsWidth | TeachElementCapabilities.IsWidthResizeable;
    }

    public override int DeltaX { get { return DeltaX1; } set { DeltaX1 = value; } }

    public override int DeltaY { get { return DeltaY1; } set { DeltaY1 = value; } }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddRectangle(new RectangleF(-DeltaX1, -DeltaY1, 2 * DeltaX1, 2 * DeltaY1));
      int s = (short)Direction1;
      AddArrow(path, new PointF(-s * DeltaX1, 0), new PointF(s * DeltaX1, 0), Math.Min(DeltaX1, 8));
      path.StartFigure();
      path.AddLine(Offset, -DeltaY1, Offset, DeltaY1);
      return path;
    }

    /// <summary>
    /// Adds the top end of the reference line, which sets the Offset.
    /// </summary>
    internal override List<Handle> GetHandles(float unit)
    {
      List<Handle> handles = base.GetHandles(unit);
      if (GetCapability(TeachElementCapabilities.IsWidthResizeable))
        handles.Add(new Handle(Offset, -DeltaY1, StateChangedEventArgs.OperationType.WidthResize, 0));
      return handles;
    }

    internal override void Drag(Handle handle, PointF p)
    {
      if (handle.Type == StateChangedEventArgs.OperationType.WidthResize)
        Offset = (int)Math.Round(p.X);
      else
        base.Drag(handle, p);
    }
  }
}
