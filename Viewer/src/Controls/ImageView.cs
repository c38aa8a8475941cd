/*
 * A WinForms control that draws a background image scaled to fit, a colorized overlay mask and
 * teach elements, and passes left-button mouse input to a TeachElementEditor in image coordinates.
 * Three private services hold the image, the overlay and the element list. Each keeps a reference
 * back to the view and calls Invalidate when its data changes, so all drawing goes through OnPaint
 * and Render. Render serves both the screen, with the fit scale, a centered origin and handles,
 * and Save, at scale 1 without handles. ToImage inverts the same Origin and ImageScale, so mouse
 * positions match what was drawn.
 */
namespace Viewer.Controls
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using Viewer.Drawing;
  using Viewer.Services;

  /// <summary>
  /// Shows an image scaled to the control (aspect kept, centered), a mask painted over it in the
  /// overlay color, and teach elements on top that the user edits with the mouse.
  /// </summary>
  public class ImageView : Control
  {
    #region Fields
    /// <summary>
    /// The services are created in the constructor and never replaced. Paint and mouse handlers use
    /// them without null checks.
    /// </summary>
    private BackgroundService background;
    private OverlayServiceImpl overlay;
    private ElementService elements;
    private TeachElementEditor editor;
    private Point mouseImagePosition = Point.Empty;
    /// <summary>
    /// True while the last mouse move was inside the image. LeaveWorld uses it so that
    /// MouseLeaveWorld fires once per exit, not on every move outside the image.
    /// </summary>
    private bool overImage;
    #endregion

    #region Constructors
    public ImageView()
    {
      // With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint into a back
      // buffer, which avoids flicker. ResizeRedraw repaints on each resize because scale and
      // origin depend on the control's size.
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
      background = new BackgroundService(this);
      overlay = new OverlayServiceImpl(this);
      elements = new ElementService(this);
      editor = new TeachElementEditor(this);
    }
    #endregion

    #region Properties and events
    /// <summary>
    /// Hidden from the property grid and from designer-generated code, since these are runtime
    /// objects.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IBackgroundImageService BackgroundImageService { get { return background; } }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IOverlayService OverlayService { get { return overlay; } }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ITeachElementService TeachElementService { get { return elements; } }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TeachElementEditor TeachElementEditor { get { return editor; } }

    /// <summary>
    /// The image pixel under the mouse, Point.Empty while the mouse is not over the image.
    /// </summary>
    [Browsable(false)]
    public Point MouseImagePosition { get { return mouseImagePosition; } }

    /// <summary>
    /// The mouse moved over the image; the coordinates are image pixels.
    /// </summary>
    public event MouseEventHandler MouseMoveWorld;

    /// <summary>
    /// The mouse left the image.
    /// </summary>
    public event EventHandler MouseLeaveWorld;

    /// <summary>
    /// Screen pixels per image pixel.
    /// </summary>
    internal float ImageScale
    {
      get
      {
        Image image = background.Image;
        // Without an image, or with a zero size on either side, the scale is 1. This also keeps
        // the divisions by ImageScale elsewhere away from zero.
        if (image == null || image.Width == 0 || image.Height == 0 || Width == 0 || Height == 0)
          return 1;
        // The smaller ratio fits the whole image. A 640×480 image in an 800×300 control gives
        // min(1.25, 0.625) = 0.625.
        return Math.Min((float)Width / image.Width, (float)Height / image.Height);
      }
    }

    private PointF Origin
    {
      get
      {
        Image image = background.Image;
        if (image == null)
          return PointF.Empty;
        // Centers the scaled image. In the example above the image is drawn 400×300, so the origin
        // is ((800 − 400) / 2, 0) = (200, 0).
        return new PointF((Width - image.Width * ImageScale) / 2, (Height - image.Height * ImageScale) / 2);
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Writes the image with the overlay and the elements at its own size; false without an image
    /// or when writing fails.
    /// </summary>
    public bool Save(Stream stream, ImageFormat format)
    {
      Image image = background.Image;
      if (image == null)
        return false;
      try
      {
        // The bitmap has no alpha channel, so the image, the overlay and the elements are
        // flattened into opaque pixels.
        using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
        {
          using (Graphics g = Graphics.FromImage(bitmap))
            Render(g, 1, PointF.Empty, false);
          bitmap.Save(stream, format);
        }
        return true;
      }
      catch (Exception)
      {
        // Any failure, from creating the bitmap to writing the stream, ends here; the exception is
        // dropped and the bitmap is still disposed by its using block.
        return false;
      }
    }

    internal PointF ToImage(Point p)
    {
      PointF origin = Origin;
      // Inverts Render's transform. With origin (200, 0) and scale 0.625, a click at (520, 150)
      // maps to image point (512, 240). The result may lie outside the image, and callers check
      // for that.
      return new PointF((p.X - origin.X) / ImageScale, (p.Y - origin.Y) / ImageScale);
    }

    private void Render(Graphics g, float scale, PointF origin, bool handles)
    {
      // Both calls prepend, so a point p is drawn at origin + scale · p. The origin stays in
      // screen pixels, and everything after is drawn in image pixels.
      g.TranslateTransform(origin.X, origin.Y);
      g.ScaleTransform(scale, scale);
      // Nearest neighbour shows zoomed pixels as sharp blocks. The half-pixel offset lines the
      // blocks up with whole image coordinates, which matches the flooring in OnMouseMove.
      g.InterpolationMode = InterpolationMode.NearestNeighbor;
      g.PixelOffsetMode = PixelOffsetMode.Half;
      g.SmoothingMode = SmoothingMode.AntiAlias;
      Image image = background.Image;
      if (image != null)
      {
        // Giving width and height in image units keeps the image's DPI from changing its drawn
        // size.
        g.DrawImage(image, 0, 0, image.Width, image.Height);
        // The overlay is stretched to the image's size if its own size differs.
        if (overlay.Colored != null)
          g.DrawImage(overlay.Colored, 0, 0, image.Width, image.Height);
      }
      // Elements are drawn after the image in list order, so later ones cover earlier ones.
      // ITeachElement implementations that are not TeachElement are skipped.
      foreach (ITeachElement element in elements.TeachElements)
      {
        TeachElement teachElement = element as TeachElement;
        // 1 / scale is the size of one screen pixel in image units. It keeps line widths and hit
        // distances constant on screen at any zoom.
        if (teachElement != null && teachElement.GetCapability(TeachElementCapabilities.IsVisible))
          teachElement.Draw(g, 1 / scale);
      }
      // Handles are drawn only on screen, never into a saved file.
      if (handles)
        editor.DrawHandles(g, 1 / scale);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Render(e.Graphics, ImageScale, Origin, true);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // Only the left button edits; other buttons reach just the base events.
      if (e.Button == MouseButtons.Left)
        editor.MouseDown(ToImage(e.Location), 1 / ImageScale);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      PointF p = ToImage(e.Location);
      // The editor gets every move, including positions outside the image, as unrounded image
      // coordinates.
      editor.MouseMove(p, 1 / ImageScale);
      Image image = background.Image;
      // Math.Floor is used instead of a cast so that a point just left of or above the image, such
      // as −0.5, becomes −1 and is rejected. Truncation would turn it into 0 and count it as
      // inside.
      Point pixel = new Point((int)Math.Floor(p.X), (int)Math.Floor(p.Y));
      if (image != null && pixel.X >= 0 && pixel.Y >= 0 && pixel.X < image.Width && pixel.Y < image.Height)
      {
        mouseImagePosition = pixel;
        overImage = true;
        // The event reuses the buttons, clicks and wheel delta of the original event but carries
        // the image pixel as X and Y.
        if (MouseMoveWorld != null)
          MouseMoveWorld(this, new MouseEventArgs(e.Button, e.Clicks, pixel.X, pixel.Y, e.Delta));
      }
      else
        LeaveWorld();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Left)
        editor.MouseUp();
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);
      if (e.Button == MouseButtons.Left)
        editor.DoubleClick(ToImage(e.Location), 1 / ImageScale);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);
      // Once the mouse has left the control there is no image point under it. A NaN point is
      // passed, and every comparison with NaN coordinates is false.
      editor.MouseMove(new PointF(float.NaN, float.NaN), 1 / ImageScale);
      LeaveWorld();
    }

    private void LeaveWorld()
    {
      // Guards against raising MouseLeaveWorld again while the mouse stays outside the image.
      if (!overImage)
        return;
      overImage = false;
      mouseImagePosition = Point.Empty;
      if (MouseLeaveWorld != null)
        MouseLeaveWorld(this, EventArgs.Empty);
    }
    #endregion

    #region Services
    private class BackgroundService : IBackgroundImageService
    {
      private ImageView view;
      private Image image;

      public BackgroundService(ImageView view) { this.view = view; }

      public event EventHandler ImageChanged;

      public Image Image
      {
        get { return image; }
        // Any assignment, even of the same image, repaints and raises ImageChanged. The previous
        // image is not disposed here.
        set { image = value; OnImageChanged(EventArgs.Empty); }
      }

      public Color BackColor
      {
        // Forwards to the view, whose BackColor fills the area around the centered image.
        get { return view.BackColor; }
        set { view.BackColor = value; }
      }

      /// <summary>
      /// Color.Empty outside the image or without a bitmap.
      /// </summary>
      public Color GetPixel(int x, int y)
      {
        // Only Bitmap pixels can be read; other Image kinds give Color.Empty, like positions
        // outside the image.
        Bitmap bitmap = image as Bitmap;
        if (bitmap == null || x < 0 || y < 0 || x >= bitmap.Width || y >= bitmap.Height)
          return Color.Empty;
        return bitmap.GetPixel(x, y);
      }

      public void OnImageChanged(EventArgs eventArgs)
      {
        // Public, so a caller that changed the bitmap in place can trigger the repaint and the
        // event.
        view.Invalidate();
        if (ImageChanged != null)
          ImageChanged(this, eventArgs);
      }
    }

    private class OverlayServiceImpl : IOverlayService
    {
      private ImageView view;
      private Image overlay;
      /// <summary>
      /// Default is half-transparent blue, alpha 128 of 255.
      /// </summary>
      private Color color = Color.FromArgb(128, Color.Blue);
      private int opacity = 100;
      /// <summary>
      /// Cache of the colorized mask, rebuilt on every change by Update. It is null when the
      /// overlay is not an 8-bit indexed bitmap.
      /// </summary>
      private Bitmap colored;

      public OverlayServiceImpl(ImageView view) { this.view = view; }

      public event EventHandler OverlayChanged;
      public event EventHandler OpacityChanged;
      public event EventHandler ColorChanged;

      /// <summary>
      /// The overlay as drawn: an 8-bit mask becomes Color where it is not 0, at Opacity; any other
      /// image is drawn as it is.
      /// </summary>
      public Image Colored { get { return colored ?? overlay; } }

      public Image Overlay
      {
        get { return overlay; }
        set { overlay = value; Update(OverlayChanged); }
      }

      public Color Color
      {
        get { return color; }
        set { color = value; Update(ColorChanged); }
      }

      /// <summary>
      /// Percent (0 ... 100) of the color's alpha.
      /// </summary>
      public int Opacity
      {
        get { return opacity; }
        // Out-of-range values are clamped rather than rejected: 150 is stored as 100 and −5 as 0.
        set { opacity = Math.Max(0, Math.Min(100, value)); Update(OpacityChanged); }
      }

      private void Update(EventHandler handler)
      {
        // The old cache is disposed before it is replaced, so an image obtained earlier from
        // Colored must not be used after a change.
        if (colored != null)
          colored.Dispose();
        colored = Colorize(overlay as Bitmap);
        view.Invalidate();
        if (handler != null)
          handler(this, EventArgs.Empty);
      }

      private Bitmap Colorize(Bitmap mask)
      {
        // Only 8-bit indexed masks are colorized. The palette is ignored; only whether an index is
        // 0 counts.
        if (mask == null || mask.PixelFormat != PixelFormat.Format8bppIndexed)
          return null;
        int width = mask.Width, height = mask.Height;
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, width, height);
        BitmapData source = mask.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
        // Rows are padded, so the stride can exceed the width. For example, width 10 gives stride
        // 12 for 8-bit rows. For that reason the whole buffer is copied and pixels are read at y ·
        // Stride + x.
        byte[] bytes = new byte[source.Stride * height];
        Marshal.Copy(source.Scan0, bytes, 0, bytes.Length);
        mask.UnlockBits(source);
        // Opacity scales the color's alpha with integer division: alpha 128 at opacity 50 gives
        // 64, and opacity 0 makes the mask invisible.
        int argb = Color.FromArgb(color.A * opacity / 100, color).ToArgb();
        // Pixels left at 0 are fully transparent, so index 0 shows the image unchanged.
        int[] pixels = new int[width * height];
        for (int y = 0; y < height; y++)
          for (int x = 0; x < width; x++)
            if (bytes[y * source.Stride + x] != 0)
              pixels[y * width + x] = argb;
        Bitmap colored = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        BitmapData target = colored.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        // Copies one row of width pixels to each target row start, using the target's own stride.
        for (int y = 0; y < height; y++)
          Marshal.Copy(pixels, y * width, target.Scan0 + y * target.Stride, width);
        colored.UnlockBits(target);
        return colored;
      }
    }

    private class ElementService : ITeachElementService
    {
      private ImageView view;
      private ObservableList<ITeachElement> teachElements = new ObservableList<ITeachElement>();

      public ElementService(ImageView view)
      {
        this.view = view;
        // Each added element's PropertyChanged triggers a repaint. Removal unsubscribes, so a
        // removed element neither repaints the view nor stays referenced by it.
        teachElements.Added += (sender, e) => { e.Item.PropertyChanged += Repaint; view.Invalidate(); };
        teachElements.Removed += (sender, e) => { e.Item.PropertyChanged -= Repaint; view.Invalidate(); };
      }

      public ObservableList<ITeachElement> TeachElements { get { return teachElements; } }

      public event EventHandler<StateChangedEventArgs> StateChanged;

      public void NotifyStateChanged(StateChangedEventArgs.OperationState state, StateChangedEventArgs.OperationType type, ITeachElement teachElement)
      {
        // The service never raises StateChanged itself; it fires only when a caller calls
        // NotifyStateChanged.
        if (StateChanged != null)
          StateChanged(this, new StateChangedEventArgs(state, type, teachElement));
      }

      private void Repaint(object sender, PropertyChangedEventArgs e)
      {
        view.Invalidate();
      }
    }
    #endregion
  }
}
