/*
 * Shows a live preview of a Function's line-detection result in two picture boxes, with error text
 * under each. Model events (search-area change, program and zero-tracking cycle completion, sensor
 * image change) reach DeterminePreview through PreviewChanged. DeterminePreview shows a loading
 * image and starts a BackgroundWorker; requests that arrive while the worker runs only raise a
 * counter, and the worker waits until 500 ms pass with no new request before calling
 * Function.DeterminePreview. On completion, updateImages turns the stored response into bitmaps
 * via createImage, marking used and filtered edge points. For ring-segment search areas,
 * unrollCircle first maps the per-step rows onto pixels around the circle centre, using
 * CirclePlotting to walk the arc.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sensor;
using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using System.Drawing;
using Sensor.Session;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace Sensor.Forms
{
    /// <summary>
    /// This control is used to show a preview of a <see cref="Function"/>
    /// </summary>
    public class PreviewControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewControl"/> class.
        /// </summary>
        public PreviewControl()
        {
            InitializeComponent();

            // Shown in a picture box while the background worker computes a new response.
            loadingImage = Properties.Resources.Sandglass;
        }

        /// <summary>
        /// Held while events are hooked; stopPreview relies on this field still pointing at the
        /// function whose events were hooked.
        /// </summary>
        private Function function = null;

        /// <summary>
        /// Gets or sets the function.
        /// </summary>
        /// <value>The function.</value>
        public Function Function
        {
            get
            {
                return function;
            }
            set
            {
                // Assigning the same function again does nothing, so its events are never hooked
                // twice.
                if (function != value)
                {
                    // Must run before the field changes: stopPreview unhooks from whatever
                    // function currently holds, so reversing the order would leave handlers on the
                    // old function, its program and sensor.
                    stopPreview();

                    function = value;

                    startPreview();

                    // CheckedChanged fires only when the value actually changes, so this requests
                    // a preview only if the box was unchecked; otherwise no preview is requested
                    // here.
                    showCheckBox.Checked = true;
                }
            }
        }

        /// <summary>
        /// Last result of Function.DeterminePreview. It is written on the worker thread in DoWork
        /// and read on the UI thread in RunWorkerCompleted and updateImages, and it keeps its old
        /// value when that call throws.
        /// </summary>
        private DeterminePreviewResponse response = null;
        /// <summary>
        /// Number of requests that arrived while the worker was busy. DoWork watches it for changes
        /// to wait for a quiet 500 ms, and RunWorkerCompleted restarts the worker when it is above
        /// zero.
        /// </summary>
        private int determinePreview = 0;
        private Image loadingImage;
        /// <summary>
        /// When above 1, the first picture box shows the loading image even if it was empty, since
        /// a two-image result is expected.
        /// </summary>
        private int expectedNumberOfPreviews = 0;
        /// <summary>
        /// True while handlers are attached to the model; stops startPreview and stopPreview from
        /// hooking or unhooking twice.
        /// </summary>
        private bool eventsAdded = false;

        /// <summary>
        /// Gets or sets the expected number of previews.
        /// </summary>
        /// <value>The expected number of previews.</value>
        public int ExpectedNumberOfPreviews
        {
            get { return expectedNumberOfPreviews; }
            set { expectedNumberOfPreviews = value; }
        }

        /// <summary>
        /// Determines the preview.
        /// </summary>
        public void DeterminePreview()
        {
            // Unchecked or disabled: the display is left as is, because the checkbox handler and
            // OnEnabledChanged clear or redraw it themselves.
            if (!showCheckBox.Checked || !Enabled)
                return;

            if (function == null)
            {
                // no preview, set clear the backgrounds to defaults and remove selection border
                advancedPictureBox1.Image = null;
                advancedPictureBox1.BorderStyle = BorderStyle.None;
                // Parent must be set here, since empty boxes take on the parent's background.
                advancedPictureBox1.BackColor = Parent.BackColor;

                advancedPictureBox2.Image = null;
                advancedPictureBox2.BorderStyle = BorderStyle.None;
                advancedPictureBox2.BackColor = Parent.BackColor;
                
                error1Label.Text = "";
                error2Label.Text = "";
                return;
            }

            // While the function's program is in a cycle no request is made; the program's
            // CycleCompleted event, hooked in startPreview, is one of the events that request it
            // again.
            if (!(function.Parent is Program) || !(function.Parent as Program).InCycle)
            {
                // only refresh the preview when it is enabled
                if (Enabled)
                {
                    // only change image when it has changed
                    if (advancedPictureBox1.Image != null || expectedNumberOfPreviews > 1)
                    {
                        // For example, with ExpectedNumberOfPreviews 2 an empty first box still
                        // shows the loading image; with 1 it keeps the parent's look.
                        advancedPictureBox1.Image = loadingImage;
                    }
                    else
                    {
                        advancedPictureBox1.BorderStyle = BorderStyle.None;
                        advancedPictureBox1.BackColor = Parent.BackColor;
                    }
                    // The second box is used for both single-image and two-image results, so it
                    // always shows the loading state.
                    advancedPictureBox2.BorderStyle = BorderStyle.Fixed3D;
                    advancedPictureBox2.BackColor = Color.Blue;
                    advancedPictureBox2.Image = loadingImage;

                    error1Label.Text = "";
                    error2Label.Text = "";

                    // fill cache in background
                    if (!determineBackgroundWorker.IsBusy)
                    {
                        // Worker idle: start it; DoWork still waits 500 ms before computing.
                        determineBackgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        // Worker busy: only count the request. DoWork sees the changed count and
                        // keeps waiting; if the count rises after its last check,
                        // RunWorkerCompleted starts another run.
                        determinePreview++;
                    }
                }
            }
        }

        /// <summary>
        /// Hooks PreviewChanged to each model event that can change the preview, plus the handlers
        /// that keep these hooks correct across tracking-function and active-program changes. Does
        /// nothing without a function or when already hooked.
        /// </summary>
        private void startPreview()
        {
            if (function != null && !eventsAdded)
            {
                eventsAdded = true;

                function.Properties["Sensor.Function.Geometry.SearchArea"].Changed += new EventHandler(PreviewChanged);

                // Without a Program parent only the search-area change is hooked.
                Program program = function.Parent as Program;
                if (program != null)
                {
                    program.CycleCompleted += new EventHandler(PreviewChanged);
                    program.TrackingChanging += new FunctionEventHandler(program_TrackingChanging);
                    program.TrackingChanged += new FunctionEventHandler(program_TrackingChanged);
                    // Only a ZeroTracking tracking function is hooked; TrackingChanging and
                    // TrackingChanged move this hook when the program replaces its tracking
                    // function.
                    Sensor.Model.Functions.ZeroTracking tracking = program.TrackingFunction as Sensor.Model.Functions.ZeroTracking;
                    if (tracking != null)
                    {
                     tracking.CycleCompleted += new FunctionEventHandler(PreviewChanged);
                    }
                    SensorGlobal sensor = program.Parent as SensorGlobal;
                    if(sensor!=null)
                    {
                        // only update if the current images changed
                        sensor.Properties["Sensor.Core.Image"].Changed += new EventHandler(PreviewChanged);
                        sensor.ActiveProgramChanging += new ProgramEventHandler(sensor_ActiveProgramChanging);
                    }
                }
            }
           


        } 
        /// <summary>
        /// Handles the ActiveProgramChanging event of the sensor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="Sensor.Model.ProgramEventArgs"/> instance containing the event data.</param>
        private void sensor_ActiveProgramChanging(object sender, ProgramEventArgs args)
        {
            // Unhooks everything; hooks come back only through startPreview, which runs when a
            // different function is assigned or the control is enabled again.
            stopPreview();
        }
        
        /// <summary>
        /// Reverses startPreview step by step. Removing a newly created delegate works because
        /// delegates are equal when they wrap the same method on the same instance.
        /// </summary>
        private void stopPreview()
        {
            if (function != null && eventsAdded)
            {

                eventsAdded = false;
                
                function.Properties["Sensor.Function.Geometry.SearchArea"].Changed -= new EventHandler(PreviewChanged);

                Program program = function.Parent as Program;
                if (program != null)
                {
                    program.CycleCompleted -= new EventHandler(PreviewChanged);
                    program.TrackingChanging -= new FunctionEventHandler(program_TrackingChanging);
                    program.TrackingChanged -= new FunctionEventHandler(program_TrackingChanged);
                    // Reads the current tracking function; the tracking-change handlers keep the
                    // hook on whichever one is current.
                    Sensor.Model.Functions.ZeroTracking tracking = program.TrackingFunction as Sensor.Model.Functions.ZeroTracking;
                    if (tracking != null)
                    {
                     tracking.CycleCompleted -= new FunctionEventHandler(PreviewChanged);
                    }
                    SensorGlobal sensor = program.Parent as SensorGlobal;
                    if(sensor!=null)
                    {
                        sensor.Properties["Sensor.Core.Image"].Changed -= new EventHandler(PreviewChanged);
                        sensor.ActiveProgramChanging -= new ProgramEventHandler(sensor_ActiveProgramChanging);
                    }
                }
            }

        }

        /// <summary>
        /// Shared handler for all hooked model events; the work itself is debounced by
        /// DeterminePreview and DoWork.
        /// </summary>
        private void PreviewChanged(object sender, EventArgs args)
        {
            DeterminePreview();
        }

        /// <summary>
        /// Turns the stored response into the two picture boxes and their error labels, on the UI
        /// thread, from RunWorkerCompleted or when the control is disabled.
        /// </summary>
        private void updateImages()
        {
            // With the box checked, draw from response; a missing response or segment array leaves
            // the current display, loading image included, as it is.
            if (showCheckBox.Checked)
            {
                // if no response or no images
                if (response == null || response.SegmentsArray == null)
                    return;

                switch (response.SegmentsArray.Length)
                {
                    // More than two segment lists fall through to the empty case and clear both
                    // boxes.
                    default:
                    case 0:
                        // no preview (no response or no images)
                        advancedPictureBox1.Image = null;
                        advancedPictureBox1.BorderStyle = BorderStyle.None;
                        advancedPictureBox1.BackColor = Parent.BackColor;

                        advancedPictureBox2.Image = null;
                        advancedPictureBox2.BorderStyle = BorderStyle.None;
                        advancedPictureBox2.BackColor = Parent.BackColor;

                        error1Label.Text = "";
                        error2Label.Text = "";
                        break;
                    case 1:
                        // function against a single image
                        advancedPictureBox1.Image = null;
                        advancedPictureBox1.BorderStyle = BorderStyle.None;
                        advancedPictureBox1.BackColor = Parent.BackColor;

                        // A single result always goes to the second box, using index 0 of each
                        // array.
                        advancedPictureBox2.Image = createImage(response, 0, advancedPictureBox2.ClientSize);
                        advancedPictureBox2.BorderStyle = BorderStyle.Fixed3D;
                        advancedPictureBox2.BackColor = Color.Blue;

                        error1Label.Text = "";
                        // The numeric error code is cast to FunctionResultType and turned into
                        // text for this function.
                        error2Label.Text = FunctionContext.ErrorText((Function.FunctionResultType)response.FunctionErrorCodeArray[0], function);
                        break;
                    // OrderArray decides which result goes to which box; for example OrderArray
                    // {1, 0} puts result 1 left and result 0 right, and the error codes follow the
                    // same mapping.
                    case 2:
                        // function against two images
                        advancedPictureBox1.Image = createImage(response, response.OrderArray[0], advancedPictureBox1.ClientSize);
                        advancedPictureBox1.BorderStyle = BorderStyle.Fixed3D;
                        advancedPictureBox1.BackColor = Color.Blue;
                       
                        advancedPictureBox2.Image = createImage(response, response.OrderArray[1], advancedPictureBox2.ClientSize);
                        advancedPictureBox2.BorderStyle = BorderStyle.Fixed3D;
                        advancedPictureBox2.BackColor = Color.Blue;
                        
                        error1Label.Text = FunctionContext.ErrorText((Function.FunctionResultType)response.FunctionErrorCodeArray[response.OrderArray[0]], function);
                        error2Label.Text = FunctionContext.ErrorText((Function.FunctionResultType)response.FunctionErrorCodeArray[response.OrderArray[1]], function);
                        break;
                }
            }
            else
            {
                // Checkbox off: blank both boxes and labels without changing borders or colours.
                if (advancedPictureBox1.Image != null)
                {
                    advancedPictureBox1.Image = null;
                }

                if (advancedPictureBox2.Image != null)
                {
                    advancedPictureBox2.Image = null;
                }

                error1Label.Text = "";
                error2Label.Text = "";
            }
        }

        /// <summary>
        /// Builds the bitmap for result number: the segments drawn as an image, rotated if an angle
        /// is given, with used edge points in green and filtered ones in red on top. Returns null
        /// when there is no function or the pattern gives no image.
        /// </summary>
        private Image createImage(DeterminePreviewResponse response, int number, Size boxSize)
        {
            if(function == null)
            {
                return null;
            }
            Image image;
            
            // create composite image based on linesegment list
            if (function.SearchArea is MeasureCircleRingSegmentElement)
            {
                // Ring-segment search areas are first mapped onto circle pixels by unrollCircle
                // before the image is built.
                image = Pattern.CreateImage(unrollCircle(response.SegmentsArray[number]));

            }
            else
            {
                image = Pattern.CreateImage(response.SegmentsArray[number]);
            }
            if (image == null)
                return null;


            Graphics g;
            // match size to boxSize
            Image scaleImage;
            Point imageStart;

            // prepare graphics
            if(image.Tag is Point) {
                // The image's Tag carries its origin in edge-point coordinates, and edge points
                // are shifted by it; without a Point tag the origin is (0, 0).
                imageStart = (Point)image.Tag;
            } else {
                imageStart = new Point();
            }

            // Rotation applies only when AngleArray has a non-zero entry for this result. Angles
            // are hundredths of a degree: 9000 becomes 9000·π/18000 = π/2 radians.
            if (response.AngleArray != null && response.AngleArray.Length > number && response.AngleArray[number] != 0)
            {
                // create a new image for rotation
                var angle = response.AngleArray[number] * Math.PI / (100 * 180);
                var v1 = new Foundation.Mathematics.Vector2D(0, 0);
                var v2 = new Foundation.Mathematics.Vector2D(image.Width, 0);
                v2.Rotate(angle);
                var v3 = new Foundation.Mathematics.Vector2D(image.Width, image.Height);
                v3.Rotate(angle);
                var v4 = new Foundation.Mathematics.Vector2D(0, image.Height);
                v4.Rotate(angle);
                // Rotating the four corners about the origin and taking their min and max gives
                // the rotated bounding box; a 100 × 50 image at 9000 yields a 50 × 100 bitmap,
                // whichever way the turn goes.
                var minMax = Foundation.Mathematics.Point2D.MinMax(new List<Foundation.Mathematics.Point2D>() { v1.Point2D, v2.Point2D, v3.Point2D, v4.Point2D });
                scaleImage = new Bitmap((int)Math.Round(minMax[1].X - minMax[0].X), (int)Math.Round(minMax[1].Y - minMax[0].Y));
                g = Graphics.FromImage(scaleImage);
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // rotate to complete image
                if (response.AngleArray.Length > number)
                {
                    // Moves the origin to the new bitmap's centre, rotates in degrees
                    // (centidegrees / 100), then moves back by half the source size, so the source
                    // is turned about its own centre. The transform also applies to the edge-point
                    // rectangles drawn later, so they turn with the image.
                    g.TranslateTransform(scaleImage.Width / 2f, scaleImage.Height / 2f);
                    g.RotateTransform(response.AngleArray[number]/100f);
                    g.TranslateTransform(-image.Width / 2f, -image.Height / 2f);
                }
            }
            else
            {
                scaleImage = new Bitmap(image.Width, image.Height);
                g = Graphics.FromImage(scaleImage);
            }

            // scale image to fit box and calculate scale
            float xScale = (float)image.Width / (float)boxSize.Width;
            // Ratio of image size to box size, never below 1; points are drawn as maxScale-sized
            // squares so each stays about one pixel wide once the image is fitted to the box. A
            // 400 × 100 image in a 200 × 100 box gives 2 and 1, so maxScale is 2.
            float yScale = (float)image.Height / (float)boxSize.Height;
            float maxScale = Math.Max(xScale, yScale);
            if (maxScale < 1)
            {
                maxScale = 1;
            }

            // Half the square size, truncated, centres each square on its point; with maxScale 2
            // the offset is 1, so a point at (10, 10) with origin (0, 0) covers 9 to 11.
            int centerOffset = (int)(maxScale / 2);

            // The source is drawn first so the markers land on top of it.
            g.DrawImage(image, new Point(0, 0));
            // choose brush color based on enable
            Brush brush;
            if(Enabled)
            {
                brush = new SolidBrush(Color.Green);
            }
            else
            {
                brush = new SolidBrush(SystemColors.GrayText);
            }

            for (int i = 0; i < response.UsedEdgepointsArray[number].Count; i++)
            {
                g.FillRectangle(brush, 
                    (float)(response.UsedEdgepointsArray[number][i].X - imageStart.X - centerOffset), 
                    (float)(response.UsedEdgepointsArray[number][i].Y - imageStart.Y - centerOffset),
                    maxScale, maxScale);
            }

            // choose brush color based on enable
            if (Enabled)
            {
                brush = new SolidBrush(Color.Red);
            }
            else
            {
                brush = new SolidBrush(SystemColors.GrayText);
            }
            
            // Filtered points are drawn after used points, so where both share a pixel the red
            // marker is the one seen.
            for (int i = 0; i < response.FilteredEdgepointsArray[number].Count; i++)
            {
                g.FillRectangle(brush, 
                    (float)(response.FilteredEdgepointsArray[number][i].X - imageStart.X - centerOffset), 
                    (float)(response.FilteredEdgepointsArray[number][i].Y - imageStart.Y - centerOffset),
                    maxScale, maxScale);
            }

            // Only the Graphics is released; scaleImage goes back to the caller, which puts it in
            // a picture box.
            g.Dispose();
            
            return scaleImage;
        }

        /// <summary>
        /// Builds the ring segment's pixels in absolute image coordinates around its centre, from
        /// input rows whose Y is a step index along the arc and whose pixels run across the ring.
        /// It covers a square of side 2·Size.Width + 1 around the centre, splitting each output row
        /// into runs of consecutive pixels that map into the input. Returns the input unchanged
        /// when the search area is not a ring segment or the parent is not a Program.
        /// </summary>
        private List<LineSegment> unrollCircle(List<LineSegment> lineSegmentList)
        {
            // if not unrollCircle, return original
            if (!(function.SearchArea is MeasureCircleRingSegmentElement))
            {
                return lineSegmentList;
            }

            Program program = function.Parent as Program;
            if (program == null)
            {
                return lineSegmentList;
            }

            Dictionary<int, int> locationMap = new Dictionary<int, int>();
            // cash the location per line
            for (int i = 0; i < lineSegmentList.Count; i++)
            {
                // Maps arc-step index (row Y) to list position; Dictionary.Add throws on a
                // duplicate key, so each input row needs its own Y.
                locationMap.Add(lineSegmentList[i].Y, i);
            }

            MeasureCircleRingSegmentElement element = function.SearchArea as MeasureCircleRingSegmentElement;

            int trackingAngle;
            // A tracking function is measured without the tracking offset; any other function adds
            // the program's current tracking rotation.
            if (function.IsTracking)
            {
                trackingAngle = 0;
            }
            else
            {
                trackingAngle = program.TrackingPosition.Rotation;
            }
            // All terms are centidegrees; for example SegmentStart 4500, tracking rotation 1000
            // and element rotation 0 give 5500.
            int startCentidegrees = element.SegmentStart + trackingAngle + element.Location.Rotation;
            int endCentidegrees = element.SegmentEnd + trackingAngle + element.Location.Rotation;

            // Centre of the ring in absolute coordinates; the tracking position is applied only
            // for functions that are not the tracking function.
            Position absolute = GeometryConverter.ToAbsolute(element.Location, program.TrackingPosition, !function.IsTracking);
            int x = absolute.X;
            int y = absolute.Y;

            // Converted to radians and brought into [-π, π), the range Math.Atan2 uses apart from
            // exactly π; 27000 centidegrees gives 3π/2, which becomes -π/2.
            double startAngle = (startCentidegrees * Math.PI) / 18000;
            double endAngle = (endCentidegrees * Math.PI) / 18000;
            while (startAngle < -Math.PI)
                startAngle += (2 * Math.PI);
            while (startAngle >= Math.PI)
                startAngle -= (2 * Math.PI);
            while (endAngle < -Math.PI)
                endAngle += (2 * Math.PI);
            while (endAngle >= Math.PI)
                endAngle -= (2 * Math.PI);

            // generate arc by circle plotting, getting the correct order
            int count = 0;
            // Walks the outer circle, radius Size.Width, from start to end angle, recording each
            // point's angle around the centre; the list order is the arc-step order that the input
            // uses as row Y.
            CirclePlotting plotting = new CirclePlotting(x, y, element.Size.Width, startAngle, endAngle);
            int px = 0; int py = 0;
            plotting.Start(ref px, ref py);
            List<double> angleList = new List<double>();
            // Upper bound on steps, the circumference in pixels: for radius 100 about 628, so the
            // loop stops after 629 points if the finish test never matches.
            double totalAngle = 2 * Math.PI * element.Size.Width;
            do
            {
                angleList.Add(Math.Atan2(py - y, px - x));
                count++;
                if (totalAngle < count)
                    break;

            } while (plotting.NextPoint(ref px, ref py));
            // cover full start to end angle
            while (endAngle < startAngle)
            {
                endAngle += 2 * Math.PI;
            }

            // unroll circle
            List<LineSegment> lineSegmentList2 = new List<LineSegment>();
            // endAngle was first raised above startAngle so the range increases along the walk
            // (start 3π/4 and end -3π/4 become 3π/4 to 5π/4). The ratio is arc points per radian,
            // used to guess a pixel's step index from its angle; 157 points over π/2 give about
            // 100.
            double ratio = (double)count / (endAngle - startAngle);
            // segmentx is the row offset and segmenty the column offset from the centre; output
            // segments start at (x + column, y + row).
            int segmentx = -element.Size.Width;
            while (segmentx <= element.Size.Width)
            {
                List<byte> pixelList = new List<byte>();
                int segmentOffset = -element.Size.Width;
                int segmenty = -element.Size.Width;
                while (segmenty <= element.Size.Width)
                {
                    int radius = (int)Math.Round(Math.Sqrt(segmenty * segmenty + segmentx * segmentx));
                    double rad;
                    // Math.Atan2(0, negative) is π; using -π keeps this angle in the same [-π, π)
                    // range as startAngle.
                    if (segmenty < 0 && segmentx == 0)
                    {
                        rad = -Math.PI;
                    }
                    else
                    {
                        rad = Math.Atan2(segmentx, segmenty);
                    }
                    double unrolledRad = rad;
                    // outside start angle?
                    if(unrolledRad < startAngle)
                    {
                        // Angles below the start are moved one turn up, matching the raised
                        // endAngle range.
                        unrolledRad+=(2*Math.PI);
                    }
                    // outside accepted
                    if (unrolledRad > endAngle)
                    {
                        // exit the loops
                        if (pixelList.Count > 0)
                        {
                            // Emits the run collected so far at its recorded start column, and
                            // segmentOffset then moves past this column. If columns -3 to -1 fall
                            // outside and 0 to 4 inside, one 5-pixel run starts at x + 0.
                            lineSegmentList2.Add(new LineSegment(segmentOffset + x, segmentx + y, pixelList.ToArray()));
                            pixelList.Clear();
                        }
                        // next iteration in loop segmenty
                        segmentOffset = segmenty + 1;
                    }
                    else
                    {
                        // radius
                        int index1 = element.Size.Width / 20;

                        // The guessed step is refined by searching 2·index1 + 1 steps (index1 =
                        // Size.Width / 20) for the closest recorded angle; for radius 100, index1
                        // is 5, so a guess of 40 searches steps 35 to 45.
                        int index = (int)Math.Round((unrolledRad - startAngle) * ratio) - index1;
                        // Near the start the window is held at step 0 instead of going negative.
                        if (index < 0)
                        {
                            index = 0;
                        }

                        // The raw angle is compared, since recorded angles come from Math.Atan2
                        // too; position2 stays 0 if no recorded angle is within π.
                        double closestAngleDifference = Math.PI;
                        int position2 = 0;
                        for (int i = index; i < angleList.Count && i <= index + 2 * index1; i++)
                        {
                            double angleDifference = Math.Abs(rad - angleList[i]);
                            if (angleDifference < closestAngleDifference)
                            {
                                closestAngleDifference = angleDifference;
                                position2 = i;
                            }
                        }

                        // handle outer or inner
                        int position;
                        // Radial index within the input segment. insideToOutside counts outward from
                        // the inner edge (Size.Width − RingWidth); otherwise it counts inward from
                        // the outer edge. With radius 100, ring width 20 and distance 85, this
                        // gives 5 and 15.
                        if (element.Direction == Sensor.Core.ArrowDirection.insideToOutside)
                        {
                            position = radius - (element.Size.Width - element.RingWidth);
                        }
                        else
                        {
                            position = element.Size.Width - radius;
                        }

                        int position3;
                        // No input row for this step ends the run, as a pixel outside the angle
                        // range does.
                        if (!locationMap.TryGetValue(position2, out position3))
                        {
                            // outside radius, exit the loops
                            if (pixelList.Count > 0)
                            {
                                lineSegmentList2.Add(new LineSegment(segmentOffset + x, segmentx + y, pixelList.ToArray()));
                                pixelList.Clear();
                            }
                            // next iteration in loop segmenty
                            segmentOffset = segmenty + 1;
                        }
                        else
                        {
                            // inside radius, get pixel
                            LineSegment lineSegment = lineSegmentList[position3];

                            // The radial position must fall within the row's pixels [X, X +
                            // length); a row at X 3 with 10 pixels accepts positions 3 to 12.
                            if (position >= lineSegment.X && position < lineSegment.X + lineSegment.Pixels.Length)
                            {
                                pixelList.Add(lineSegment.Pixels[position - lineSegment.X]);
                            }
                            else
                            {
                                // outside radius, exit the loops
                                if (pixelList.Count > 0)
                                {
                                    lineSegmentList2.Add(new LineSegment(segmentOffset + x, segmentx + y, pixelList.ToArray()));
                                    pixelList.Clear();
                                }
                                // next iteration in loop segmenty
                                segmentOffset = segmenty + 1;
                            }
                        }
                    }

                    // next in for loop
                    segmenty++;
                }
                // Closes the row's last run, which the loop above only closes when a later pixel
                // fails.
                if (pixelList.Count > 0)
                {
                    lineSegmentList2.Add(new LineSegment(segmentOffset + x, segmentx + y, pixelList.ToArray()));
                    pixelList.Clear();
                }
                // next in for loop
                segmentx++;

            }

            return lineSegmentList2;

        }
        #region controlevents

        /// <summary>
        /// Occurs when the <see cref="Enabled"/> property is changed.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Enabling hooks the model events again (they were removed when disabled) and, with
            // the box checked, requests a new preview.
            if (Enabled)
            {
                startPreview();

                if (showCheckBox.Checked)
                    DeterminePreview();
                else
                {
                    if (advancedPictureBox1.Image != null)
                    {
                        advancedPictureBox1.Image = null;
                    }

                    if (advancedPictureBox2.Image != null)
                    {
                        advancedPictureBox2.Image = null;
                    }

                    error1Label.Text = "";
                    error2Label.Text = "";
                }
            }
            else
            {
                // Disabling unhooks the model, so no new preview is computed; the last response is
                // redrawn at once, and createImage now draws grey markers because Enabled is
                // false.
                stopPreview();

                updateImages();
            }
        }

        /// <summary>
        /// Runs on the worker thread and waits in 500 ms steps until a step passes with no new
        /// request, then resets the counter and computes. If requests came in during the
        /// computation, the counter is above zero and the loop waits again. Requests at 0, 200 and
        /// 400 ms lead to one computation at about 1000 ms.
        /// </summary>
        private void determineBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                int tempDeterminePreview = determinePreview;
                int milliseconds = 500;

                System.Threading.Thread.Sleep(milliseconds);

                if (tempDeterminePreview == determinePreview)
                {
                    determinePreview = 0;

                    // run line detection && don't abort program!
                    try
                    {
                        // Any exception is swallowed; response then keeps the previous result.
                        response = function.DeterminePreview();
                    }
                    catch
                    {
                    }

                    if (determinePreview <= 0)
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns: shows the response, then, if a request came
        /// after DoWork's last check, marks shown boxes as loading and runs the worker again.
        /// </summary>
        private void determineBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unchecked: the checkbox handler has already cleared the display.
            if (!showCheckBox.Checked)
                return;

            // if no response or no images
            if (response == null)
            {
                // no preview (no response or no images)
                advancedPictureBox1.Image = null;
                advancedPictureBox1.BorderStyle = BorderStyle.None;
                advancedPictureBox1.BackColor = Parent.BackColor;

                advancedPictureBox2.Image = null;
                advancedPictureBox2.BorderStyle = BorderStyle.None;
                advancedPictureBox2.BackColor = Parent.BackColor;

                error1Label.Text = "";
                error2Label.Text = "";
                return;
            }

            // update images
            updateImages();

            // make new image
            if (determinePreview > 0)
            {
                // yes.. only change image when it has changed
                if (advancedPictureBox1.Image != null)
                {
                    advancedPictureBox1.Image = loadingImage;
                }

                if (advancedPictureBox2.Image != null)
                {
                    advancedPictureBox2.Image = loadingImage;
                }

                error1Label.Text = "";
                error2Label.Text = "";

                determineBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Checking requests a preview; unchecking blanks both images and labels while keeping
        /// borders and colours.
        /// </summary>
        private void showCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (showCheckBox.Checked)
            {
                DeterminePreview();
            }
            else
            {
                if (advancedPictureBox1.Image != null)
                {
                    advancedPictureBox1.Image = null;
                }

                if (advancedPictureBox2.Image != null)
                {
                    advancedPictureBox2.Image = null;
                }

                error1Label.Text = "";
                error2Label.Text = "";
            }
        }
        #endregion
        /// <summary>
        /// Unhooks the outgoing zero-tracking function before the program replaces it;
        /// program_TrackingChanged hooks the new one.
        /// </summary>
        protected void program_TrackingChanging(object sender, FunctionEventArgs args)
        {
            Program program = sender as Program;
            if (program != null)
            {
                Sensor.Model.Functions.ZeroTracking tracking = program.TrackingFunction as Sensor.Model.Functions.ZeroTracking;
                if(tracking!=null)
                {
                    tracking.CycleCompleted -= new FunctionEventHandler(PreviewChanged);
                }
            }
        }
        /// <summary>
        /// Handles the TrackingFunctionChanged event of Program: new tracking function OnCycleCompleted is added
        /// </summary>
        protected void program_TrackingChanged(object sender, FunctionEventArgs args)
        {
            Program program = sender as Program;
            if (program != null)
            {
                Sensor.Model.Functions.ZeroTracking tracking = program.TrackingFunction as Sensor.Model.Functions.ZeroTracking;
                if (tracking != null)
                {
                    tracking.CycleCompleted += new FunctionEventHandler(PreviewChanged);
                }
            }
        }

        /// <summary>
        /// Unhooks the model first, so its events stop calling into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                stopPreview();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Foundation.Forms.AdvancedPictureBox advancedPictureBox1;
        private Foundation.Forms.AdvancedPictureBox advancedPictureBox2;
        private System.ComponentModel.BackgroundWorker determineBackgroundWorker;
        private System.Windows.Forms.CheckBox showCheckBox;
        private System.Windows.Forms.Label error2Label;
        private System.Windows.Forms.Label error1Label;

        /// <summary>
        /// Designer layout: creates the child controls, wires the worker and checkbox handlers,
        /// starts the checkbox checked and applies sizes and text from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewControl));
            this.determineBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.showCheckBox = new System.Windows.Forms.CheckBox();
            this.error2Label = new System.Windows.Forms.Label();
            this.error1Label = new System.Windows.Forms.Label();
            this.advancedPictureBox2 = new Foundation.Forms.AdvancedPictureBox();
            this.advancedPictureBox1 = new Foundation.Forms.AdvancedPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // determineBackgroundWorker
            // 
            this.determineBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.determineBackgroundWorker_DoWork);
            this.determineBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.determineBackgroundWorker_RunWorkerCompleted);
            // 
            // showCheckBox
            // 
            this.showCheckBox.Checked = true;
            this.showCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.showCheckBox, "showCheckBox");
            this.showCheckBox.Name = "showCheckBox";
            this.showCheckBox.UseVisualStyleBackColor = true;
            this.showCheckBox.CheckedChanged += new System.EventHandler(this.showCheckBox_CheckedChanged);
            // 
            // error2Label
            // 
            resources.ApplyResources(this.error2Label, "error2Label");
            this.error2Label.Name = "error2Label";
            // 
            // error1Label
            // 
            resources.ApplyResources(this.error1Label, "error1Label");
            this.error1Label.Name = "error1Label";
            // 
            // advancedPictureBox2
            // 
            this.advancedPictureBox2.BackColor = System.Drawing.Color.Blue;
            this.advancedPictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.advancedPictureBox2, "advancedPictureBox2");
            this.advancedPictureBox2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.advancedPictureBox2.Name = "advancedPictureBox2";
            this.advancedPictureBox2.TabStop = false;
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.BackColor = System.Drawing.Color.Blue;
            this.advancedPictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.advancedPictureBox1, "advancedPictureBox1");
            this.advancedPictureBox1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.TabStop = false;
            // 
            // PreviewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.error1Label);
            this.Controls.Add(this.error2Label);
            this.Controls.Add(this.showCheckBox);
            this.Controls.Add(this.advancedPictureBox2);
            this.Controls.Add(this.advancedPictureBox1);
            this.Name = "PreviewControl";
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region plotting

        /// <summary>
        /// Steps pixel by pixel along a circle with a given centre and radius, from the start angle
        /// in the direction of increasing Math.Atan2 angle, and stops near the end angle. Start
        /// gives the first point; NextPoint returns true with the next point until the finish test
        /// has matched, so the matching point is still returned.
        /// </summary>
        class CirclePlotting
        {

            /// <summary>
            /// Circle centre.
            /// </summary>
            private int m_mx;
            private int m_my;
            /// <summary>
            /// First point, rounded from the start angle.
            /// </summary>
            private int m_startx;
            private int m_starty;
            /// <summary>
            /// Point whose neighbourhood ends the walk; moved next to the start for near-full
            /// circles.
            /// </summary>
            private int m_stopx;
            private int m_stopy;

            /// <summary>
            /// First of the directions NextPoint scans, an index into WalkOffsets.
            /// </summary>
            private int m_StartDirection;
            /// <summary>
            /// x² + y² - r² at the rounded start point, relative to the centre, that is how far the
            /// start lies off the circle.
            /// </summary>
            private int m_StartError;

            private int m_px;
            private int m_py;
            private int m_Direction;
            private int m_Error;
            /// <summary>
            /// Chooses the finish test: true needs an exact x match with y within ±1, false an
            /// exact y match with x within ±1. The exact match is on the coordinate that changes at
            /// each step near the end point, so the walk cannot step over it.
            /// </summary>
            private bool m_Preferx;
            private bool m_Finished;

            /// <summary>
            /// The eight neighbour steps, starting at +x and turning toward +y; odd indices are
            /// diagonals. A step (dx, dy) changes x² + y² - r² by 2x·dx + 2y·dy + dx² + dy², hence
            /// the 1 + (i &amp; 1) in the error updates.
            /// </summary>
            private int[,] WalkOffsets = {
                                         {1,0},
                                         {1,1},
                                         {0,1},
                                         {-1,1},
                                         {-1,0},
                                         {-1,-1},
                                         {0,-1},
                                         {1,-1}};

            private const int stepforward = 1;
            private const int stepbackward = 7;
            private const int stepmax = 4;

            public CirclePlotting(int x, int y, int radius, double startAngle, double endAngle)
            {

                m_mx = x;
                m_my = y;
                m_startx = (int)Math.Round((Math.Cos(startAngle) * radius) + x);
                m_starty = (int)Math.Round((Math.Sin(startAngle) * radius) + y);
                // Folds the end angle into [0, π/2]: -2.5 becomes 2.5, then π - 2.5 ≈ 0.64, above
                // π/4, so the finish test matches x exactly.
                double a = endAngle;
                if (a < 0)
                    a *= -1;
                // 90 degrees ?
                if (a > Math.PI / 2)
                    a = Math.PI - a;
                // 45 degrees radians
                if (a <= Math.PI / 4)
                {
                    // x increase, y changes (y shift)
                    // prefer change on y
                    m_Preferx = false;
                }
                else
                {
                    // x changes, y increase (x shift)
                    // prefer change on x
                    m_Preferx = true;
                }

                // Octant of the start angle, shifted by 10 to stay positive and then one step
                // back; start angle 0 gives (0 + 10 - 1) % 8 = 1, so the first scan covers
                // directions 1 to 4 around the tangent direction 2.
                m_StartDirection = (int)Math.Round(startAngle * 8 / (Math.PI * 2));
                // let the number positive
                m_StartDirection += 10;

                // step one direction (cw)
                m_StartDirection--;

                // walk to next position
                m_StartDirection %= 8;

                m_StartError = (int)Math.Round(Math.Pow(m_startx - m_mx, 2) + Math.Pow(m_starty - m_my, 2) - Math.Pow(radius, 2));

                m_stopx = (int)Math.Round((Math.Cos(endAngle) * radius) + x);
                m_stopy = (int)Math.Round((Math.Sin(endAngle) * radius) + y);
                // is simular to the begin point
                // only go in one direction
                if (endAngle == startAngle
                    || (
                        (m_Preferx && m_startx == m_stopx && m_starty >= m_stopy - 1 && m_starty <= m_stopy + 1)
                        || (!m_Preferx && m_starty == m_stopy && m_startx >= m_stopx - 1 && m_startx <= m_stopx + 1)
                    ) && (endAngle - startAngle > Math.PI || endAngle - startAngle < 0))
                {
                    // A stop point next to the start would end the walk at once. When the angles
                    // are equal, or the stop point is within the finish tolerance of the start
                    // while the span is over π or negative, the stop point moves to the neighbour
                    // just behind the start, so the walk goes nearly all the way round.
                    int direction = (m_StartDirection + 21) % 8;
                    int bestDirection = 0;
                    int smallestError = int.MaxValue;

                    int valueX = 2 * (m_startx - m_mx);
                    int valueY = 2 * (m_starty - m_my);
                    // Scans three directions backwards from (m_StartDirection + 5) % 8 and keeps
                    // the step landing closest to the circle; for start angle 0 these are 6, 5 and
                    // 4, that is (0, -1), (-1, -1) and (-1, 0).
                    for (int i = direction % 8; i != (direction - 3 + 8) % 8; i = (i + 7) % 8)
                    {
                        int fx = m_StartError + WalkOffsets[i, 0] * valueX + WalkOffsets[i, 1] * valueY + 1 + (i & 1);
                        if (fx < 0)
                            fx *= (-1);

                        if (fx < smallestError)
                        {
                            smallestError = fx;
                            bestDirection = i;
                        }
                    }

                    // calculate direction
                    m_stopx = m_startx + WalkOffsets[bestDirection, 0];
                    m_stopy = m_starty + WalkOffsets[bestDirection, 1];

                    // A stop point sharing x with the start would let the start itself pass the
                    // x-based finish test, and likewise for y, so the test switches to the other
                    // coordinate.
                    if (m_stopx == m_startx)
                    {
                        if (m_Preferx)
                        {
                            m_Preferx = false;
                        }
                    }

                    if (m_stopy == m_starty)
                    {
                        if (!m_Preferx)
                        {
                            m_Preferx = true;
                        }
                    }

                }
            }

            /// <summary>
            /// Resets the walk, so the same object can be walked again; a start already within the
            /// finish tolerance yields only this one point.
            /// </summary>
            public void Start(ref int x, ref int y)
            {
                m_px = m_startx;
                m_py = m_starty;
                m_Direction = m_StartDirection;
                m_Error = 0;
                m_Finished = false;

                x = m_px;
                y = m_py;
                m_Error = m_StartError;

                CheckFinish();
            }

            /// <summary>
            /// Scans four directions from m_Direction and takes the step whose new x² + y² - r² is
            /// smallest in magnitude, ties keeping the earlier direction. The next scan starts one
            /// direction before the chosen one, so the walk keeps turning the same way.
            /// </summary>
            public bool NextPoint(ref int x, ref int y)
            {
                if (m_Finished) return false;

                int dir = m_Direction;
                int dis = int.MaxValue;
                int error = 0;

                int valueX = 2 * (m_px - m_mx);
                int valueY = 2 * (m_py - m_my);

                for (int i = (m_Direction) % 8; i != (m_Direction + 4) % 8; i = ((i + 1) % 8))
                {
                    // At (r, 0) from the centre with error 0, direction 2 (0, 1) gives 1 and
                    // direction 1 (1, 1) gives 2r + 2, so the straight step wins.
                    int f = m_Error + WalkOffsets[i, 0] * valueX + WalkOffsets[i, 1] * valueY + 1 + (i & 1);

                    int fx = f;
                    if (fx < 0)
                        fx *= (-1);

                    if (fx < dis)
                    {
                        error = f;
                        dis = fx;
                        dir = i;
                    }
                }

                m_Error = error;
                m_px += WalkOffsets[dir, 0];
                m_py += WalkOffsets[dir, 1];

                x = m_px;
                y = m_py;
                m_Direction = (dir + 7) % 8;

                CheckFinish();

                return true;
            }

            /// <summary>
            /// Marks the walk finished when the current point meets the test chosen by m_Preferx;
            /// NextPoint then returns false on its next call.
            /// </summary>
            public void CheckFinish()
            {
                if (m_Preferx)
                {
                    if (m_px == m_stopx && m_py >= m_stopy - 1 && m_py <= m_stopy + 1)
                    {
                        m_Finished = true;
                    }
                }
                else
                {
                    if (m_py == m_stopy && m_px >= m_stopx - 1 && m_px <= m_stopx + 1)
                    {
                        m_Finished = true;
                    }
                }
            }

        }
        #endregion
    }
}
