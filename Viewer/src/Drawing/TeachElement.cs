/*
 * Base class for editable image shapes, holding every property in a name-keyed dictionary that
 * raises PropertyChanged when a stored value changes. A subclass supplies only LocalPath, its
 * outline around (0,0) without rotation. ImagePath moves that outline into image pixels by
 * rotating by Rotation and translating to Center, and ToLocal/ToImage convert single points
 * between the two frames. Editing builds handles in the local frame with GetHandles, then Drag
 * takes the dragged handle and a local point and rewrites Center, DeltaX/DeltaY, Rotation, Width,
 * Begin or End. The ring helpers RingPath, RingHandles, RingDrag, OnEllipse and Sweep serve the
 * ring-shaped subclasses, and Draw fills and outlines ImagePath before drawing the three texts.
 */
namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Runtime.CompilerServices;
  using Viewer.Services;

  /// <summary>
  /// Base of the shapes that an ImageView draws and edits. Coordinates are image pixels, the
  /// rotation is in 1/100 degree (clockwise on screen), DeltaX/DeltaY are half extents. Each shape
  /// describes its outline in its own frame (center at 0,0, not rotated).
  /// </summary>
  public abstract class TeachElement : ITeachElement
  {
    #region Edit handles
    /// <summary>
    /// A point of the element that the editor lets the user drag, in the element's frame.
    /// </summary>
    internal struct Handle
    {
      /// <summary>
      /// Handle position in the element's unrotated frame, relative to Center.
      /// </summary>
      public PointF Local;
      public StateChangedEventArgs.OperationType Type;
      /// <summary>
      /// What Index means depends on the handle: corners use 0 to 3, ring handles use 0 or 1 to
      /// tell two handles of the same Type apart.
      /// </summary>
      public int Index;
      /// <summary>
      /// The image point that stays where it is while the handle is dragged.
      /// </summary>
      public PointF Anchor;

      public Handle(float x, float y, StateChangedEventArgs.OperationType type, int index)
      {
        // Anchor starts as PointF.Empty, and only the corner handles built in GetHandles set a
        // real value.
        Local = new PointF(x, y);
        Type = type;
        Index = index;
        Anchor = PointF.Empty;
      }
    }
    #endregion

    #region Fields
    /// <summary>
    /// Backing store for all properties, keyed by property name. A key that was never set reads as
    /// default(T), so an unset Width is 0 and an unset FontFamily or PolygonGroup is null.
    /// </summary>
    private Dictionary<string, object> values = new Dictionary<string, object>();
    #endregion

    #region Constructors
    protected TeachElement()
    {
      // The fill is translucent, with alpha 64 normally and 128 while highlighted. BorderColor
      // stays opaque.
      NormalColor = Color.FromArgb(64, 0, 0, 255);
      HighlightColor = Color.FromArgb(128, 0, 0, 255);
      BorderColor = TitleTextColor = ResultTextColor = TypeTextColor = Color.Blue;
      TitleTextSize = ResultTextSize = TypeTextSize = 8;
      TitleText = ResultText = TypeText = String.Empty;
      // Default capabilities, which subclass constructors extend with |= or clear through
      // SetCapability.
      Capability = TeachElementCapabilities.SupportsHighlight | TeachElementCapabilities.IsMoveable |
        TeachElementCapabilities.IsResizeable | TeachElementCapabilities.IsRotateable |
        TeachElementCapabilities.IsSensitive | TeachElementCapabilities.IsVisible;
    }

    protected TeachElement(int x, int y, int deltaX, int deltaY, int rotation) : this()
    {
      // These setters are virtual, so a subclass that redirects them, such as one mapping DeltaX
      // to DeltaX1, receives the values here, before its own constructor body runs.
      Center = new Point(x, y);
      DeltaX = deltaX;
      DeltaY = deltaY;
      Rotation = rotation;
    }
    #endregion

    #region Properties
    public event PropertyChangedEventHandler PropertyChanged;

    protected T Get<T>([CallerMemberName] string name = null)
    {
      object value;
      // CallerMemberName makes the calling property's name the key. The cast requires the stored
      // object to be exactly T or a reference type assignable to it.
      return values.TryGetValue(name, out value) ? (T)value : default(T);
    }

    protected void Set<T>(T value, [CallerMemberName] string name = null)
    {
      // The first Set of a name always stores and notifies, even with a default value. Later Sets
      // with an equal value, compared by object.Equals so null works, change nothing and raise no
      // event.
      if (values.ContainsKey(name) && Equals(values[name], value))
        return;
      values[name] = value;
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// The color in effect: HighlightColor while highlighted, else NormalColor.
    /// </summary>
    public Color Color
    {
      // The getter picks a color by IsHighlighted, but the setter always writes NormalColor.
      // Setting Color while highlighted therefore shows no change until the highlight is cleared.
      get { return IsHighlighted ? HighlightColor : NormalColor; }
      set { NormalColor = value; }
    }
    public Color HighlightColor { get { return Get<Color>(); } set { Set(value); } }
    public Color NormalColor { get { return Get<Color>(); } set { Set(value); } }
    public Color BorderColor { get { return Get<Color>(); } set { Set(value); } }
    public Color TitleTextColor { get { return Get<Color>(); } set { Set(value); } }
    public float TitleTextSize { get { return Get<float>(); } set { Set(value); } }
    public Color ResultTextColor { get { return Get<Color>(); } set { Set(value); } }
    public float ResultTextSize { get { return Get<float>(); } set { Set(value); } }
    public Color TypeTextColor { get { return Get<Color>(); } set { Set(value); } }
    public float TypeTextSize { get { return Get<float>(); } set { Set(value); } }
    public virtual Point Center { get { return Get<Point>(); } set { Set(value); } }
    public bool IsHighlighted { get { return Get<bool>(); } set { Set(value); } }
    public virtual int DeltaX { get { return Get<int>(); } set { Set(value); } }
    public virtual int DeltaY { get { return Get<int>(); } set { Set(value); } }
    public int Width { get { return Get<int>(); } set { Set(value); } }
    public int Begin { get { return Get<int>(); } set { Set(value); } }
    public int End { get { return Get<int>(); } set { Set(value); } }
    public virtual int Rotation { get { return Get<int>(); } set { Set(value); } }
    public string TitleText { get { return Get<string>(); } set { Set(value); } }
    public string ResultText { get { return Get<string>(); } set { Set(value); } }
    public string TypeText { get { return Get<string>(); } set { Set(value); } }
    public TeachElementCapabilities Capability { get { return Get<TeachElementCapabilities>(); } set { Set(value); } }
    public System.Drawing.Rectangle DirtyRect { get { return Get<System.Drawing.Rectangle>(); } set { Set(value); } }
    public bool IsDirty { get { return Get<bool>(); } set { Set(value); } }
    public FontFamily TitleFontFamily { get { return Get<FontFamily>(); } set { Set(value); } }
    public FontFamily ResultFontFamily { get { return Get<FontFamily>(); } set { Set(value); } }
    public FontFamily TypeFontFamily { get { return Get<FontFamily>(); } set { Set(value); } }
    public FontStyle TitleFontStyle { get { return Get<FontStyle>(); } set { Set(value); } }
    public FontStyle ResultFontStyle { get { return Get<FontStyle>(); } set { Set(value); } }
    public FontStyle TypeFontStyle { get { return Get<FontStyle>(); } set { Set(value); } }
    public ObservableList<ObservableList<PolygonPoint>> PolygonGroup { get { return Get<ObservableList<ObservableList<PolygonPoint>>>(); } set { Set(value); } }
    public ITeachElement ConnectedTeachElement { get { return Get<ITeachElement>(); } set { Set(value); } }
    public ConnectionTypes ConnectionType { get { return Get<ConnectionTypes>(); } set { Set(value); } }
    public Point StartPoint { get { return Get<Point>(); } set { Set(value); } }
    public Point EndPoint { get { return Get<Point>(); } set { Set(value); } }
    public int Offset { get { return Get<int>(); } set { Set(value); } }
    public int DeltaX1 { get { return Get<int>(); } set { Set(value); } }
    public int DeltaY1 { get { return Get<int>(); } set { Set(value); } }
    public int DeltaX2 { get { return Get<int>(); } set { Set(value); } }
    public int DeltaY2 { get { return Get<int>(); } set { Set(value); } }
    public ArrowDirection Direction1 { get { return Get<ArrowDirection>(); } set { Set(value); } }
    public ArrowDirection Direction2 { get { return Get<ArrowDirection>(); } set { Set(value); } }

    public string Name { get { return GetType().Name; } }

    /// <summary>
    /// Full width times full height, because DeltaX and DeltaY are half extents. For example,
    /// DeltaX 10 and DeltaY 5 give 4·10·5 = 200.
    /// </summary>
    public virtual int Area { get { return 4 * DeltaX * DeltaY; } }

    /// <summary>
    /// Bounding box of the outline in image pixels.
    /// </summary>
    public System.Drawing.Rectangle BoundingBox
    {
      get
      {
        // Builds a fresh image path on each read and disposes it. Rectangle.Round rounds the float
        // bounds to whole pixels.
        using (GraphicsPath path = ImagePath())
          return System.Drawing.Rectangle.Round(path.GetBounds());
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// The title goes centered above the bounding box.
    /// </summary>
    public virtual Point GetTextCenter()
    {
      System.Drawing.Rectangle box = BoundingBox;
      // Returns the top edge of the box. DrawTexts then shifts the title up by one text size so it
      // sits above the edge.
      return new Point(box.X + box.Width / 2, box.Top);
    }

    public void SetCapability(TeachElementCapabilities capability, bool value)
    {
      Capability = value ? Capability | capability : Capability & ~capability;
    }

    public bool GetCapability(TeachElementCapabilities capability)
    {
      // With several flags combined, this is true only when all of them are set.
      return (Capability & capability) == capability;
    }

    public bool IsEqualTo(ITeachElement element)
    {
      // Compares only the exact runtime type and the numeric geometry. Colors, texts,
      // capabilities, directions and PolygonGroup contents are not compared.
      return element != null && element.GetType() == GetType() && element.Center == Center &&
        element.DeltaX == DeltaX && element.DeltaY == DeltaY && element.Rotation == Rotation &&
        element.Width == Width && element.Begin == Begin && element.End == End && element.Offset == Offset &&
        element.DeltaX1 == DeltaX1 && element.DeltaY1 == DeltaY1 && element.DeltaX2 == DeltaX2 && element.DeltaY2 == DeltaY2;
    }
    #endregion

    #region Geometry
    /// <summary>
    /// The outline in the element's own frame.
    /// </summary>
    protected abstract GraphicsPath LocalPath();

    internal Matrix LocalToImage()
    {
      // The Matrix is created here and must be disposed by the caller, as ImagePath does.
      Matrix matrix = new Matrix();
      matrix.Translate(Center.X, Center.Y);
      // With the default prepend order, points are rotated about (0,0) first and then translated
      // to Center.
      matrix.Rotate(Rotation / 100f);
      return matrix;
    }

    internal GraphicsPath ImagePath()
    {
      // Every call builds a new path from LocalPath, so each caller owns and disposes what it gets
      // back.
      GraphicsPath path = LocalPath();
      using (Matrix matrix = LocalToImage())
        path.Transform(matrix);
      return path;
    }

    internal PointF ToLocal(PointF p)
    {
      // Inverse of ToImage: it subtracts Center, then rotates by −Rotation. The angle converts
      // from 1/100 degree to radians by ×π/18000.
      double phi = Rotation * Math.PI / 18000d, x = p.X - Center.X, y = p.Y - Center.Y;
      return new PointF((float)(Math.Cos(phi) * x + Math.Sin(phi) * y), (float)(-Math.Sin(phi) * x + Math.Cos(phi) * y));
    }

    internal PointF ToImage(PointF p)
    {
      double phi = Rotation * Math.PI / 18000d;
      // With y pointing down, a positive angle turns clockwise on screen. For example, Rotation
      // 9000 maps local (1,0) to Center + (0,1), one pixel straight down.
      return new PointF((float)(Center.X + Math.Cos(phi) * p.X - Math.Sin(phi) * p.Y), (float)(Center.Y + Math.Sin(phi) * p.X + Math.Cos(phi) * p.Y));
    }

    /// <summary>
    /// Angle of a point of the element's frame in 1/100 degree, 0 ... 35999.
    /// </summary>
    protected static int AngleOf(PointF p)
    {
      // Atan2 gives −18000…18000 after scaling, and adding 36000 before the modulo folds negatives
      // into range. For example, (0,−1) gives −9000, then 27000.
      return ((int)Math.Round(Math.Atan2(p.Y, p.X) * 18000d / Math.PI) + 36000) % 36000;
    }

    /// <summary>
    /// An elliptic ring of the given width centered on the ellipse DeltaX/DeltaY, from Begin to End
    /// (Begin equal to End is the full ring).
    /// </summary>
    protected GraphicsPath RingPath()
    {
      GraphicsPath path = new GraphicsPath();
      float w = Width / 2f, sweep = Sweep();
      // Outer edge: an arc of the ellipse grown by half the width on each semi-axis, sweeping
      // forward from Begin.
      path.AddArc(-DeltaX - w, -DeltaY - w, 2 * (DeltaX + w), 2 * (DeltaY + w), Begin / 100f, sweep / 100f);
      // Inner edge: it runs backwards from Begin+sweep so the two arcs join into one closed
      // outline. Its size is clamped to at least 1 for when Width reaches twice the radius; for
      // example, DeltaX 50 and Width 20 give an outer width of 120 and an inner width of 80.
      path.AddArc(-DeltaX + w, -DeltaY + w, Math.Max(2 * (DeltaX - w), 1), Math.Max(2 * (DeltaY - w), 1), (Begin + sweep) / 100f, -sweep / 100f);
      path.CloseFigure();
      return path;
    }

    /// <summary>
    /// The point of the ellipse DeltaX/DeltaY, grown by grow, at an angle in 1/100 degree.
    /// </summary>
    protected PointF OnEllipse(int angle, float grow)
    {
      double phi = angle * Math.PI / 18000d, a = DeltaX + grow, b = DeltaY + grow;
      // Polar radius of the ellipse at angle phi, r = ab/√((b·cosφ)²+(a·sinφ)²). For example,
      // a=40, b=20 at 9000 gives r=20 and the point (≈0, 20). grow is added to both semi-axes.
      double r = a * b / Math.Sqrt(Math.Pow(b * Math.Cos(phi), 2) + Math.Pow(a * Math.Sin(phi), 2));
      return new PointF((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)));
    }

    /// <summary>
    /// Handles of a ring: its radii, its width in the middle of the segment, the segment's ends.
    /// </summary>
    internal List<Handle> RingHandles(float unit, bool circle)
    {
      // The rotate handle sits beyond the outer edge of the ring.
      List<Handle> handles = RotateHandle(unit, DeltaX + Width / 2f);
      if (GetCapability(TeachElementCapabilities.IsResizeable))
      {
        // Index 0 sets DeltaX in RingDrag. In circle mode it is the only radius handle, and
        // RingDrag sets both radii from it.
        handles.Add(new Handle(-DeltaX, 0, StateChangedEventArgs.OperationType.Resize, 0));
        if (!circle)
          handles.Add(new Handle(0, -DeltaY, StateChangedEventArgs.OperationType.Resize, 1));
      }
      // Sits on the outer edge in the middle of the segment. OnEllipse is evaluated once for X and
      // once for Y.
      if (GetCapability(TeachElementCapabilities.IsWidthResizeable))
        handles.Add(new Handle(OnEllipse(Begin + Sweep() / 2, Width / 2f).X, OnEllipse(Begin + Sweep() / 2, Width / 2f).Y, StateChangedEventArgs.OperationType.WidthResize, 0));
      if (GetCapability(TeachElementCapabilities.IsSegmentable))
      {
        // The segment ends lie on the centre line of the ring: Begin has index 0 and End has index
        // 1.
        handles.Add(new Handle(OnEllipse(Begin, 0).X, OnEllipse(Begin, 0).Y, StateChangedEventArgs.OperationType.SegmentResize, 0));
        handles.Add(new Handle(OnEllipse(End, 0).X, OnEllipse(End, 0).Y, StateChangedEventArgs.OperationType.SegmentResize, 1));
      }
      return handles;
    }

    internal void RingDrag(Handle handle, PointF p, bool circle)
    {
      // Distance of the dragged point from Center, in the element's frame.
      double distance = Math.Sqrt(p.X * p.X + p.Y * p.Y);
      if (handle.Type == StateChangedEventArgs.OperationType.Resize && circle)
        DeltaX = DeltaY = (int)Math.Round(distance);
      else if (handle.Type == StateChangedEventArgs.OperationType.Resize && handle.Index == 0)
        DeltaX = (int)Math.Round(Math.Abs(p.X));
      else if (handle.Type == StateChangedEventArgs.OperationType.Resize)
        DeltaY = (int)Math.Round(Math.Abs(p.Y));
      else if (handle.Type == StateChangedEventArgs.OperationType.WidthResize)
      {
        // Takes the ellipse's own radius at the pointer's polar angle, then sets Width to twice
        // the gap, at least 2. For example, radius 50 and a drag at distance 60 give Width 20.
        PointF onRing = OnEllipse(AngleOf(p), 0);
        Width = Math.Max(2, (int)Math.Round(2 * Math.Abs(distance - Math.Sqrt(onRing.X * onRing.X + onRing.Y * onRing.Y))));
      }
      else if (handle.Type == StateChangedEventArgs.OperationType.SegmentResize && handle.Index == 0)
        Begin = AngleOf(p);
      else if (handle.Type == StateChangedEventArgs.OperationType.SegmentResize)
        End = AngleOf(p);
      else
        Drag(handle, p);
    }

    /// <summary>
    /// The segment's sweep in 1/100 degree; Begin equal to End is the full ring.
    /// </summary>
    protected int Sweep()
    {
      // The double modulo handles wrap-around. For example, Begin 30000 and End 6000 give −24000 →
      // 12000, a 120° segment across 0°.
      int sweep = ((End - Begin) % 36000 + 36000) % 36000;
      // Begin equal to End means a full ring, not an empty one.
      return sweep == 0 ? 36000 : sweep;
    }

    /// <summary>
    /// An arrow from one point to another with a head at the end.
    /// </summary>
    protected static void AddArrow(GraphicsPath path, PointF from, PointF to, float head)
    {
      // phi is the shaft direction, and the two barbs of length head go back from the tip at phi ±
      // 0.4 radians.
      double phi = Math.Atan2(to.Y - from.Y, to.X - from.X);
      // Separate figures keep the shaft and the head from being joined into one polyline.
      path.StartFigure();
      path.AddLine(from, to);
      path.StartFigure();
      path.AddLines(new PointF[] {
        new PointF(to.X - (float)(head * Math.Cos(phi - 0.4)), to.Y - (float)(head * Math.Sin(phi - 0.4))), to,
        new PointF(to.X - (float)(head * Math.Cos(phi + 0.4)), to.Y - (float)(head * Math.Sin(phi + 0.4))) });
    }
    #endregion

    #region Editing
    /// <summary>
    /// True when the image point lies on the element; unit is the size of a screen pixel in image
    /// pixels.
    /// </summary>
    internal virtual bool HitTest(PointF p, float unit)
    {
      // IsVisible tests the path's filled interior with its fill mode, so the border width adds
      // nothing to the hit area here.
      using (GraphicsPath path = ImagePath())
        return path.IsVisible(p);
    }

    /// <summary>
    /// The corners resize, the point right of the element rotates it (the editor tries them in
    /// order, the later ones first).
    /// </summary>
    internal virtual List<Handle> GetHandles(float unit)
    {
      // The rotate handle lies just right of the element's right edge.
      List<Handle> handles = RotateHandle(unit, DeltaX);
      if (GetCapability(TeachElementCapabilities.IsResizeable))
        for (int i = 0; i < 4; i++)
        {
          // i%3==0 picks the left side for 0 and 3, and i<2 picks the top for 0 and 1. So the
          // corners run top-left, top-right, bottom-right, bottom-left in the local frame.
          Handle corner = new Handle(i % 3 == 0 ? -DeltaX : DeltaX, i < 2 ? -DeltaY : DeltaY, StateChangedEventArgs.OperationType.Resize, i);
          // The opposite corner is stored in image pixels because Drag later moves Center.
          // Converting it back with ToLocal keeps it fixed on the image.
          corner.Anchor = ToImage(new PointF(-corner.Local.X, -corner.Local.Y));
          handles.Add(corner);
        }
      return handles;
    }

    internal List<Handle> RotateHandle(float unit, float reach)
    {
      List<Handle> handles = new List<Handle>();
      if (GetCapability(TeachElementCapabilities.IsRotateable))
        handles.Add(new Handle(reach + 12 * unit, 0, StateChangedEventArgs.OperationType.Rotate, 0));
      return handles;
    }

    /// <summary>
    /// Drags a handle to a point of the element's frame.
    /// </summary>
    internal virtual void Drag(Handle handle, PointF p)
    {
      // Because the handle starts at local angle 0, the pointer's local angle is the turn to add.
      // For example, Rotation 9000 and p = (0,10) give 9000 + 9000 = 18000.
      if (handle.Type == StateChangedEventArgs.OperationType.Rotate)
        Rotation = ((Rotation + AngleOf(p)) % 36000 + 36000) % 36000;
      else if (GetCapability(TeachElementCapabilities.DoSymmetricResize))
      {
        // Symmetric resize keeps Center fixed and takes the half extents straight from the
        // pointer.
        DeltaX = (int)Math.Round(Math.Abs(p.X));
        DeltaY = (int)Math.Round(Math.Abs(p.Y));
      }
      else
      {
        // the opposite corner stays where it is
        PointF opposite = ToLocal(handle.Anchor);
        // The new center is the midpoint of pointer and anchor, computed with the old Center
        // before it is replaced. For example, at Rotation 0, with Center (100,100), DeltaX 10 and
        // DeltaY 5, dragging corner 2 to local (20,15) against anchor local (−10,−5) gives Center
        // (105,105), DeltaX 15 and DeltaY 10.
        PointF center = ToImage(new PointF((p.X + opposite.X) / 2, (p.Y + opposite.Y) / 2));
        // Abs lets the dragged corner cross the anchor, which flips the box instead of making the
        // extents negative.
        DeltaX = (int)Math.Round(Math.Abs(p.X - opposite.X) / 2);
        DeltaY = (int)Math.Round(Math.Abs(p.Y - opposite.Y) / 2);
        Center = Point.Round(center);
      }
    }

    internal virtual void Move(int dx, int dy)
    {
      // Shifts only Center, which is enough for shapes drawn around it.
      Center = new Point(Center.X + dx, Center.Y + dy);
    }
    #endregion

    #region Drawing
    /// <summary>
    /// Draws the element in image pixels; unit is the size of a screen pixel in image pixels.
    /// </summary>
    internal virtual void Draw(Graphics g, float unit)
    {
      // Pen widths are multiplied by unit, so the border stays 1 screen pixel thick, or 2 while
      // highlighted, at any zoom.
      using (GraphicsPath path = ImagePath())
      using (Brush brush = new SolidBrush(Color))
      using (Pen pen = new Pen(BorderColor, (IsHighlighted ? 2 : 1) * unit))
      {
        g.FillPath(brush, path);
        g.DrawPath(pen, path);
      }
      DrawTexts(g, unit);
    }

    /// <summary>
    /// Title above the element, result at its center, type below the result.
    /// </summary>
    protected void DrawTexts(Graphics g, float unit)
    {
      Point top = GetTextCenter();
      // Text sizes are multiplied by unit so they stay the same size on screen when the image is
      // zoomed.
      DrawText(g, TitleText, TitleFontFamily, TitleFontStyle, TitleTextSize * unit, TitleTextColor, top.X, top.Y - TitleTextSize * unit);
      DrawText(g, ResultText, ResultFontFamily, ResultFontStyle, ResultTextSize * unit, ResultTextColor, Center.X, Center.Y);
      // Type text goes 1.5 result-text sizes below the center, so it does not overlap the result.
      DrawText(g, TypeText, TypeFontFamily, TypeFontStyle, TypeTextSize * unit, TypeTextColor, Center.X, Center.Y + 1.5f * ResultTextSize * unit);
    }

    private static void DrawText(Graphics g, string text, FontFamily family, FontStyle style, float size, Color color, float x, float y)
    {
      // An empty text is skipped, and so is a size of zero or less, which Font would reject.
      if (String.IsNullOrEmpty(text) || size <= 0)
        return;
      // An unset font family reads as null from the store, so it falls back to the generic
      // sans-serif font.
      using (Font font = new Font(family ?? FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point))
      using (Brush brush = new SolidBrush(color))
      using (StringFormat format = new StringFormat())
      {
        // Centers the text horizontally and vertically on (x, y).
        format.Alignment = format.LineAlignment = StringAlignment.Center;
        g.DrawString(text, font, brush, x, y, format);
      }
    }
    #endregion
  }
}
