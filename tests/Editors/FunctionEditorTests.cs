/*
 * Tests the function editors a FunctionPanel shows, driving their controls the way a user would
 * and checking the values against the sensor. Each test enters the session, adds or builds a
 * function, hands it to the panel, then edits a named control. EditorSession.Reread loads the
 * function's values back from the sensor before the asserts, so a check passes only if the edit
 * was really stored there. Set, Clear and Shown treat every kind of editor control through one
 * string form, which lets a single table of cases cover them all.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Foundation.Forms;
using Sensor.Core;
using Sensor.Forms;
using Sensor.Model;
using Sensor.Model.Functions;
using Xunit;

namespace Tests.Editors
{
    /// <summary>
    /// The function editors, shown by a FunctionPanel as FunctionsForm joins it (its function list
    /// sets the panel's Function), against the sensor stand-in.
    /// </summary>
    public class FunctionEditorTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh session and panel, because xUnit creates a new instance of the
        /// class for every test case.
        /// </summary>
        readonly EditorSession session = new EditorSession();
        readonly FunctionPanel panel = new FunctionPanel();

        public FunctionEditorTests()
        {
            panel.Dock = DockStyle.Fill;
            session.Host.Controls.Add(panel);
        }

        public void Dispose()
        {
            // Detaches the function before the session is disposed, so the panel no longer works
            // on a function whose session is gone.
            panel.Function = null;
            session.Dispose();
        }

        Function Show(short typeCode)
        {
            session.Enter();
            // Type codes 10 to 14 are added to the calibration program, and all other codes to the
            // active program.
            Program program = typeCode >= 10 && typeCode <= 14 ? session.Sensor.CalibrationProgram : session.Sensor.ActiveProgram;
            Function function = program.AddFunction(typeCode, "F" + typeCode, null, null);
            panel.Function = function;
            // Pumps pending window messages so the editor finishes building its controls before a
            // test looks them up.
            EditorSession.Pump();
            return function;
        }

        static object Get(Function function, string property)
        {
            // Reads the property by name through reflection, so one test can check a different
            // property for each row.
            return function.GetType().GetProperty(property).GetValue(function, null);
        }

        static void Set(Control control, string value)
        {
            if (control is NumericUpDown) ((NumericUpDown)control).Value = decimal.Parse(value);
            else if (control is ComboBox) ((ComboBox)control).SelectedIndex = int.Parse(value);
            else if (control is CheckBox) ((CheckBox)control).Checked = bool.Parse(value);
            else if (control is HistogramControl) ((HistogramControl)control).LowerValue = int.Parse(value);
            else control.Text = value;
        }

        static void Clear(Control control)
        {
            // A CheckBox has no empty state, so it is toggled instead; the value shown afterwards
            // can then match the typed one only if showing the function sets it again.
            if (control is NumericUpDown) ((NumericUpDown)control).Value = ((NumericUpDown)control).Minimum;
            else if (control is ComboBox) ((ComboBox)control).SelectedIndex = -1;
            else if (control is CheckBox) ((CheckBox)control).Checked = !((CheckBox)control).Checked;
            else if (control is HistogramControl) ((HistogramControl)control).LowerValue = 0;
            else control.Text = "";
        }

        static string Shown(Control control)
        {
            // Truncates to an integer, so a NumericUpDown case needs a whole number as its typed
            // value.
            if (control is NumericUpDown) return ((int)((NumericUpDown)control).Value).ToString();
            if (control is ComboBox) return ((ComboBox)control).SelectedIndex.ToString();
            if (control is CheckBox) return ((CheckBox)control).Checked.ToString();
            if (control is HistogramControl) return ((HistogramControl)control).LowerValue.ToString();
            return control.Text;
        }

        /// <summary>
        /// The value typed into the editor reaches the sensor; shown again after the model has read
        /// it back from the sensor (and the control was cleared meanwhile), it is what the editor
        /// shows.
        /// </summary>
        [Theory]
        [InlineData(6, "startAngleEdit", "MinAngle", "30", 30f)]
        [InlineData(9, "EdgeTransitionComboBox", "EdgeTransition", "0", -1)]
        [InlineData(7, "EdgeThresholdNumericUpDown", "EdgeThreshold", "77", 77)]
        [InlineData(15, "RequiredEdgePercentageNumericUpDown", "RequiredEdgePercentage", "40", 40000)]
        [InlineData(5, "nominalUpperTextBox", "MaxDistance", "50", 50.0)]
        [InlineData(8, "distanceTypeComboBox", "DistanceType", "2", 4)]
        [InlineData(13, "nominalLowerTextBox", "TargetMinimumRadius", "5", 5.0)]
        [InlineData(10, "targetDistanceTextBox", "TargetDistance", "12", 12.0)]
        [InlineData(11, "firstEdgeCheckBox", "FilterOnlyFirst", "True", true)]
        [InlineData(14, "targetRadiusTextBox", "TargetRadius", "7", 7.0)]
        [InlineData(4, "matchPercentageTextBox", "MinimumMatch", "85", 85000)]
        [InlineData(2, "nominalLowerTextBox", "PercentageLower", "20", 20000)]
        [InlineData(3, "histogramControl", "GrayValueLower", "40", 40)]
        [InlineData(1, "nominalUpperTextBox", "NominalCountUpper", "5000", 5000)]
        public void AValueEditedReachesTheSensorAndTheSensorsValueShows(short typeCode, string control, string property, string typed, object stored)
        {
            Function function = Show(typeCode);
            Control box = EditorSession.Find<Control>(panel, control);

            Set(box, typed);
            EditorSession.Reread(function);
            object value = Get(function, property);
            // Enums are compared by their number and everything else by its string, so rows with
            // float, int, double and bool expectations share one check. For example, typing "40"
            // as a percentage stores 40000, and combo index 2 on type code 8 stores 4.
            Assert.Equal(stored.ToString(), (value is Enum ? Convert.ToInt32(value) : value).ToString());

            // Detaching, clearing and reattaching the function means the control can show the
            // typed value only if the editor reloads it from the function.
            panel.Function = null;
            Clear(box);
            panel.Function = function;
            Assert.Equal(typed, Shown(box));
        }

        [Fact]
        public void TheFieldOfViewEnteredCalibratesTheSensor()
        {
            session.Enter();
            SensorGlobal sensor = session.Sensor;
            CalibrationFieldOfView fieldOfView = new CalibrationFieldOfView(CalibrationFieldOfView.CalibrationFieldOfViewTypeCode, sensor.ActiveProgram);
            panel.Function = fieldOfView;
            TextBox width = EditorSession.Find<TextBox>(panel, "FieldOfViewWidthTextBox");
            // The width shown is the camera width multiplied by the current X calibration factor.
            Assert.Equal((sensor.CameraInfo.Size.Width * sensor.CalibrationMultiplyX).ToString(), width.Text);

            width.Text = (sensor.CameraInfo.Size.Width * 2).ToString();
            // Entering twice the camera width should, after the test cycle runs, give an X factor
            // of 2.0 once that sensor key is read back.
            fieldOfView.StartTestCycle();
            EditorSession.Reread(sensor, "Sensor.Core.Calibration.Multiply.X");
            Assert.Equal(2.0, sensor.CalibrationMultiplyX);
        }

        [Fact]
        public void ShowingAFunctionWritesNothingBackToTheSensor()
        {
            Function function = Show(8);
            EdgePosition edges = (EdgePosition)function;
            panel.Function = null;
            edges.RequiredEdgePercentage = 17500;
            edges.EdgeThreshold = 0;
            // Commits with the panel detached, so the sensor holds these values before the editor
            // shows them.
            edges.Commit();

            panel.Function = function;
            EditorSession.Reread(function);
            Assert.Equal(17500, edges.RequiredEdgePercentage);
            Assert.Equal(0, edges.EdgeThreshold);
            // A stored 17500 appears as 18, so the editor rounds the value (17.5) for display, and
            // the following reread shows that this display did not write back to the sensor.
            Assert.Equal(18m, EditorSession.Find<NumericUpDown>(panel, "RequiredEdgePercentageNumericUpDown").Value);
        }

        [Fact]
        public void TheDialTurnsTheSearchAngleWithinHalfATurnEachWay()
        {
            Correlation correlation = (Correlation)Show(4);
            CircleSegment dial = EditorSession.Find<CircleSegment>(panel, "angleEdit");

            // Setting the dial to 200 should wrap it to 200 - 360 = -160 degrees, stored as -16000
            // and shown as -160.
            dial.StartAngle = 200;
            EditorSession.Reread(correlation);
            Assert.Equal(-16000, correlation.StartAngle);
            Assert.Equal(-160m, EditorSession.Find<NumericUpDown>(panel, "startAngleEdit").Value);
        }

        [Fact]
        public void AnotherSearchWindowShapeKeepsThePlaceAndSize()
        {
            Function function = Show(2);
            GeometryElement before = function.SearchArea;
            ComboBox shapes = EditorSession.Find<ComboBox>(panel, "searchWindowTypeComboBox");

            // Selects the ellipse entry by its element type code, not by a fixed index, so the
            // test does not depend on the order of the list.
            shapes.SelectedIndex = shapes.Items.IndexOf(shapes.Items.Cast<GeometryElementDisplayReference>()
                .First(each => each.ElementBuilder.TypeCode == EllipseElement.EllipseTypeCode));
            EditorSession.Reread(function);
            Assert.Equal(EllipseElement.EllipseTypeCode, function.SearchArea.TypeCode);
            Assert.Equal(before.Location, function.SearchArea.Location);
            Assert.Equal(before.Size, function.SearchArea.Size);
        }

        [Fact]
        public void AnInvalidNumberIsRefused()
        {
            Caliper caliper = (Caliper)Show(5);
            double stored = caliper.MaxDistance;
            TextBox upper = EditorSession.Find<TextBox>(panel, "nominalUpperTextBox");

            upper.Text = "12a";
            // Reads the error provider from a private field of the panel's first child, because
            // the refusal is only visible as an error set on the text box.
            ErrorProvider errors = Tools.ToolSession.Field<ErrorProvider>(panel.Controls[0], "errorProvider");
            Assert.NotEqual("", errors.GetError(upper));
            EditorSession.Reread(caliper);
            // The stored distance is unchanged, so the invalid text never reached the sensor.
            Assert.Equal(stored, caliper.MaxDistance);
        }
    }
}
