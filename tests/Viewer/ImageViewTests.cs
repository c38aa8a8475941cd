/*
 * Tests for ImageView: a control twice the size of its image maps screen pixels to image pixels at
 * half scale. Mouse gestures are sent straight to the view's protected handlers, and the view's
 * edits are checked through the StateChanged events it raises and the changed geometry. The tests
 * also cover the pixel lookup, mouse tracking and saving the composed image. GrayImage builds
 * every bitmap the tests use.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Viewer.Controls;
using Viewer.Services;
using Xunit;

namespace Tests.Viewer
{
    public class ImageViewTests
    {
        /// <summary>
        /// Hands mouse events to the view the way WinForms does; screen pixels are twice the image's.
        /// </summary>
        private class TestView : ImageView
        {
            /// <summary>
            /// Every StateChanged event in the order raised; AssertEdited reads it as exactly one
            /// Begin followed by one End.
            /// </summary>
            public List<StateChangedEventArgs> Changes = new List<StateChangedEventArgs>();

            public TestView()
            {
                // A 200x100 control over a 100x50 image is what makes one image pixel two screen
                // pixels in every test below.
                Size = new Size(200, 100);
                BackgroundImageService.Image = GrayImage(100, 50, 77);
                OverlayService.Color = Color.FromArgb(255, 0, 0, 255);
                // The overlay is 255 in its left quarter (columns 0 to 24) and 0 elsewhere, so
                // only that strip is covered by the blue overlay color, as
                // SaveWritesTheImageWithOverlayAndElements checks.
                OverlayService.Overlay = GrayImage(100, 50, 0, 255);
                TeachElementService.StateChanged += (sender, e) => Changes.Add(e);
            }

            public void Hover(int x, int y)
            {
                // Takes screen coordinates as given, unlike the other gestures, so tests can place
                // the pointer on the control's edge.
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            }

            public void DoubleClick(int x, int y)
            {
                // Takes image coordinates and doubles them to screen pixels.
                OnMouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, 2 * x, 2 * y, 0));
            }

            public void Drag(int x, int y, int toX, int toY)
            {
                // Start and end take image coordinates and are doubled to screen pixels.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 2 * x, 2 * y, 0));
                // x + toX is the screen midpoint of 2x and 2toX, so the drag passes a point
                // halfway before its end. For Drag(40, 20, 50, 26) the pointer goes from (80, 40)
                // to (90, 46) to (100, 52).
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x + toX, y + toY, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 2 * toX, 2 * toY, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 2 * toX, 2 * toY, 0));
            }
        }

        /// <summary>
        /// An 8-bit gray image of one value; a second value fills its left quarter.
        /// </summary>
        private static Bitmap GrayImage(int width, int height, byte value, byte left = 0)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette palette = bitmap.Palette;
            for (int i = 0; i < 256; i++)
                palette.Entries[i] = Color.FromArgb(i, i, i);
            bitmap.Palette = palette;
            // Rows are Stride bytes long, and Stride may exceed width, so the whole locked buffer
            // is filled row by row.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            byte[] bytes = new byte[data.Stride * height];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = i % data.Stride < width / 4 ? left : value;
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        private static void AssertEdited(TestView view, StateChangedEventArgs.OperationType type, object element)
        {
            // An edit is one Begin event and one End event; the End event carries the operation
            // and the edited element.
            Assert.Equal(2, view.Changes.Count);
            Assert.Equal(StateChangedEventArgs.OperationState.Begin, view.Changes[0].State);
            Assert.Equal(StateChangedEventArgs.OperationState.End, view.Changes[1].State);
            Assert.Equal(type, view.Changes[1].Type);
            Assert.Same(element, view.Changes[1].TeachElement);
        }

        [Fact]
        public void DraggingTheSearchAreaMovesItAndEndsTheEdit()
        {
            TestView view = new TestView();
            var area = new global::Viewer.Drawing.Rectangle(40, 20, 10, 5, 0);
            view.TeachElementService.TeachElements.Add(area);

            view.Drag(40, 20, 50, 26);

            AssertEdited(view, StateChangedEventArgs.OperationType.Move, area);
            Assert.Equal(new Point(50, 26), area.Center);
            // DeltaX is half the width: the area is 20 image pixels wide, as the sensor size below
            // shows.
            Assert.Equal(10, area.DeltaX);

            // the edited area reaches the sensor's geometry at its new place, with its full size
            var sensorArea = (global::Sensor.Core.RectangleElement)global::Sensor.Forms.GeometryConverter.ToSensor(area, global::Sensor.Core.Position.Empty, false);
            Assert.Equal(new global::Sensor.Core.Position(50, 26, 0), sensorArea.Location);
            Assert.Equal(new Size(20, 10), sensorArea.Size);

            // a disabled view lets nothing be edited
            view.Enabled = false;
            // With the view disabled, no events are raised and the area stays put.
            view.Drag(50, 26, 60, 30);
            Assert.Equal(2, view.Changes.Count);
            Assert.Equal(new Point(50, 26), area.Center);
        }

        [Fact]
        public void DraggingACornerResizesTheAreaAgainstTheOppositeCorner()
        {
            TestView view = new TestView();
            var area = new global::Viewer.Drawing.Rectangle(40, 20, 10, 5, 0);
            view.TeachElementService.TeachElements.Add(area);

            // (50, 25) is the corner at Center + (DeltaX, DeltaY). Dragging it to (60, 31) keeps
            // the opposite corner at (30, 15), giving the center ((30 + 60) / 2, (15 + 31) / 2) =
            // (45, 23) and half sizes 15 and 8 (the 7.5 rounded up).
            view.Drag(50, 25, 60, 31);

            AssertEdited(view, StateChangedEventArgs.OperationType.Resize, area);
            Assert.Equal(new Point(45, 23), area.Center);
            Assert.Equal(15, area.DeltaX);
            Assert.Equal(8, area.DeltaY);
        }

        [Fact]
        public void DraggingTheRotationHandleTurnsTheArea()
        {
            TestView view = new TestView();
            var area = new global::Viewer.Drawing.RectangleArrow(40, 20, 10, 5, 0);
            view.TeachElementService.TeachElements.Add(area);

            // the handle sits 12 screen pixels (6 image pixels) right of the area
            view.Drag(56, 20, 40, 40);

            AssertEdited(view, StateChangedEventArgs.OperationType.Rotate, area);
            // The handle moves from the right of the center to straight below it, at (40, 40),
            // which turns the area without moving its center.
            Assert.Equal(9000, area.Rotation);
            Assert.Equal(new Point(40, 20), area.Center);
        }

        [Fact]
        public void DoubleClickOnASideAddsAPolygonPointWithinTheLimit()
        {
            TestView view = new TestView();
            var area = new global::Viewer.Drawing.Polygon();
            var points = new ObservableList<PolygonPoint>();
            points.Add(new PolygonPoint(10, 10, PolygonPoint.ConnectionType.Straight, 0));
            points.Add(new PolygonPoint(40, 10, PolygonPoint.ConnectionType.Straight, 0));
            points.Add(new PolygonPoint(40, 40, PolygonPoint.ConnectionType.Straight, 0));
            area.PolygonGroup.Add(points);
            view.TeachElementService.TeachElements.Add(area);
            view.TeachElementEditor.MaximumPolygonPointCount = 4;

            // (25, 10) lies on the side from the first point to the second, so the new point is
            // inserted at index 1 and the count reaches the limit of 4.
            view.DoubleClick(25, 10);
            // (40, 25) lies on the side from (40, 10) to (40, 40), but the limit is already
            // reached: nothing is added and no events follow, so only one Begin/End pair is
            // recorded.
            view.DoubleClick(40, 25);

            AssertEdited(view, StateChangedEventArgs.OperationType.Resize, area);
            Assert.Equal(4, points.Count);
            Assert.Equal(25, points[1].X);
            Assert.Equal(10, points[1].Y);
        }

        [Fact]
        public void GetPixelReadsTheGrayValueAndToleratesPointsOutside()
        {
            TestView view = new TestView();
            IBackgroundImageService background = view.BackgroundImageService;
            Point world = Point.Empty;
            bool left = false;
            view.MouseMoveWorld += (sender, e) => world = e.Location;
            view.MouseLeaveWorld += (sender, e) => left = true;

            // Screen (198, 98) halves to image (99, 49), the image's last pixel.
            view.Hover(198, 98);
            Assert.Equal(new Point(99, 49), world);
            Assert.Equal(world, view.MouseImagePosition);
            // x = 200 is off the 200-wide control, so the leave event fires and MouseImagePosition
            // returns to Point.Empty.
            view.Hover(200, 98);
            Assert.True(left);
            Assert.Equal(Point.Empty, view.MouseImagePosition);

            // Column 99 is outside the left quarter, so it holds the gray value 77.
            Assert.Equal(77, background.GetPixel(99, 49).R);
            Assert.Equal(Color.Empty, background.GetPixel(100, 0));
            Assert.Equal(Color.Empty, background.GetPixel(-1, 0));
            background.Image = null;
            Assert.Equal(Color.Empty, background.GetPixel(0, 0));
        }

        [Fact]
        public void SaveWritesTheImageWithOverlayAndElements()
        {
            TestView view = new TestView();
            var area = new global::Viewer.Drawing.Rectangle(70, 25, 10, 10, 0);
            area.NormalColor = Color.FromArgb(255, 255, 0, 0);
            view.TeachElementService.TeachElements.Add(area);
            MemoryStream stream = new MemoryStream();

            Assert.True(view.Save(stream, ImageFormat.Png));

            using (Bitmap saved = new Bitmap(new MemoryStream(stream.ToArray())))
            {
                // The output is written at image size, not control size.
                Assert.Equal(new Size(100, 50), saved.Size);
                // (5, 5) is in the overlay's 255 strip, so the overlay color covers the gray.
                Assert.Equal(Color.FromArgb(255, 0, 0, 255), saved.GetPixel(5, 5));
                Assert.Equal(Color.FromArgb(255, 77, 77, 77), saved.GetPixel(50, 5));
                // (70, 25) is the area's center, drawn in its NormalColor over the image.
                Assert.Equal(Color.FromArgb(255, 255, 0, 0), saved.GetPixel(70, 25));
            }
            view.BackgroundImageService.Image = null;
            // With no background image there is nothing to write, and Save returns false.
            Assert.False(view.Save(new MemoryStream(), ImageFormat.Png));
        }
    }
}
