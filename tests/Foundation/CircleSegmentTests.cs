/*
 * Checks CircleSegment's angle handling both by simulated mouse drags and by setting angles from
 * code. Angles are kept in the range from -180 up to but not including 180, and change events are
 * raised only when a value really changes.
 */
using System.Drawing;
using System.Windows.Forms;
using Foundation.Forms;
using Xunit;

namespace Tests.Foundation
{
    public class CircleSegmentTests
    {
        /// <summary>
        /// Subclasses CircleSegment to reach its protected mouse handlers, so Drag can feed one
        /// press, one move and one release with the left button.
        /// </summary>
        class Dial : CircleSegment
        {
            public void Drag(Point from, Point to)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }
        }

        [Fact]
        public void DraggingAKnobTurnsItsAngleClockwiseFromTheZeroAxis()
        {
            using (Dial dial = new Dial())
            {
                dial.Size = new Size(100, 100);
                dial.RingWidth = 8;
                dial.ZeroAxisDirection = ZeroAxisDirection.North;
                // An EndAngle of 180 is stored as -180, which is why the end is later expected as
                // 180 - 360.
                dial.EndAngle = 180;
                float reported = 0;
                dial.StartAngleChanged += delegate { reported = dial.StartAngle; };

                // The ring's middle runs 41 pixels round the centre, so angle 0 sits at the top.
                dial.Drag(new Point(50, 9), new Point(95, 50));

                // The release at (95, 50) lies due east of the centre (50, 50), which is 90
                // degrees clockwise from North. StartAngle becomes 90, so the start knob is the
                // one dragged, and the end angle stays where it was.
                Assert.Equal(90f, dial.StartAngle);
                Assert.Equal(90f, reported);
                Assert.Equal(180f - 360f, dial.EndAngle);
            }
        }

        [Fact]
        public void AnglesAreKeptBelowHalfATurnEachWayAndReportedWhenSetFromCode()
        {
            using (CircleSegment dial = new CircleSegment())
            {
                int starts = 0, ends = 0;
                dial.StartAngleChanged += delegate { starts++; };
                dial.EndAngleChanged += delegate { ends++; };

                dial.StartAngle = 190;
                dial.EndAngle = 180;
                // 190 is brought into range by subtracting 360, giving -170. 180 lies on the
                // boundary and becomes -180.
                Assert.Equal(-170f, dial.StartAngle);
                Assert.Equal(-180f, dial.EndAngle);
                Assert.Equal(1, starts);
                Assert.Equal(1, ends);

                dial.StartAngle = -170;
                // -540 plus 360 gives -180, equal to the current end angle, so neither setter
                // raises its event a second time.
                dial.EndAngle = -540;
                Assert.Equal(1, starts);
                Assert.Equal(1, ends);
            }
        }
    }
}
