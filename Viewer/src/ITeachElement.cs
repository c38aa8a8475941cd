namespace Viewer.Services
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  
  /// <summary>
  /// The values are +1 and -1 so that a direction can be used as a sign factor, and negating one
  /// value gives the other.
  /// </summary>
  public enum ArrowDirection : short
  {
    insideToOutside = 1,
    outsideToInside = -1
  }

  /// <summary>
  /// The values are explicit ints, so they keep their meaning when stored or compared as numbers.
  /// </summary>
  public enum ConnectionTypes : int
  {
    none = 0,
    angle = 1,
    corner = 2,
    Angle = angle,
    Corner = corner,
    /// <summary>
    /// The end of this element lies on the center of the connected one
    /// </summary>
    End2Center = 3
  }

  /// <summary>
  /// A single hit result carries both polygon and point indices, and the flags say which of them
  /// apply to the hit.
  /// </summary>
  public struct HitTestPoint
  {
    public short PolygonNumber;
    public short PointNumber;
    public bool Inside;
    public bool IsPolygonPoint;
    public bool IsBorder;
    /// <summary>
    /// The rotation is stored as a short, like the polygon and point numbers, so it holds whole
    /// values only.
    /// </summary>
    public short BorderRotation;
    public short LastPointNumber;
  }
  
  /// <summary>
  /// Describes the capabilities of a TeachElement
  /// </summary>
  [Flags]
  public enum TeachElementCapabilities
	{
    /// <summary>
    /// Supports Width
    /// </summary>
    SupportsWidth         = 0x1,
    /// <summary>
    /// Supports hightlight (Element becomes bold)
    /// </summary>
    SupportsHighlight     = 0x2,
    /// <summary>
    /// Supports split (Element can be divided into segments)
    /// </summary>
    SupportsSegment       = 0x4,
    /// <summary>
    /// Symmetric resize
    /// </summary>
    DoSymmetricResize      = 0x8,
    /// <summary>
    /// Element can be moved
    /// </summary>
    IsMoveable            = 0x10,
    /// <summary>
    /// Element can be resized
    /// </summary>
    IsResizeable          = 0x20,
    /// <summary>
    /// Element can be rotated
    /// </summary>
    IsRotateable          = 0x40,
    /// <summary>
    /// Element is sensitive (it receives the state change event)
    /// The user cannot move/resize/rotate/width resize/split/highlight which is not sensitive
    /// </summary>
    IsSensitive           = 0x80,
    /// <summary>
    /// Element is width resizeable
    /// </summary>
    IsWidthResizeable     = 0x100,
    /// <summary>
    /// Element is segmentable
    /// </summary>
    IsSegmentable         = 0x200,
    /// <summary>
    /// Element is visible
    /// </summary>
    IsVisible             = 0x400,
    /// <summary>
    /// Element's text is centered
    /// </summary>
    CenterText            = 0x800,
    /// <summary>
    /// Element is distributed to the cycle
    /// </summary>
    DistributeToCycle     = 0x1000
  };

  /// <summary>
  /// Implementers raise PropertyChanged so that views can redraw after a property set without
  /// polling.
  /// </summary>
  public interface ITeachElement : INotifyPropertyChanged
  {
    #region Properties

    /// <summary>
    /// Color sits beside HighlightColor and NormalColor, so it may hold whichever of the two is in
    /// effect for the current highlight state.
    /// </summary>
    Color  Color { get; set; }
    Color  HighlightColor { get; set; }
    Color  NormalColor { get; set; }
    Color  BorderColor { get; set; }

    Color  TitleTextColor { get; set; }
    float  TitleTextSize { get; set; }
    Color  ResultTextColor { get; set; }
    float  ResultTextSize { get; set; }
    Color  TypeTextColor { get; set; }
    float  TypeTextSize { get; set; }

    /// <summary>
    /// Center point
    /// </summary>
    Point    Center { get; set; }
    /// <summary>
    /// Returns and sets highlighed state. e.g. Texts are drawin when highlighted
    /// </summary>
    bool     IsHighlighted { get; set; }
    /// <summary>
    /// Delta x or width for start of circle editing
    /// </summary>
    int      DeltaX { get; set; }
    /// <summary>
    /// Delta y or height for start of circle editing
    /// </summary>
    int      DeltaY { get; set; }
    /// <summary>
    /// Width of graphical item
    /// </summary>
    int      Width { get; set; }
    /// <summary>
    /// Start of span
    /// </summary>
    int      Begin { get; set; }
    /// <summary>
    /// End of span (0,0,360 is full circle)
    /// </summary>
    int      End { get; set; }
    /// <summary>
    /// Returns rotation, which is equal to end, except items without circle geometry e.g. fillet weld
    /// </summary>
    int      Rotation { get; set; }
    /// <summary>
    /// Bounding box of graphical item
    /// </summary>
    Rectangle  BoundingBox { get; }
    /// <summary>
    /// Name of teach element, can be the same for many SplitterLines
    /// </summary>
    string     Name { get; }
    /// <summary>
    /// Title text to be drawn on top of graphical item
    /// </summary>
    string     TitleText { get; set; }
    /// <summary>
    /// Result text to be drawn at the center of graphical item
    /// Grayed when result is empty, bold when result is not empty
    /// </summary>
    string     ResultText { get; set; }
    /// <summary>
    /// Type text to be drawan at the bottom (overlapped with result) of graphical item
    /// </summary>
    string     TypeText { get; set; }
    /// <summary>
    /// Capability of graphical item
    /// Capability can be none
    /// </summary>
    TeachElementCapabilities  Capability { get; set; }
    /// <summary>
    /// Returns the area of graphicla item
    /// Draw highest area items at last (on top) to avoid unreachable items in case of overlap of lines (e.g. 360 degree dimension overshadow cosmetic welds)
    /// </summary>
    int          Area { get; }
    /// <summary>
    /// Returns the dirty rectable, i.e. the part of graphical item that needs to be redrawn
    /// </summary>
    Rectangle  DirtyRect { get; set; }
    /// <summary>
    /// IsDirty and DirtyRect work together, and a renderer only needs to repaint DirtyRect while
    /// IsDirty is set.
    /// </summary>
    bool	IsDirty { get; set; }
    FontFamily TitleFontFamily { get; set; }
    FontFamily ResultFontFamily { get; set; }
    FontFamily TypeFontFamily { get; set; }

    FontStyle TitleFontStyle { get; set; }
    FontStyle ResultFontStyle { get; set; }
    FontStyle TypeFontStyle { get; set; }

    /// <summary>
    /// The group is a list of polygons, and each polygon is its own observable list of points, so
    /// changes to either level can be observed.
    /// </summary>
    ObservableList<ObservableList<PolygonPoint>> PolygonGroup { get; set; }

    /// <summary>
    /// This is a reference to another element, so a connection can form a cycle, and code that
    /// walks connections must guard against that.
    /// </summary>
    ITeachElement ConnectedTeachElement { get; set; }

    /// <summary>
    /// The value none means no connection, so ConnectedTeachElement should then be ignored.
    /// </summary>
    ConnectionTypes ConnectionType { get; set; }

    Point StartPoint { get; set; }

    Point EndPoint { get; set; }

    int Offset { get; set; }

    int DeltaX1 { get; set; }

    int DeltaY1 { get; set; }

    int DeltaX2 { get; set; }

    int DeltaY2 { get; set; }

    /// <summary>
    /// Each end of the element has its own arrow direction, so the two ends can point differently.
    /// </summary>
    ArrowDirection Direction1 { get; set; }

    ArrowDirection Direction2 { get; set; }
    #endregion

    #region Methods
    #region Abstract methods of base class Segment
    /// <summary>
    /// returns position to draw text 
    /// Text goes from top to bottom 
    /// Title => Result => Type => (in empty space to the right)
    /// and from bottom to top 
    /// (in empty space to the left) <= Type <= Result <= Title
    /// </summary>
    /// <returns>Text line center</returns>
    Point GetTextCenter();
    /// <summary>
    /// Sets capability of Elements
    /// </summary>
    /// <param name="capability">one of the TeachElementCapabilities</param>
    /// <param name="value">true or false</param>
    void  SetCapability(TeachElementCapabilities capability, bool value);
    /// <summary>
    /// Returns capability of Elements
    /// </summary>
    /// <param name="capability">one of the TeachElementCapabilities</param>
    bool  GetCapability(TeachElementCapabilities capability);
    #endregion

    #region Implemented methods of base class Segment
    /// <summary>
    /// Determines if two elements are equal.
    /// </summary>
    /// <param name="element">The element to test equality to</param>
    /// <returns>true if the two are equal or false</returns>
    bool IsEqualTo(ITeachElement element);
    #endregion
    #endregion
  }
}
