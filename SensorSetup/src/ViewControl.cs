/*
 * Shows the sensor's live or last-cycle image with overlays: the image, an overlay bitmap, the
 * selected function's search area (red) and teach area (green) as editable teach elements, and
 * function result graphics (blue outlines with green or red text). The host's session hooks attach
 * handlers to the session, the active program, the tracking function and the selected function.
 * Each hook's "changing" handler undoes what its "changed" handler attached. Cycle-completed
 * events rebuild the cached result elements and re-add them to the image view according to the
 * results combo box. When the user finishes dragging an area, the new geometry is converted back
 * to sensor coordinates and committed to the selected function. The image-format combo box writes
 * BMP or JPG quality to the sensor and reloads the image.
 */
using Foundation.Forms;
using Foundation.Mathematics;
using Foundation.Threading;
using Sensor.Core;
using Sensor.Model;
using Sensor.Model.Functions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Viewer.Controls;
using Viewer.Drawing;
using Viewer.Services;
using Rectangle = Viewer.Drawing.Rectangle;
using Caliper = Sensor.Model.Functions.Caliper;
using EdgePosition = Sensor.Model.Functions.EdgePosition;

namespace Sensor.Forms
{
  public class ViewControl : SessionUserControl
  {
    #region Fields

    /// <summary>
    /// Backing field for ShowGeometry; the constructor sets it to true, so areas and results are
    /// drawn until live video turns it off.
    /// </summary>
    private bool showGeometry;
    
    /// <summary>
    /// Result graphics built by CreateResultElement, each paired with the function that produced it
    /// so ShowFunctionResults can filter by the selected function. A function may own several
    /// entries, one per element.
    /// </summary>
    private List<KeyValuePair<Function, ITeachElement>> ResultElements = new List<KeyValuePair<Function, ITeachElement>>();
    /// <summary>
    /// Search-area elements this control created for the selected function. They are kept even
    /// while hidden, so ShowGeometryElements can re-add them and Disable/Hide remove only these
    /// from the image view's shared element list.
    /// </summary>
    private List<ITeachElement> viewerSearchAreaList = new List<ITeachElement>();
    /// <summary>
    /// Teach-area elements for a selected correlation function, kept the same way as
    /// viewerSearchAreaList.
    /// </summary>
    private List<ITeachElement> viewerTeachAreaList = new List<ITeachElement>();

    private IContainer components;
    private ImageView imageView;
    private Label shownResultsLabel;
    private Label GrayValueLabel;
    private Label positionLabel;
    private ComboBox shownResultsListComboBox;
    private ComboBox imageFormatComboBox;

    #endregion

    #region Constructors

    public ViewControl()
    {
      // Designer setup must come first, since the lines below use imageView and
      // imageFormatComboBox.
      InitializeComponent();
      showGeometry = true;
      imageView.BackgroundImageService.BackColor = Color.DarkBlue;
      // The overlay colour has alpha 64 out of 255, so overlay pixels are drawn in a mostly
      // transparent blue over the image.
      imageView.OverlayService.Color = Color.FromArgb(64, 0, 0, 255);
      // SetArea runs on every teach-element state change; it acts only when an edit ends on one of
      // this control's own areas.
      imageView.TeachElementService.StateChanged += new EventHandler<StateChangedEventArgs>(SetArea);
      // Selecting index 0 raises imageFormatComboBox_SelectedIndexChanged. That handler returns at
      // once while no session controller or connected sensor is present.
      imageFormatComboBox.SelectedIndex = 0;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Turning this off removes the result graphics and the area elements from the view but keeps
    /// the cached lists. Turning it back on re-adds them from those caches.
    /// </summary>
    public bool ShowGeometry
    {
      get { return showGeometry; }
      set
      {
        // Setting the current value again does nothing, so elements are never added or removed
        // twice.
        if (value == showGeometry)
          return;
        showGeometry = value;
        if (showGeometry)
        {
          ShowFunctionResults();
          ShowGeometryElements();
        }
        else
        {
          HideFunctionResults();
          HideGeometryElements();
        }
      }
    }

    public Image Overlay
    {
      get { return imageView.OverlayService.Overlay; }
      set { imageView.OverlayService.Overlay = value; }
    }

    /// <summary>
    /// Setting the image also refreshes the gray-value and position labels for the pointer's
    /// current image position, so they follow a new frame even when the mouse has not moved.
    /// </summary>
    public Image Image
    {
      get { return imageView.BackgroundImageService.Image; }
      set
      {
        imageView.BackgroundImageService.Image = value;
        // Point.Empty is treated as "pointer not over the image" and clears both labels.
        Point mousePosition = imageView.MouseImagePosition;
        if (mousePosition != Point.Empty)
        {
          // The gray value is read from the red channel of the pixel under the pointer.
          GrayValue = imageView.BackgroundImageService.GetPixel(mousePosition.X, mousePosition.Y).R;
          Position = mousePosition;
        }
        else
        {
          DisableGrayValue();
          DisablePosition();
        }
      }
    }

    /// <summary>
    /// Height that shows the whole image at the control's current width while keeping its aspect
    /// ratio, plus a fixed allowance scaled by horizontal DPI. Returns 0 without an image.
    /// </summary>
    public int BestHeight
    {
      get
      {
        if (Image == null)
          return 0;

        Graphics theGraphics = CreateGraphics();
        // Multiplying before dividing keeps integer precision. Example: a 640x480 image at Width
        // 800 gives 480*800/640 = 600, plus 29*(96/96) = 29 at 96 DPI, so 629; at 144 DPI the
        // allowance becomes 43.
        return Image.Size.Height * Width / Image.Size.Width + (int)(29 * (theGraphics.DpiX / 96f));
      }
    }

    /// <summary>
    /// Passes through to imageView.Save and returns its success flag.
    /// </summary>
    public bool SaveImage(Stream stream, ImageFormat format)
    {
      return imageView.Save(stream, format);
    }

    /// <summary>
    /// Selected entry of the results combo box as an int, so callers can store and restore it. No
    /// selection, or a tag that cannot be unboxed to int, reads as 0.
    /// </summary>
    public int ShownResultTypeNumber
    {
      get
      {
        ComboBoxTagItem selectedItem = shownResultsListComboBox.SelectedItem as ComboBoxTagItem;
        if (selectedItem == null)
          return 0;
        else
        {
          int result;
          try
          {
            // Tags hold ShownResultType values; the catch turns any tag that cannot be unboxed
            // this way into 0 instead of an exception.
            result = (int)selectedItem.Tag;
          }
          catch
          {
            return 0;
          }
          return result;
        }
      }
      // Selects the first item whose tag equals the value. If no item matches, the current
      // selection stays as it is, which SetShownResultsListComboBoxItems checks for.
      set 
      {
        for (int i=0; i<shownResultsListComboBox.Items.Count; i++)
        {
          ComboBoxTagItem comboBoxTagItem = shownResultsListComboBox.Items[i] as ComboBoxTagItem;
          if (comboBoxTagItem != null)
          {
            int number;
            try
            {
              number = (int)comboBoxTagItem.Tag;
            }
            catch
            {
              continue;
            }
            if (number == value)
            {
              shownResultsListComboBox.SelectedIndex = i;
              return;
            }
          }
        }
      }
    }

    /// <summary>
    /// Stored as combo-box tags; by declaration order NoFunction is 0, SelectedFunction 1 and
    /// AllFunctions 2, which are the numbers ShownResultTypeNumber exchanges.
    /// </summary>
    public enum ShownResultType { NoFunction, SelectedFunction, AllFunctions };

    #region Form

    /// <summary>
    /// Write-only. Shows the value as text on a background of that gray level; ignored while the
    /// control is disabled.
    /// </summary>
    private byte GrayValue
    {
      set
      {
        if (Enabled)
        {
          GrayValueLabel.Text = value.ToString();
          GrayValueLabel.BackColor = Color.FromArgb(value, value, value);
          // The text colour contrasts with the background: 100 gives a dark gray with white text,
          // 200 a light gray with black text.
          if (value < 128)
            GrayValueLabel.ForeColor = Color.White;
          else
            GrayValueLabel.ForeColor = Color.Black;
        }
      }
    }
    /// <summary>
    /// Write-only. Shows the pointer position as "X, Y"; ignored while the control is disabled.
    /// </summary>
    private Point Position
    {
      set
      {
        if (Enabled)
        {
          positionLabel.Text = value.X + ", " + value.Y;
        }
      }
    }

    /// <summary>
    /// Resets the label to the control's own back colour, so no gray swatch remains.
    /// </summary>
    private void DisableGrayValue()
    {
      GrayValueLabel.BackColor = BackColor;
      GrayValueLabel.Text = String.Empty;
    }

    private void DisablePosition()
    {
      positionLabel.Text = String.Empty;
    }

    /// <summary>
    /// Removes the cached area elements from the view but keeps both lists, so ShowGeometryElements
    /// can bring the same objects back.
    /// </summary>
    private void HideGeometryElements()
    {
      foreach (ITeachElement viewSearchArea in viewerSearchAreaList)
        if (imageView.TeachElementService.TeachElements.Contains(viewSearchArea))
          imageView.TeachElementService.TeachElements.Remove(viewSearchArea);

      foreach (ITeachElement viewerTeachArea in viewerTeachAreaList)
        if (imageView.TeachElementService.TeachElements.Contains(viewerTeachArea))
          imageView.TeachElementService.TeachElements.Remove(viewerTeachArea);
    }

    /// <summary>
    /// Null entries are skipped and elements already in the view are not added again, so repeated
    /// calls do not create duplicates.
    /// </summary>
    private void ShowGeometryElements()
    {
      foreach (ITeachElement viewSearchArea in viewerSearchAreaList)
        if (viewSearchArea != null)
          if (!imageView.TeachElementService.TeachElements.Contains(viewSearchArea))
            imageView.TeachElementService.TeachElements.Add(viewSearchArea);
      foreach (ITeachElement viewerTeachArea in viewerTeachAreaList)
        if (viewerTeachArea != null)
          if (!imageView.TeachElementService.TeachElements.Contains(viewerTeachArea))
            imageView.TeachElementService.TeachElements.Add(viewerTeachArea);
    }

    /// <summary>
    /// Styles the given elements as the search area (red, with a more opaque highlight), records
    /// them, and adds them to the view only while ShowGeometry is on. A null list does nothing.
    /// </summary>
    private void EnableViewerSearchArea(List<ITeachElement> elementList)
    {
      if (elementList == null)
        return;

      foreach (ITeachElement viewerSearchArea in elementList)
      {
        viewerSearchArea.NormalColor = Color.FromArgb(64, 255, 0, 0);
        viewerSearchArea.HighlightColor = Color.FromArgb(128, 255, 0, 0);
        viewerSearchArea.BorderColor = Color.FromArgb(255, 255, 0, 0);
        viewerSearchArea.TitleTextColor = Color.FromArgb(255, 255, 0, 0);
        viewerSearchArea.TitleFontFamily = FontFamily.GenericSansSerif;
        // The title comes from SessionController.SelectedFunction, so callers must make sure a
        // function is selected before calling this.
        viewerSearchArea.TitleText = SessionController.SelectedFunction.Context.TestAreaName;

        viewerSearchAreaList.Add(viewerSearchArea);

        // While geometry is hidden, elements are only recorded here and are added later by
        // ShowGeometryElements.
        if (ShowGeometry)
          imageView.TeachElementService.TeachElements.Add(viewerSearchArea);
      }
    }

    /// <summary>
    /// Removes this control's search-area elements from the view and forgets them. Callers run this
    /// before EnableViewerSearchArea so old and new areas never show together.
    /// </summary>
    private void DisableViewerSearchArea()
    {
      foreach (ITeachElement teachElement in viewerSearchAreaList)
        if (imageView.TeachElementService.TeachElements.Contains(teachElement))
          imageView.TeachElementService.TeachElements.Remove(teachElement);
      viewerSearchAreaList.Clear();
    }

    /// <summary>
    /// Teach-area counterpart of EnableViewerSearchArea: green styling and a resource title,
    /// recorded and shown only while ShowGeometry is on.
    /// </summary>
    protected void EnableViewerTeachArea(List<ITeachElement> elementList)
    {
      if (elementList == null)
        return;

      foreach (ITeachElement viewerTeachArea in elementList)
      {
        viewerTeachArea.NormalColor = Color.FromArgb(64, 0, 255, 0);
        viewerTeachArea.HighlightColor = Color.FromArgb(128, 0, 255, 0);
        viewerTeachArea.BorderColor = Color.FromArgb(255, 0, 255, 0);
        viewerTeachArea.TitleText = Properties.Resources.TeachWindow;
        viewerTeachArea.TitleFontFamily = FontFamily.GenericSansSerif;
        viewerTeachArea.TitleTextColor = Color.FromArgb(255, 0, 255, 0);

        viewerTeachAreaList.Add(viewerTeachArea);

        if (ShowGeometry)
          imageView.TeachElementService.TeachElements.Add(viewerTeachArea);
      }
    }

    /// <summary>
    /// Removes and forgets the teach-area elements, mirroring DisableViewerSearchArea.
    /// </summary>
    private void DisableViewerTeachArea()
    {
      foreach (ITeachElement teachElement in viewerTeachAreaList)
        if (imageView.TeachElementService.TeachElements.Contains(teachElement))
          imageView.TeachElementService.TeachElements.Remove(teachElement);
      viewerTeachAreaList.Clear();
    }

    #endregion

    #region Form Events

    /// <summary>
    /// Updates the gray-value and position labels as the pointer moves over the image, using the
    /// world coordinates supplied by the image view.
    /// </summary>
    private void imageView_MouseMoveWorld(object sender, MouseEventArgs e)
    {
      GrayValue = imageView.BackgroundImageService.GetPixel(e.X, e.Y).R;
      Position = e.Location;
    }

    /// <summary>
    /// Clears both labels once the pointer leaves the image.
    /// </summary>
    private void imageView_MouseLeaveWorld(object sender, EventArgs e)
    {
      DisableGrayValue();
      DisablePosition();
    }

    /// <summary>
    /// Writes an edited area back to the selected function when a drag or resize ends. Intermediate
    /// states are ignored, so the sensor sees one commit per edit and not one per mouse move.
    /// </summary>
    private void SetArea(object sender, Viewer.Services.StateChangedEventArgs args)
    {
      Function theFunction = SessionController.SelectedFunction;
      if (theFunction == null)
        return;
      // Only the Ended state is handled; every other state returns here.
      if (args.State != Viewer.Services.StateChangedEventArgs.OperationState.Ended)
        return;
      foreach (ITeachElement viewerSearchArea in viewerSearchAreaList)
      {
        if (args.TeachElement == viewerSearchArea)
        {
          // The viewer element is converted back to sensor geometry relative to the program's
          // tracking position. The last argument is true for non-tracking functions, matching how
          // the element was created in functionSelectionChangedToDo.
          GeometryElement geometryElement = GeometryConverter.ToSensor(viewerSearchArea, SessionController.SelectedFunction.Program.TrackingPosition, !SessionController.SelectedFunction.IsTracking);
          // An unchanged geometry skips Commit, so a click without movement sends nothing to the
          // sensor.
          if (geometryElement.Equals(SessionController.SelectedFunction.SearchArea))
            break;
          SessionController.SelectedFunction.SearchArea = geometryElement;
          SessionController.SelectedFunction.Commit();
          break;
        }
      }
      // A teach area exists only on correlation functions, so the function is cast to Correlation.
      // The conversion passes false, as when the teach area was created.
      foreach (ITeachElement viewerTeachArea in viewerTeachAreaList)
      {
        if (args.TeachElement != viewerTeachArea)
          continue;
        GeometryElement geometryElement = GeometryConverter.ToSensor(viewerTeachArea, SessionController.SelectedFunction.Program.TrackingPosition, false);
        if (geometryElement.Equals(((Correlation)SessionController.SelectedFunction).TeachArea))
          break;
        ((Correlation)SessionController.SelectedFunction).TeachArea = geometryElement;
        SessionController.SelectedFunction.Commit();

        return;
      }

    }

    /// <summary>
    /// Changing which results are shown first removes every result element, then adds back only
    /// those the new choice allows.
    /// </summary>
    private void shownResultsListComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      HideFunctionResults();
      ShowFunctionResults();
    }

    /// <summary>
    /// Applies the chosen transfer format to the sensor. Item texts must be exactly "BMP" or start
    /// with "JPG " and end with a percentage.
    /// </summary>
    private void imageFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (SessionController == null || SessionController.ConnectedSensor == null)
        return;
      // The sensor is committed and the image reloaded only when the format actually changes, so
      // reselecting BMP costs nothing.
      if (imageFormatComboBox.Text == "BMP")
      {
        if (SessionController.ConnectedSensor.CurrentImageFormat != PictureFormat.BMP)
        {
          SessionController.ConnectedSensor.CurrentImageFormat = PictureFormat.BMP;
          SessionController.ConnectedSensor.Commit();
          UpdateImage();
        }
      }
      else if (imageFormatComboBox.Text.StartsWith("JPG "))
      {
        // needsUpdate gathers whether the format or the quality differs from the sensor's current
        // values.
        bool needsUpdate = SessionController.ConnectedSensor.CurrentImageFormat != PictureFormat.JPG;
        SessionController.ConnectedSensor.CurrentImageFormat = PictureFormat.JPG;
        int quality;
        // Quality is parsed by stripping the prefix and the percent sign: "JPG 75%" becomes "75",
        // giving 75. If parsing fails, the quality is left as it is and only a format change can
        // trigger an update.
        if (Int32.TryParse(imageFormatComboBox.Text.Replace("JPG ", "").Replace("%", ""), out quality))
        {
          needsUpdate |= SessionController.ConnectedSensor.CurrentImageQuality != quality;
          SessionController.ConnectedSensor.CurrentImageQuality = quality;
        }
        // After a change, the new image is fetched at once so the view shows the new encoding.
        if (needsUpdate)
        {
          SessionController.ConnectedSensor.Commit();
          UpdateImage();
          bool messageNeeded = false;
          // The information box is shown only if at least one entry in the active program's
          // SortSaveImage list is true.
          foreach (bool theSort in SessionController.ConnectedSensor.ActiveProgram.SortSaveImage)
          {
            if (theSort)
            {
              messageNeeded = true;
              break;
            }
          }
          if (messageNeeded)
            InformationBoxCheck.Show("JPGTransferSaveImage", Properties.Resources.JPGTransferSaveImage);
        }
      }
    }

    /// <summary>
    /// Modifier-driven double-click actions; each modifier is checked on its own, so holding
    /// several keys runs several actions.
    /// </summary>
    private void ViewControl_DoubleClick(object sender, EventArgs e)
    {
      if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
      {
        // The surplus of the view over the image in each direction; subtracting it from the
        // top-level window makes the view match the image size. Example: view 700 wide, image 640
        // wide, window 900 wide gives 900 - 60 + 1 = 841.
        int newWidth = imageView.Width - Image.Width;
        int newHeight = imageView.Height - Image.Height;
        // The window state is set to Normal afterwards so the new size takes effect even if the
        // form was maximised.
        TopLevelControl.Size = new Size(TopLevelControl.Width - newWidth + 1, TopLevelControl.Height - newHeight);
        Form theForm = TopLevelControl as Form;
        if (theForm != null)
          theForm.WindowState = FormWindowState.Normal;
      }
      // Alt toggles editor tooltips and Shift toggles editor debug output.
      if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
        imageView.TeachElementEditor.ShowToolTips = !imageView.TeachElementEditor.ShowToolTips;
      if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
        imageView.TeachElementEditor.DebugOutput = !imageView.TeachElementEditor.DebugOutput;
    }

    /// <summary>
    /// Clears the labels when the control becomes disabled, because the GrayValue and Position
    /// setters ignore updates while disabled and would otherwise leave stale values.
    /// </summary>
    private void ViewControl_EnabledChanged(object sender, EventArgs e)
    {
      if (!Enabled)
      {
        DisableGrayValue();
        DisablePosition();
      }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Rebuilds ResultElements for the whole active program after a program cycle; only functions
    /// with a Position or Size result type produce graphics.
    /// </summary>
    private void ReadAllFunctions()
    {
      if (SessionController.ConnectedSensor == null)
        return;

      ClearFunctionResults();
      // Without a tracking function this stays true, so all functions are drawn.
      bool hasTrackingOk = true;
      // find tracking function
      if (SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
      {
        if (SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.ResultType == Function.FunctionResultType.Position ||
            SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.ResultType == Function.FunctionResultType.Size)
        {
          foreach (ITeachElement element in CreateResultElement(SessionController.ConnectedSensor.ActiveProgram.TrackingFunction))
          {
            ResultElements.Add(new KeyValuePair<Function, ITeachElement>(SessionController.ConnectedSensor.ActiveProgram.TrackingFunction, element));
          }
        }
        // The tracking function's own pass or fail result gates the rest: if it failed, only its
        // graphics are kept and the other functions are skipped.
        hasTrackingOk = SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.Result;
      }
      
      if (hasTrackingOk)
      {
        foreach (Function function in SessionController.ConnectedSensor.ActiveProgram.Functions)
        {
          if (function.ResultType == Function.FunctionResultType.Position ||
              function.ResultType == Function.FunctionResultType.Size)
          {
            foreach (ITeachElement element in CreateResultElement(function))
            {
              ResultElements.Add(new KeyValuePair<Function, ITeachElement>(function, element));
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds results for a single function after its own cycle. ClearFunctionResults drops every
    /// cached result, including other functions' results, until the next program cycle rebuilds
    /// them.
    /// </summary>
    private void ReadFunction(Function function)
    {
      if (function == null)
        return;
      ClearFunctionResults();
      if (function.ResultType == Function.FunctionResultType.Position ||
          function.ResultType == Function.FunctionResultType.Size)
      {
        foreach (ITeachElement element in CreateResultElement(function))
        {
          ResultElements.Add(new KeyValuePair<Function, ITeachElement>(function, element));
        }
      }
    }

    /// <summary>
    /// Builds the result graphics for one function, chosen by TypeCode and often by DistanceType.
    /// Types not listed below fall back to drawing the function's search area. The shared loop at
    /// the end styles each element and attaches the function's short result for that element's
    /// index. A DistanceType without a case yields an empty list.
    /// </summary>
    private List<ITeachElement> CreateResultElement(Function function)
    {
      List<ITeachElement> theList;
      // Each branch casts the function to the tool type that matches its TypeCode and reads that
      // tool's result points and lines.
      if (function.TypeCode == Caliper.CaliperTypeCode)
      {
        Caliper caliperTool = function as Caliper;

        theList = new List<ITeachElement>();

        // Distance and Space draw one arrow between the two extreme points; the straight variants
        // draw both best-fit lines and a cross arrow; BothSpace draws two arrows with label
        // anchors.
        switch (caliperTool.DistanceType)
        {
          case Function.DistanceMeasurementType.Distance:
          case Function.DistanceMeasurementType.Space:
            theList.Add(new Arrow(caliperTool.ExtremePointA, caliperTool.ExtremePointB));
            break;
          case Function.DistanceMeasurementType.StraightDistance:
          case Function.DistanceMeasurementType.StraightSpace:
          case Function.DistanceMeasurementType.StraightWidth:
            // The search-area location is converted to absolute image coordinates so the cross
            // line goes through the area's real position.
            Position theSearchArea = GeometryConverter.ToAbsolute(function.SearchArea.Location, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
            // Rotations are in hundredths of a degree: adding 9000 turns the direction by 90
            // degrees, and multiplying by PI/18000 converts to radians. Example: 4500 gives
            // (13500)*PI/18000, which is 3PI/4 rad or 135 degrees. The result is the perpendicular
            // to line A through the search-area point.
            Line2D theBestStraightLineA = new Line2D(new Vector2D((caliperTool.BestStraightA.Rotation + 9000) * Math.PI / 18000d), new Point2D(theSearchArea.Point));
            Line2D line2DA = new Line2D(new Vector2D(caliperTool.BestStraightA.RotationRAD), new Point2D(caliperTool.BestStraightA.Point));
            Line2D line2DB = new Line2D(new Vector2D(caliperTool.BestStraightB.RotationRAD), new Point2D(caliperTool.BestStraightB.Point));
            Point2D intersectionPointA = theBestStraightLineA.CalculateIntersectionPoint(line2DA);
            Point2D intersectionPointB = theBestStraightLineA.CalculateIntersectionPoint(line2DB);
            // The arrow is added only if both intersections exist; the two lines are drawn either
            // way.
            if (intersectionPointA != null && intersectionPointB != null)
              theList.Add(new Arrow(intersectionPointA.IntPoint, intersectionPointB.IntPoint));
            theList.Add(new Line(line2DA));
            theList.Add(new Line(line2DB));
            break;
          case Function.DistanceMeasurementType.BothSpace:
            // Two arrows for the two measured gaps. The zero-size rectangles placed below act as
            // anchors for their result text.
            Arrow ExtremePointA = new Arrow(caliperTool.ExtremePointA, caliperTool.ExtremePointB);
            Arrow ExtremePointB = new Arrow(caliperTool.ExtremePointC, caliperTool.ExtremePointD);
            // Vertical gap between the two arrow centers, used to keep their labels from
            // overlapping.
            int deltaY = ExtremePointA.Center.Y - ExtremePointB.Center.Y;
            Rectangle rectangleA, rectangleB;
            // When the centers are less than 32 pixels apart, the anchors are pushed apart until
            // they are about 32 apart, and both are raised by 8. Example: deltaY 10 gives
            // (32-10)/2 = 11, A moved +11-8 = +3 and B moved -11-8 = -19, so the gap becomes 10 +
            // 22 = 32. With an odd gap, integer division loses one pixel: 9 gives 31.
            if (deltaY >= 0 && deltaY < 32)
            {
              rectangleA = new Rectangle(ExtremePointA.Center.X, ExtremePointA.Center.Y + (32 - deltaY) / 2 - 8, 0, 0);
              rectangleB = new Rectangle(ExtremePointB.Center.X, ExtremePointB.Center.Y - (32 - deltaY) / 2 - 8, 0, 0);
            }
            else if (deltaY < 0 && deltaY >= -32)
            {
              // The mirrored case with A above B: the sign is flipped and the anchors are pushed
              // in the opposite directions. -32 itself falls here and gives no push.
              deltaY *= -1;
              rectangleA = new Rectangle(ExtremePointA.Center.X, ExtremePointA.Center.Y - (32 - deltaY) / 2 - 8, 0, 0);
              rectangleB = new Rectangle(ExtremePointB.Center.X, ExtremePointB.Center.Y + (32 - deltaY) / 2 - 8, 0, 0);
            }
            else
            {
              // Gaps of 32 or more (either sign) are wide enough, so each anchor only sits 8 above
              // its arrow center.
              rectangleA = new Rectangle(ExtremePointA.Center.X, ExtremePointA.Center.Y - 8, 0, 0);
              rectangleB = new Rectangle(ExtremePointB.Center.X, ExtremePointB.Center.Y - 8, 0, 0);
            }
            theList.Add(rectangleA);
            theList.Add(rectangleB);
            theList.Add(ExtremePointA);
            theList.Add(ExtremePointB);
            break;
        }
      }
      else if (function.TypeCode == EdgePosition.EdgePositionTypeCode)
      {
        // EdgePosition results are drawn relative to the search-area location shifted along its
        // own direction by the element's Offset.
        EdgePosition edgePositionTool = function as EdgePosition;

        theList = new List<ITeachElement>();

        switch (edgePositionTool.DistanceType)
        {
          case Function.DistanceMeasurementType.StraightDistance:
          case Function.DistanceMeasurementType.StraightSpace:
            // Offset is taken along the x axis and then rotated by the area's rotation. Example:
            // offset 20 at rotation 9000 (90 degrees) moves the point about 20 along y.
            Vector2D theOffset = new Vector2D((edgePositionTool.SearchArea as PositionElement).Offset, 0);
            theOffset.Rotate(edgePositionTool.SearchArea.Location.RotationRAD);
            Point2D thePoint = new Point2D(edgePositionTool.SearchArea.Location.X + theOffset.X, edgePositionTool.SearchArea.Location.Y + theOffset.Y);
            Position theSearchArea = new Position(thePoint.IntPoint, edgePositionTool.SearchArea.Location.Rotation);
            theSearchArea = GeometryConverter.ToAbsolute(theSearchArea, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
            // Perpendicular to the shifted area's direction through its absolute point; the arrow
            // runs from ExtremePointA to where the area-direction line through that point meets
            // this perpendicular.
            Line2D theBestStraightLineA = new Line2D(new Vector2D((theSearchArea.Rotation + 9000) * Math.PI / 18000d), new Point2D(theSearchArea.Point));
            // If the lines are parallel, the intersection is null and only the perpendicular line
            // is drawn.
            Point2D intersectionPointA = theBestStraightLineA.CalculateIntersectionPoint(new Line2D(new Vector2D(theSearchArea.RotationRAD), new Point2D(edgePositionTool.ExtremePointA)));
            if (intersectionPointA != null)
              theList.Add(new Arrow(edgePositionTool.ExtremePointA, intersectionPointA.IntPoint));
            theList.Add(new Line(theBestStraightLineA));
            break;
          // StraightWidth draws only a zero-size anchor at the absolute search-area location, to
          // carry the result text.
          case Function.DistanceMeasurementType.StraightWidth:
            Position theSearchAreaWidth = GeometryConverter.ToAbsolute(function.SearchArea.Location, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
            Rectangle theRectangle = new Rectangle(theSearchAreaWidth.Point, 0, 0);
            theList.Add(theRectangle);
            break;
          // Same construction as the straight case, done once for each of the two extreme points.
          case Function.DistanceMeasurementType.BothSpace:
            Vector2D theOffsetBoth = new Vector2D((edgePositionTool.SearchArea as PositionElement).Offset, 0);
            theOffsetBoth.Rotate(edgePositionTool.SearchArea.Location.RotationRAD);
            Point2D thePointBoth = new Point2D(edgePositionTool.SearchArea.Location.X + theOffsetBoth.X, edgePositionTool.SearchArea.Location.Y + theOffsetBoth.Y);
            Position theSearchAreaBoth = new Position(thePointBoth.IntPoint, edgePositionTool.SearchArea.Location.Rotation);
            theSearchAreaBoth = GeometryConverter.ToAbsolute(theSearchAreaBoth, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
            Line2D theBestStraightLineBoth = new Line2D(new Vector2D((theSearchAreaBoth.Rotation + 9000) * Math.PI / 18000d), new Point2D(theSearchAreaBoth.Point));
            Point2D intersectionPointABoth = theBestStraightLineBoth.CalculateIntersectionPoint(new Line2D(new Vector2D(theSearchAreaBoth.RotationRAD), new Point2D(edgePositionTool.ExtremePointA)));
            Point2D intersectionPointBBoth = theBestStraightLineBoth.CalculateIntersectionPoint(new Line2D(new Vector2D(theSearchAreaBoth.RotationRAD), new Point2D(edgePositionTool.ExtremePointB)));
            Arrow ExtremePointABoth = null;
            Arrow ExtremePointBBoth = null;
            if (intersectionPointABoth != null)
              ExtremePointABoth = new Arrow(edgePositionTool.ExtremePointA, intersectionPointABoth.IntPoint);
            if (intersectionPointBBoth != null)
              ExtremePointBBoth = new Arrow(edgePositionTool.ExtremePointB, intersectionPointBBoth.IntPoint);
            // Label anchors need both arrows; any arrow that exists is still added below.
            if (ExtremePointABoth != null && ExtremePointBBoth != null)
            {
              int deltaYBoth = ExtremePointABoth.Center.Y - ExtremePointBBoth.Center.Y;
              Rectangle rectangleABoth, rectangleBBoth;
              if (deltaYBoth >= 0 && deltaYBoth < 32)
              {
                rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y + (32 - deltaYBoth) / 2 - 8, 0, 0);
                rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y - (32 - deltaYBoth) / 2 - 8, 0, 0);
              }
              else if (deltaYBoth < 0 && deltaYBoth >= -32)
              {
                deltaYBoth *= -1;
                rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y - (32 - deltaYBoth) / 2 - 8, 0, 0);
                rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y + (32 - deltaYBoth) / 2 - 8, 0, 0);
              }
              else
              {
                rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y - 8, 0, 0);
                rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y - 8, 0, 0);
              }
              theList.Add(rectangleABoth);
              theList.Add(rectangleBBoth);
            }
            if (ExtremePointABoth != null)
              theList.Add(ExtremePointABoth);
            if (ExtremePointBBoth != null)
              theList.Add(ExtremePointBBoth);
            break;
        }
      }
      else if (function.TypeCode == Angle.AngleTypeCode)
      {
        // The two best-fit lines meet at the angle's vertex; a zero-size anchor at the midpoint of
        // the two sub-area locations carries the result text even if the lines do not meet.
        theList = new List<ITeachElement>();
        
        Angle angleTool = function as Angle;
        Line2D lineA = new Line2D(new Vector2D(angleTool.BestStraightA.RotationRAD), new Point2D(angleTool.BestStraightA.Point));
        Line2D lineB = new Line2D(new Vector2D(angleTool.BestStraightB.RotationRAD), new Point2D(angleTool.BestStraightB.Point));
        // Null when the lines are parallel, in which case only the center anchor is drawn.
        Point2D point = lineA.CalculateIntersectionPoint(lineB);
        AngleElement angleElement = angleTool.SearchArea as AngleElement;
        Position position1 = GeometryConverter.ToAbsolute(angleElement.Location1, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
        Position position2 = GeometryConverter.ToAbsolute(angleElement.Location2, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);

        // Midpoint by integer halving: (100+151)/2 gives 125.
        Rectangle centerRectangle = new Rectangle(new Point((position1.X + position2.X) / 2, (position1.Y + position2.Y) / 2), 0, 0);
        theList.Add(centerRectangle);

        // For each sub-area, the four corners are converted to absolute coordinates and rotated
        // about the area's absolute position. The edge is drawn as a Ray from the vertex if the
        // ray hits that area, and as a full Line otherwise.
        if (point != null)
        {
          TeachElement TooltipElementA, TooltipElementB;

          int X, Y, halfWidth, halfHeight;
          Point[] points = new Point[4];
          
          X = angleElement.Location1.X;
          Y = angleElement.Location1.Y;
          halfWidth = angleElement.Size1.Width / 2;
          halfHeight = angleElement.Size1.Height / 2;
          // Corners are listed in order around the rectangle, as rayIntersectsRectangle expects
          // for its four sides.
          points[0] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y - halfHeight, angleElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[1] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y - halfHeight, angleElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[2] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y + halfHeight, angleElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[3] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y + halfHeight, angleElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          Matrix myMatrix = new Matrix();
          // Matrix.RotateAt takes degrees, so the hundredths-of-a-degree rotation is divided by
          // 100.
          myMatrix.RotateAt(angleElement.Location1.Rotation / 100.0f, new PointF((float)position1.X, (float)position1.Y));
          myMatrix.TransformPoints(points);

          // Uses the direction of line A; the test for line B below is done the same way with the
          // second sub-area.
          if (rayIntersectsRectangle(point, angleTool.BestStraightA.RotationRAD, points[0], points[1], points[2], points[3]))
            TooltipElementA = new Ray(point.IntPoint, angleTool.BestStraightA.Rotation);
          else
            TooltipElementA = new Line(point.IntPoint, angleTool.BestStraightA.Rotation);

          X = angleElement.Location2.X;
          Y = angleElement.Location2.Y;
          halfWidth = angleElement.Size2.Width / 2;
          halfHeight = angleElement.Size2.Height / 2;
          points[0] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y - halfHeight, angleElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[1] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y - halfHeight, angleElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[2] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y + halfHeight, angleElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[3] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y + halfHeight, angleElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          myMatrix = new Matrix();
          myMatrix.RotateAt(angleElement.Location2.Rotation / 100.0f, new PointF((float)position2.X, (float)position2.Y));
          myMatrix.TransformPoints(points);

          if (rayIntersectsRectangle(point, angleTool.BestStraightB.RotationRAD, points[0], points[1], points[2], points[3]))
            TooltipElementB = new Ray(point.IntPoint, angleTool.BestStraightB.Rotation);
          else
            TooltipElementB = new Line(point.IntPoint, angleTool.BestStraightB.Rotation);

          // The first edge is linked to the second with End2Center for the viewer's drawing of the
          // pair.
          TooltipElementA.ConnectedTeachElement = TooltipElementB;
          TooltipElementA.ConnectionType = ConnectionTypes.End2Center;
          theList.Add(TooltipElementA);
          theList.Add(TooltipElementB);
        }
      }
      else if (function.TypeCode == EdgeRotation.EdgeRotationTypeCode)
      {
        // A null RotationElement leaves the list empty, so no graphics are drawn.
        EdgeRotation theTool = function as EdgeRotation;
        RotationElement theElement = theTool.SearchArea as RotationElement;

        theList = new List<ITeachElement>();
        // The best-fit edge is intersected with the reference line taken from the element's
        // absolute line location.
        if (theElement != null)
        {
          Position theLineLocation = GeometryConverter.ToAbsolute(theElement.LineLocation, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
          Line2D line2DA = new Line2D(new Vector2D(theTool.BestStraight.RotationRAD), new Point2D(theTool.BestStraight.Point));
          Line2D line2DB = new Line2D(new Vector2D(theLineLocation.RotationRAD), new Point2D(theLineLocation.Point));
          Point2D intersectionPoint = line2DA.CalculateIntersectionPoint(line2DB);

          // A zero-size anchor at the absolute area location carries the result text even when the
          // lines do not meet.
          Position thePoint = GeometryConverter.ToAbsolute(theElement.Location, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
          Rectangle theRectangle = new Rectangle(thePoint.Point, 0, 0);
          theList.Add(theRectangle);
          if (intersectionPoint != null)
          {
            TeachElement point1;

            int X, Y, halfWidth, halfHeight;
            Point[] points = new Point[4];

            X = theElement.Location.X;
            Y = theElement.Location.Y;
            halfWidth = theElement.Size.Width / 2;
            halfHeight = theElement.Size.Height / 2;
            points[0] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y - halfHeight,theElement.Location.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
            points[1] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y - halfHeight, theElement.Location.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
            points[2] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y + halfHeight, theElement.Location.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
            points[3] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y + halfHeight, theElement.Location.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
            Matrix myMatrix = new Matrix();
            myMatrix.RotateAt(theElement.Location.Rotation / 100.0f, new PointF((float)thePoint.X, (float)thePoint.Y));
            myMatrix.TransformPoints(points);

            // Same ray-or-line choice as for the angle tool, tested against this single rotated
            // area.
            if (rayIntersectsRectangle(intersectionPoint, theTool.BestStraight.RotationRAD, points[0], points[1], points[2], points[3]))
              point1 = new Ray(intersectionPoint.IntPoint, theTool.BestStraight.Rotation);
            else
              point1 = new Line(intersectionPoint.IntPoint, theTool.BestStraight.Rotation);

            // The reference direction is always drawn as a ray from the intersection, and the edge
            // element is linked to it.
            Ray point2 = new Ray(intersectionPoint.IntPoint, theLineLocation.Rotation);
            point1.ConnectedTeachElement = point2;
            point1.ConnectionType = ConnectionTypes.End2Center;
            theList.Add(point1);
            theList.Add(point2);
          }
        }
      }
      else if (function.TypeCode == Corner.CornerTypeCode)
      {
        // Corner is built like Angle (vertex, midpoint anchor, ray-or-line edges) but the two
        // edges are not linked.
        Corner theTool = function as Corner;

        Line2D lineA = new Line2D(new Vector2D(theTool.BestStraightA.RotationRAD), new Point2D(theTool.BestStraightA.Point));
        Line2D lineB = new Line2D(new Vector2D(theTool.BestStraightB.RotationRAD), new Point2D(theTool.BestStraightB.Point));
        Point2D point = lineA.CalculateIntersectionPoint(lineB);
        LocateCornerElement theElement = theTool.SearchArea as LocateCornerElement;
        Position position1 = GeometryConverter.ToAbsolute(theElement.Location1, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);
        Position position2 = GeometryConverter.ToAbsolute(theElement.Location2, SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking);

        Rectangle centerRectangle = new Rectangle(new Point((position1.X + position2.X) / 2, (position1.Y + position2.Y) / 2), 0, 0);
        
        theList = new List<ITeachElement>();
        theList.Add(centerRectangle);
        
        // With parallel lines only the center anchor is added.
        if (point != null)
        {
          TeachElement point1, point2;

          int X, Y, halfWidth, halfHeight;
          Point[] points = new Point[4];

          X = theElement.Location1.X;
          Y = theElement.Location1.Y;
          halfWidth = theElement.Size1.Width / 2;
          halfHeight = theElement.Size1.Height / 2;
          points[0] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y - halfHeight, theElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[1] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y - halfHeight, theElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[2] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y + halfHeight, theElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[3] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y + halfHeight, theElement.Location1.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          Matrix myMatrix = new Matrix();
          myMatrix.RotateAt(theElement.Location1.Rotation / 100.0f, new PointF((float)position1.X, (float)position1.Y));
          myMatrix.TransformPoints(points);

          if (rayIntersectsRectangle(point, theTool.BestStraightA.RotationRAD, points[0], points[1], points[2], points[3]))
            point1 = new Ray(point.IntPoint, theTool.BestStraightA.Rotation);
          else
            point1 = new Line(point.IntPoint, theTool.BestStraightA.Rotation);

          X = theElement.Location2.X;
          Y = theElement.Location2.Y;
          halfWidth = theElement.Size2.Width / 2;
          halfHeight = theElement.Size2.Height / 2;
          points[0] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y - halfHeight, theElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[1] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y - halfHeight, theElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[2] = GeometryConverter.ToAbsolute(new Position(X + halfWidth, Y + halfHeight, theElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          points[3] = GeometryConverter.ToAbsolute(new Position(X - halfWidth, Y + halfHeight, theElement.Location2.Rotation), SessionController.ConnectedSensor.ActiveProgram.TrackingPosition, !function.IsTracking).Point;
          myMatrix = new Matrix();
          myMatrix.RotateAt(theElement.Location2.Rotation / 100.0f, new PointF((float)position2.X, (float)position2.Y));
          myMatrix.TransformPoints(points);

          if (rayIntersectsRectangle(point, theTool.BestStraightB.RotationRAD, points[0], points[1], points[2], points[3]))
            point2 = new Ray(point.IntPoint, theTool.BestStraightB.Rotation);
          else
            point2 = new Line(point.IntPoint, theTool.BestStraightB.Rotation);

          // The first element is the center anchor; the styling loop hides its border.
          theList.Add(point1);
          theList.Add(point2);
        }
      }
      else if (function.TypeCode == MeasureCircle.MeasureCircleTypeCode)
      {
        // StraightWidth draws the best circle; BothSpace adds arrows from the center to the
        // minimum and maximum extreme points with labels spaced as for the caliper.
        MeasureCircle measureCircleTool = function as MeasureCircle;

        theList = new List<ITeachElement>();

        switch (measureCircleTool.DistanceType)
        {
          case Function.DistanceMeasurementType.StraightWidth:
            Ellipse ellipse1 = new Ellipse(measureCircleTool.ResultBestCircle.Center, measureCircleTool.ResultBestCircle.Radius, measureCircleTool.ResultBestCircle.Radius);
            theList.Add(ellipse1);
            break;
          case Function.DistanceMeasurementType.BothSpace:
            // Both arrows start at the circle center, so the label gap comes from their different
            // midpoints.
            Arrow ExtremePointABoth = new Arrow(measureCircleTool.ResultBestCircle.Center, measureCircleTool.ResultMinimumExtremePoint);
            Arrow ExtremePointBBoth = new Arrow(measureCircleTool.ResultBestCircle.Center, measureCircleTool.ResultMaximumExtremePoint);
            Rectangle rectangleABoth, rectangleBBoth;
            int deltaYBoth = ExtremePointABoth.Center.Y - ExtremePointBBoth.Center.Y;
            if (deltaYBoth >= 0 && deltaYBoth < 32)
            {
              rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y + (32 - deltaYBoth) / 2 - 8, 0, 0);
              rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y - (32 - deltaYBoth) / 2 - 8, 0, 0);
            }
            else if (deltaYBoth < 0 && deltaYBoth >= -32)
            {
              deltaYBoth *= -1;
              rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y - (32 - deltaYBoth) / 2 - 8, 0, 0);
              rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y + (32 - deltaYBoth) / 2 - 8, 0, 0);
            }
            else
            {
              rectangleABoth = new Rectangle(ExtremePointABoth.Center.X, ExtremePointABoth.Center.Y - 8, 0, 0);
              rectangleBBoth = new Rectangle(ExtremePointBBoth.Center.X, ExtremePointBBoth.Center.Y - 8, 0, 0);
            }
            // The circle is added last, after the anchors and arrows, so result text index 0 and 1
            // go to the anchors.
            Ellipse ellipse2 = new Ellipse(measureCircleTool.ResultBestCircle.Center, measureCircleTool.ResultBestCircle.Radius, measureCircleTool.ResultBestCircle.Radius);

            theList.Add(rectangleABoth);
            theList.Add(rectangleBBoth);
            theList.Add(ExtremePointABoth);
            theList.Add(ExtremePointBBoth);
            theList.Add(ellipse2);
            break;
        }
      }
      else if (function.TypeCode == CalibrationCaliper.CalibrationCaliperTypeCode)
      {
        // Works like the Caliper branch but reads the Result* properties and takes the tracking
        // position from function.Program rather than the connected sensor's active program.
        CalibrationCaliper calibrationCaliperTool = function as CalibrationCaliper;

        theList = new List<ITeachElement>();

        switch (calibrationCaliperTool.DistanceType)
        {
          case Function.DistanceMeasurementType.Distance:
          case Function.DistanceMeasurementType.Space:
            theList.Add(new Arrow(calibrationCaliperTool.ResultExtremePointA, calibrationCaliperTool.ResultExtremePointB));
            break;
          case Function.DistanceMeasurementType.StraightDistance:
          case Function.DistanceMeasurementType.StraightSpace:
          case Function.DistanceMeasurementType.StraightWidth:
            // Straight variants: perpendicular through the absolute search-area point, intersected
            // with both result lines.
            Position theSearchArea = GeometryConverter.ToAbsolute(function.SearchArea.Location, function.Program.TrackingPosition, !function.IsTracking);
            Line2D theBestStraightLineA = new Line2D(new Vector2D((calibrationCaliperTool.ResultBestStraightA.Rotation + 9000) * Math.PI / 18000d), new Point2D(theSearchArea.Point));
            Line2D line2DA = new Line2D(new Vector2D(calibrationCaliperTool.ResultBestStraightA.RotationRAD), new Point2D(calibrationCaliperTool.ResultBestStraightA.Point));
            Line2D line2DB = new Line2D(new Vector2D(calibrationCaliperTool.ResultBestStraightB.RotationRAD), new Point2D(calibrationCaliperTool.ResultBestStraightB.Point));
            Point2D intersectionPointA = theBestStraightLineA.CalculateIntersectionPoint(line2DA);
            Point2D intersectionPointB = theBestStraightLineA.CalculateIntersectionPoint(line2DB);
            if (intersectionPointA != null && intersectionPointB != null)
              theList.Add(new Arrow(intersectionPointA.IntPoint, intersectionPointB.IntPoint));
            theList.Add(new Line(line2DA));
            theList.Add(new Line(line2DB));
            break;
        }
      }
      else if (function.TypeCode == CalibrationEdgePosition.CalibrationEdgePositionTypeCode)
      {
        // Like the EdgePosition straight case, but with the tool's single ResultExtremePoint.
        CalibrationEdgePosition calibrationEdgePositionTool = function as CalibrationEdgePosition;

        theList = new List<ITeachElement>();

        switch (calibrationEdgePositionTool.DistanceType)
        {
          case Function.DistanceMeasurementType.StraightDistance:
          case Function.DistanceMeasurementType.StraightSpace:
            Vector2D theOffset = new Vector2D((calibrationEdgePositionTool.SearchArea as PositionElement).Offset, 0);
            theOffset.Rotate(calibrationEdgePositionTool.SearchArea.Location.RotationRAD);
            Point2D thePoint = new Point2D(calibrationEdgePositionTool.SearchArea.Location.X + theOffset.X, calibrationEdgePositionTool.SearchArea.Location.Y + theOffset.Y);
            Position theSearchArea = new Position(thePoint.IntPoint, calibrationEdgePositionTool.SearchArea.Location.Rotation);
            theSearchArea = GeometryConverter.ToAbsolute(theSearchArea, function.Program.TrackingPosition, !function.IsTracking);
            // The perpendicular here is built from the search area's own location rotation.
            Line2D theBestStraightLineA = new Line2D(new Vector2D((function.SearchArea.Location.Rotation + 9000) * Math.PI / 18000d), new Point2D(theSearchArea.Point));
            // The line through the extreme point uses theOffset, already rotated by the area's
            // rotation, as its direction.
            Point2D intersectionPointA = theBestStraightLineA.CalculateIntersectionPoint(new Line2D(theOffset, new Point2D(calibrationEdgePositionTool.ResultExtremePoint)));
            if (intersectionPointA != null)
              theList.Add(new Arrow(calibrationEdgePositionTool.ResultExtremePoint, intersectionPointA.IntPoint));
            theList.Add(new Line(theBestStraightLineA));
            break;
          case Function.DistanceMeasurementType.StraightWidth:
            Position theSearchAreaWidth = GeometryConverter.ToAbsolute(function.SearchArea.Location, function.Program.TrackingPosition, !function.IsTracking);
            Rectangle theRectangle = new Rectangle(theSearchAreaWidth.Point, 0, 0);
            theList.Add(theRectangle);
            break;
        }
      }
      else if (function.TypeCode == CalibrationCircle.CalibrationCircleTypeCode)
      {
        // Draws the best-fit circle as an ellipse with equal radii.
        CalibrationCircle calibrationCircleTool = function as CalibrationCircle;

        Ellipse ellipse = new Ellipse(calibrationCircleTool.ResultBestCircle.Center, calibrationCircleTool.ResultBestCircle.Radius, calibrationCircleTool.ResultBestCircle.Radius);
        theList = new List<ITeachElement>();
        theList.Add(ellipse);
      }
      else if (function.TypeCode == LocateCircle.LocateCircleTypeCode)
      {
        // Draws the located circle as an ellipse with equal radii.
        LocateCircle locateCircleTool = function as LocateCircle;

        theList = new List<ITeachElement>();

        Ellipse ellipse1 = new Ellipse(locateCircleTool.ResultBestCircle.Center, locateCircleTool.ResultBestCircle.Radius, locateCircleTool.ResultBestCircle.Radius);
        theList.Add(ellipse1);
      }
      else
        theList = GeometryConverter.ToViewer(function.SearchArea, function.Program.TrackingPosition, !function.IsTracking);

      // Styles every element built above, including the search-area fallback used for other types.
      // Index i picks the function's short result, so an element's position in theList decides
      // which result text it shows.
      for (int i=0; i < theList.Count; i++)
      {
        ITeachElement element = theList[i];
        
        // Fill and highlight have alpha 0, so only the opaque blue border shows. DistributeToCycle
        // is switched off for result graphics.
        element.NormalColor = Color.FromArgb(000,000,000,255);
        element.HighlightColor = Color.FromArgb(000,000,000,255);
        element.BorderColor = Color.FromArgb(255, 000, 000, 255);
        element.SetCapability(TeachElementCapabilities.DistributeToCycle, false);

        element.TypeFontFamily = FontFamily.GenericSansSerif;
        element.TypeFontStyle = FontStyle.Bold;
        element.TypeTextSize = 10;
        // The function name is shown only next to elements that have result text, so anchors carry
        // labels and helper lines stay unlabeled.
        element.ResultText = function.Context.GetShortResult(i);
        if (element.ResultText != String.Empty)
          element.TypeText = function.Name;

        element.ResultFontFamily = FontFamily.GenericSansSerif;
        element.ResultFontStyle = FontStyle.Bold;
        element.ResultTextSize = 10;

        // Pass shows green text (0,190,0) and fail shows red text (190,0,0).
        if (function.Result)
        {
          element.ResultTextColor = Color.FromArgb(255,000,190,000);
          element.TypeTextColor = Color.FromArgb(255, 000, 190, 000);
        }
        else
        {
          element.ResultTextColor = Color.FromArgb(255, 190, 000, 000);
          element.TypeTextColor = Color.FromArgb(255, 190, 000, 000);
        }
        // For a correlation function, the first element is moved to the match position, relative
        // or absolute depending on tracking, and its border is hidden.
        if (i == 0 && function.TypeCode == Correlation.CorrelationTypeCode)
        {
          if (function.IsTracking)
            element.Center = new Point(((Correlation)function).MatchedAt.X, ((Correlation)function).MatchedAt.Y);
          else
            element.Center = new Point(((Correlation)function).AbsoluteMatchedAt.X, ((Correlation)function).AbsoluteMatchedAt.Y);
          element.BorderColor = Color.FromArgb(000, 000, 000, 000);
        }
        else if (i == 0 && function.TypeCode == Corner.CornerTypeCode)
        {
          // The corner tool's first element is the center anchor; its border is hidden so only its
          // text shows.
          element.BorderColor = Color.FromArgb(000, 000, 000, 000);
        }
      }
      return theList;
    }

    /// <summary>
    /// True if a ray from rayPoint in direction rayRotation (radians) crosses any side of the
    /// quadrilateral p1-p2-p3-p4. The points must be given in order around the shape.
    /// </summary>
    private bool rayIntersectsRectangle(Point2D rayPoint, double rayRotation, Point p1, Point p2, Point p3, Point p4)
    {
      Ray2D rayToCheck = new Ray2D(new Vector2D(rayRotation), rayPoint);
      LineSegment2D side1 = new LineSegment2D(new Point2D(p1), new Point2D(p2));
      LineSegment2D side2 = new LineSegment2D(new Point2D(p2), new Point2D(p3));
      LineSegment2D side3 = new LineSegment2D(new Point2D(p3), new Point2D(p4));
      LineSegment2D side4 = new LineSegment2D(new Point2D(p4), new Point2D(p1));

      // Each side is tested as a finite segment against the ray, so a hit must lie on the side and
      // ahead of the start point.
      bool s1 = side1.CalculateIntersectionPoint(rayToCheck) != null;
      bool s2 = side2.CalculateIntersectionPoint(rayToCheck) != null;
      bool s3 = side3.CalculateIntersectionPoint(rayToCheck) != null;
      bool s4 = side4.CalculateIntersectionPoint(rayToCheck) != null;

      return s1 || s2 || s3 || s4;
    }

    /// <summary>
    /// Adds cached result elements to the view according to the results combo box. It never removes
    /// anything except in the NoFunction case, so callers hide results first when the choice
    /// narrows.
    /// </summary>
    private void ShowFunctionResults()
    {
      if (SessionController == null || SessionController.ConnectedSensor == null)
        return;

      // No selection or an unusable tag leaves the view unchanged.
      ComboBoxTagItem selectedItem = shownResultsListComboBox.SelectedItem as ComboBoxTagItem;
      if (selectedItem == null)
        return;

      ShownResultType theShownResult;
      try
      {
        theShownResult = (ShownResultType)selectedItem.Tag;
      }
      catch
      {
        return;
      }

      switch (theShownResult)
      {
        case ShownResultType.AllFunctions:
          foreach (KeyValuePair<Function, ITeachElement> keyValuePair in ResultElements)
            if (!imageView.TeachElementService.TeachElements.Contains(keyValuePair.Value))
              imageView.TeachElementService.TeachElements.Add(keyValuePair.Value);
          break;
        case ShownResultType.NoFunction:
          HideFunctionResults();
          break;
        case ShownResultType.SelectedFunction:
          // Only elements owned by the selected function are added. The Contains check keeps
          // repeated calls from adding an element twice.
          foreach (KeyValuePair<Function, ITeachElement> keyValuePair in ResultElements)
            if (keyValuePair.Key == SessionController.SelectedFunction)
              if (!imageView.TeachElementService.TeachElements.Contains(keyValuePair.Value))
                imageView.TeachElementService.TeachElements.Add(keyValuePair.Value);
          break;
      }
    }
    /// <summary>
    /// Removes every cached result element from the view but keeps ResultElements, so
    /// ShowFunctionResults can re-add them.
    /// </summary>
    private void HideFunctionResults()
    {
      foreach (KeyValuePair<Function, ITeachElement> keyValuePair in ResultElements)
        if (imageView.TeachElementService.TeachElements.Contains(keyValuePair.Value))
          imageView.TeachElementService.TeachElements.Remove(keyValuePair.Value);
    }
    /// <summary>
    /// Removes results from the view and drops the cache; the next ReadAllFunctions or ReadFunction
    /// call rebuilds it.
    /// </summary>
    public void ClearFunctionResults()
    {
      HideFunctionResults();
      ResultElements.Clear();
    }

    #endregion

    #region Private

    /// <summary>
    /// Raised before the selection moves; the work is split out so SessionControllerRemoving can
    /// reuse it.
    /// </summary>
    private void functionSelectionChanging(object sender, FunctionEventArgs e)
    {
      functionSelectionChangingToDo(e.Function);
    }
    /// <summary>
    /// Detaches the view from the function that is losing the selection: its areas leave the view
    /// and the handlers added by functionSelectionChangedToDo are removed in matching conditions.
    /// </summary>
    private void functionSelectionChangingToDo(Function function)
    {
      DisableViewerSearchArea();
      DisableViewerTeachArea();
      if (function != null)
      {
        function.Properties["Sensor.Function.Geometry.SearchArea"].Changed -= functionSearchAreaChanged;
        // Only non-tracking functions were subscribed here; the tracking function's CycleCompleted
        // handler is managed by ActiveProgramChanged and TrackingChanged.
        if (!function.IsTracking)
          function.CycleCompleted -= FunctionCycleCompleted;
        if (function.TeachArea != null)
          function.Properties["Sensor.Function.Correlation.Geometry.TeachArea"].Changed -= functionTeachAreaChanged;
      }
      if (shownResultsListComboBox.Items.Count == 0)
        return;

      ComboBoxTagItem selectedItem = shownResultsListComboBox.SelectedItem as ComboBoxTagItem;
      if (selectedItem == null)
        return;

      ShownResultType theShownResult = ShownResultType.NoFunction;
      try
      {
        theShownResult = (ShownResultType)selectedItem.Tag;
      }
      catch
      {
        return;
      }
      
      // In SelectedFunction mode, the shown results belong to the outgoing function, so they are
      // hidden.
      if (theShownResult == ShownResultType.SelectedFunction)
        HideFunctionResults();
    }

    private void functionSelectionChanged(object sender, FunctionEventArgs e)
    {
      functionSelectionChangedToDo(e.Function);
    }
    /// <summary>
    /// Attaches to the newly selected function: shows its search area and, for functions with a
    /// teach area, its teach area. It subscribes to changes of both and to its own cycle results.
    /// </summary>
    private void functionSelectionChangedToDo(Function function)
    {
      if (function != null)
      {
        EnableViewerSearchArea(GeometryConverter.ToViewer(function.SearchArea, function.Program.TrackingPosition, !function.IsTracking));
        function.Properties["Sensor.Function.Geometry.SearchArea"].Changed += functionSearchAreaChanged;
        // Tracking functions are skipped so FunctionCycleCompleted is attached once, through the
        // program-level subscription.
        if (!function.IsTracking)
          function.CycleCompleted += FunctionCycleCompleted;
        if (function.TeachArea != null)
        {
          EnableViewerTeachArea(GeometryConverter.ToViewer(((Correlation)function).TeachArea, function.Program.TrackingPosition, false));
          function.Properties["Sensor.Function.Correlation.Geometry.TeachArea"].Changed += functionTeachAreaChanged;
        }
      }
      if (shownResultsListComboBox.Items.Count == 0)
        return;

      ComboBoxTagItem selectedItem = shownResultsListComboBox.SelectedItem as ComboBoxTagItem;
      if (selectedItem == null)
        return;

      ShownResultType theShownResult = ShownResultType.NoFunction;
      try
      {
        theShownResult = (ShownResultType)selectedItem.Tag;
      }
      catch
      {
        return;
      }

      // In SelectedFunction mode, results are redrawn so the new function's cached elements
      // appear.
      if (theShownResult == ShownResultType.SelectedFunction)
      {
        HideFunctionResults();
        ShowFunctionResults();
      }
    }

    /// <summary>
    /// After a single function's cycle, the overlay is refreshed and that function's results are
    /// rebuilt and shown. sender must be the function; a non-Function sender makes ReadFunction do
    /// nothing.
    /// </summary>
    private void FunctionCycleCompleted(object sender, EventArgs args)
    {
      SuspendLayout();
      Overlay = Pattern.Convert1to8(SessionController.ConnectedSensor.Overlay);
      ResumeLayout();
      // ReadFunction clears all cached results first, so after this only the sender's graphics
      // remain.
      ReadFunction(sender as Function);
      ShowFunctionResults();
    }

    /// <summary>
    /// Rebuilds the results combo box for the current view type and keeps the previous choice when
    /// it still exists.
    /// </summary>
    private void SetShownResultsListComboBoxItems()
    {
      int previousResultType = ShownResultTypeNumber;

      shownResultsListComboBox.Items.Clear();

      // The SelectedFunction entry is left out in monitoring views, so the list is NoFunction and
      // AllFunctions only.
      shownResultsListComboBox.Items.Add(new ComboBoxTagItem(Properties.Resources.ViewControlShowNoFunction, ShownResultType.NoFunction));
      if (UiController.CurrentViewType != ViewType.Monitoring)
        shownResultsListComboBox.Items.Add(new ComboBoxTagItem(Properties.Resources.ViewControlShowSelectedFunction, ShownResultType.SelectedFunction));
      shownResultsListComboBox.Items.Add(new ComboBoxTagItem(Properties.Resources.ViewControlShowAllFunctions, ShownResultType.AllFunctions));

      // If the old value is not among the new items, the setter leaves nothing selected and the
      // getter reads 0, so NoFunction is selected. Example: SelectedFunction (1) before switching
      // to monitoring ends up as NoFunction.
      ShownResultTypeNumber = previousResultType;
      if (ShownResultTypeNumber != previousResultType)
        ShownResultTypeNumber = 0;
    }
    /// <summary>
    /// Property-change handler for the selected function's search area; the rebuild is posted
    /// instead of run inline.
    /// </summary>
    private void functionSearchAreaChanged(object sender, EventArgs e)
    {
      // Post runs PostFunctionSearchAreaChanged asynchronously on
      // CustomizedThread.SynchronizationContext rather than on the caller's stack.
      CustomizedThread.SynchronizationContext.Post(PostFunctionSearchAreaChanged, e);
    }
    /// <summary>
    /// Replaces the shown search area with one converted from the current selected function; if the
    /// selection is gone by then, the area is only removed.
    /// </summary>
    private void PostFunctionSearchAreaChanged(object e)
    {
      DisableViewerSearchArea();
      if (SessionController.SelectedFunction == null)
        return;
      EnableViewerSearchArea(GeometryConverter.ToViewer(SessionController.SelectedFunction.SearchArea, SessionController.SelectedFunction.Program.TrackingPosition, !SessionController.SelectedFunction.IsTracking));
    }
    private void functionTeachAreaChanged(object sender, EventArgs e)
    {
      CustomizedThread.SynchronizationContext.Post(PostFunctionTeachAreaChanged, e);
    }
    /// <summary>
    /// Replaces the teach area; if the selected function is no longer a Correlation, only the
    /// removal happens.
    /// </summary>
    private void PostFunctionTeachAreaChanged(object e)
    {
      DisableViewerTeachArea();
      if (!(SessionController.SelectedFunction is Correlation))
        return;
      EnableViewerTeachArea(GeometryConverter.ToViewer(((Correlation)SessionController.SelectedFunction).TeachArea, SessionController.SelectedFunction.Program.TrackingPosition, false));
    }

    /// <summary>
    /// The program is about to change its tracking function: the handler is removed from the old
    /// one. TrackingChanged attaches it to the new one.
    /// </summary>
    private void TrackingChanging(object sender, FunctionEventArgs args)
    {
      if (SessionController.IsOnline && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
        SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted -= FunctionCycleCompleted;
    }
    private void TrackingChanged(object sender, FunctionEventArgs args)
    {
      if (SessionController.IsOnline && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
        SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted += FunctionCycleCompleted;
    }

    /// <summary>
    /// Refreshes everything after a full program cycle: image, overlay, the search area at its
    /// possibly moved tracked position, then all function results.
    /// </summary>
    private void ProgramCycleCompleted(object sender, EventArgs e)
    {
      SuspendLayout();

      Image = SessionController.ConnectedSensor.Image;
      Overlay = Pattern.Convert1to8(SessionController.ConnectedSensor.Overlay);
      // The search area is recreated because its absolute position depends on the tracking
      // position found in this cycle.
      if (SessionController.SelectedFunction != null)
      {
        DisableViewerSearchArea();
        EnableViewerSearchArea(GeometryConverter.ToViewer(SessionController.SelectedFunction.SearchArea, SessionController.SelectedFunction.Program.TrackingPosition, !SessionController.SelectedFunction.IsTracking));
      }

      ResumeLayout();
      imageView.Refresh();

      // Results are rebuilt after layout resumes and the view is refreshed.
      ReadAllFunctions();
      ShowFunctionResults();
    }

    /// <summary>
    /// Syncs the editing controls with the connected sensor: area editing by user level, and the
    /// format combo box with the sensor's current format and quality.
    /// </summary>
    private void UpdateEditingControls()
    {
      if (SessionController == null || SessionController.ConnectedSensor == null)
        return;

      // Editing is allowed only at ProcessEdit level or higher, compared as integers.
      if (SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit)
        imageView.Enabled = true;
      else
        imageView.Enabled = false;

      imageFormatComboBox.Enabled = SessionController.ConnectedSensor.IsJpgSupported;

      // Setting the selection raises imageFormatComboBox_SelectedIndexChanged, which commits only
      // when the chosen values differ from the sensor's, so writing back the sensor's own values
      // sends nothing.
      if (SessionController.ConnectedSensor.CurrentImageFormat == PictureFormat.BMP)
      {
        imageFormatComboBox.SelectedItem = "BMP";
      }
      else if (SessionController.ConnectedSensor.CurrentImageFormat == PictureFormat.JPG &&
               SessionController.ConnectedSensor.IsJpgSupported)
      {
        // Clearing first means a quality string not among the items leaves the index at -1, which
        // the check below turns into BMP. Example: quality 80 with no "JPG 80%" item selects BMP.
        imageFormatComboBox.SelectedIndex = -1;
        imageFormatComboBox.SelectedItem = "JPG " + SessionController.ConnectedSensor.CurrentImageQuality + "%";
      }
      else
      {
        imageFormatComboBox.SelectedIndex = -1;
        imageFormatComboBox.SelectedItem = "BMP";
      }

      // Final fallback so the box never stays empty.
      if (imageFormatComboBox.SelectedIndex == -1)
        imageFormatComboBox.SelectedItem = "BMP";
    }

    /// <summary>
    /// Marks the sensor image as stale, runs an update to fetch it, then shows it; the Image setter
    /// also refreshes the pointer labels.
    /// </summary>
    private void UpdateImage()
    {
      SessionController.ConnectedSensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
      SessionController.ConnectedSensor.Update();
      Image = SessionController.ConnectedSensor.Image;
    }

    #endregion

    #endregion

    #region Override / Interface Implementations

    #region Session User Control Override

    /// <summary>
    /// Undoes SessionControllerAdded: unsubscribes selection events and detaches from the currently
    /// selected function.
    /// </summary>
    protected override void SessionControllerRemoving()
    {
      SessionController.SelectedFunctionChanged -= functionSelectionChanged;
      SessionController.SelectedFunctionChanging -= functionSelectionChanging;
      if (SessionController.SelectedFunction != null)
        functionSelectionChangingToDo(SessionController.SelectedFunction);
    }
    /// <summary>
    /// Subscribes before reading the current selection, so a change right after attaching is still
    /// seen. The combo box is filled and the current function and image are shown.
    /// </summary>
    protected override void SessionControllerAdded()
    {
      SessionController.SelectedFunctionChanged += functionSelectionChanged;
      SessionController.SelectedFunctionChanging += functionSelectionChanging;
      SetShownResultsListComboBoxItems();
      if (SessionController.SelectedFunction != null)
        functionSelectionChangedToDo(SessionController.SelectedFunction);
      if (SessionController.ConnectedSensor != null)
        Image = SessionController.ConnectedSensor.Image;
    }

    /// <summary>
    /// The editor's polygon limits are copied from the sensor before the controls are updated.
    /// </summary>
    protected override void SensorConnected()
    {
      imageView.TeachElementEditor.MaximumPolygonCount = SessionController.ConnectedSensor.MaximumPolygonCount;
      imageView.TeachElementEditor.MaximumPolygonPointCount = SessionController.ConnectedSensor.MaximumPolygonPointCount;
      UpdateEditingControls();
    }

    protected override void SensorDisconnecting()
    {
      UpdateEditingControls();
    }

    /// <summary>
    /// Clears results from the outgoing program and removes every handler that ActiveProgramChanged
    /// attached to it, including the tracking function's.
    /// </summary>
    protected override void ActiveProgramChanging()
    {
      ClearFunctionResults();

      SessionController.ConnectedSensor.ActiveProgram.CycleCompleted -= ProgramCycleCompleted;
      SessionController.ConnectedSensor.ActiveProgram.TrackingChanging -= TrackingChanging;
      SessionController.ConnectedSensor.ActiveProgram.TrackingChanged -= TrackingChanged;
      // Same conditions as the subscription in ActiveProgramChanged, so the removal matches what
      // was added.
      if (SessionController.IsOnline && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
        SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted -= FunctionCycleCompleted;
    }
    /// <summary>
    /// Subscribes to the new active program's cycle and tracking events; the tracking function's
    /// cycle handler is added only when online and a tracking function exists.
    /// </summary>
    protected override void ActiveProgramChanged()
    {
      SessionController.ConnectedSensor.ActiveProgram.CycleCompleted += ProgramCycleCompleted;
      SessionController.ConnectedSensor.ActiveProgram.TrackingChanging += TrackingChanging;
      SessionController.ConnectedSensor.ActiveProgram.TrackingChanged += TrackingChanged;
      if (SessionController.IsOnline && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
        SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted += FunctionCycleCompleted;
    }

    protected override void CurrentUserLevelChanged()
    {
      UpdateEditingControls();
    }

    protected override void CurrentViewChanged()
    {
      SetShownResultsListComboBoxItems();
    }

    /// <summary>
    /// During live video, areas, overlay and result graphics are removed and the results choice is
    /// locked.
    /// </summary>
    protected override void LiveVideoStarted()
    {
      ShowGeometry = false;
      Overlay = null;
      ClearFunctionResults();

      shownResultsLabel.Enabled = false;
      shownResultsListComboBox.Enabled = false;
    }
    /// <summary>
    /// Areas come back at once; results stay cleared until the next cycle rebuilds them.
    /// </summary>
    protected override void LiveVideoStopped()
    {
      ShowGeometry = true;

      shownResultsLabel.Enabled = true;
      shownResultsListComboBox.Enabled = true;
    }

    #endregion

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Disposes designer-owned components, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The format combo box items come from resources, and their texts must match
    /// the "BMP" and "JPG n%" forms that the format handler and UpdateEditingControls expect.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewControl));
      imageView = new ImageView();
      shownResultsLabel = new Label();
      GrayValueLabel = new Label();
      positionLabel = new Label();
      shownResultsListComboBox = new ComboBox();
      imageFormatComboBox = new ComboBox();
      SuspendLayout();
      // 
      // imageView
      // 
      resources.ApplyResources(imageView, "imageView");
      imageView.Name = "imageView";
      imageView.TabStop = false;
      imageView.MouseMoveWorld += new MouseEventHandler(imageView_MouseMoveWorld);
      imageView.MouseLeaveWorld += new EventHandler(imageView_MouseLeaveWorld);
      // 
      // shownResultsLabel
      // 
      resources.ApplyResources(shownResultsLabel, "shownResultsLabel");
      shownResultsLabel.Name = "shownResultsLabel";
      // 
      // GrayValueLabel
      // 
      resources.ApplyResources(GrayValueLabel, "GrayValueLabel");
      GrayValueLabel.BorderStyle = BorderStyle.FixedSingle;
      GrayValueLabel.Name = "GrayValueLabel";
      // 
      // positionLabel
      // 
      resources.ApplyResources(positionLabel, "positionLabel");
      positionLabel.BorderStyle = BorderStyle.FixedSingle;
      positionLabel.Name = "positionLabel";
      // 
      // shownResultsListComboBox
      // 
      shownResultsListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      shownResultsListComboBox.FormattingEnabled = true;
      resources.ApplyResources(shownResultsListComboBox, "shownResultsListComboBox");
      shownResultsListComboBox.Name = "shownResultsListComboBox";
      shownResultsListComboBox.SelectedIndexChanged += new EventHandler(shownResultsListComboBox_SelectedIndexChanged);
      // 
      // imageFormatComboBox
      // 
      imageFormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      imageFormatComboBox.FormattingEnabled = true;
      imageFormatComboBox.Items.AddRange(new object[] {
        resources.GetString("imageFormatComboBox.Items"),
        resources.GetString("imageFormatComboBox.Items1"),
        resources.GetString("imageFormatComboBox.Items2"),
        resources.GetString("imageFormatComboBox.Items3")});
      resources.ApplyResources(imageFormatComboBox, "imageFormatComboBox");
      imageFormatComboBox.Name = "imageFormatComboBox";
      imageFormatComboBox.SelectedIndexChanged += new EventHandler(imageFormatComboBox_SelectedIndexChanged);
      // 
      // ViewControl
      // 
      AutoScaleMode = AutoScaleMode.Inherit;
      resources.ApplyResources(this, "$this");
      BackColor = SystemColors.Control;
      Controls.Add(imageFormatComboBox);
      Controls.Add(GrayValueLabel);
      Controls.Add(positionLabel);
      Controls.Add(shownResultsListComboBox);
      Controls.Add(shownResultsLabel);
      Controls.Add(imageView);
      MinimumSize = new Size(408, 50);
      Name = "ViewControl";
      EnabledChanged += new EventHandler(ViewControl_EnabledChanged);
      DoubleClick += new EventHandler(ViewControl_DoubleClick);
      ResumeLayout(false);
    }

    #endregion
  }
}
