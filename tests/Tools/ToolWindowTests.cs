/*
 * Tests each job of the tool windows, each in a fresh ToolSession so no state passes between
 * tests. Functions are added through the functions list editor's private AddFunction, results come
 * from ToolSession.TestAll, and settings are made by setting private controls found with
 * ToolSession.Field. Program properties are reread from the sensor with ReadBack before they are
 * compared, so the tests check what reached the sensor. StoreGoodBadGood builds a three-result
 * history with a known good, bad, good pattern, and RunBatchTest retests that history through the
 * batch window, which the batch and results tests build on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Foundation.Forms;
using Sensor.Forms;
using Sensor.Model;
using Sensor.Model.Functions;
using Xunit;

namespace Tests.Tools
{
    /// <summary>
    /// One test per job of the tool windows, through the controls as MainForm joins them, against
    /// the sensor stand-in; then the rules they rest on.
    /// </summary>
    public class ToolWindowTests
    {
        /// <summary>
        /// Adds a function as the functions window does once its dialog is closed with OK.
        /// </summary>
        private static Function AddFunction(ToolSession session, short typeCode, string name)
        {
            // Passes a short type code and the name; the last test shows that the result is null
            // when the name is already taken.
            return (Function)ToolSession.Call(session.FunctionsForm.functionListEditor, "AddFunction", typeCode, name);
        }

        private static GrayValueTest AddGrayValueTest(ToolSession session, int lower, int upper)
        {
            // The bounds are set on the model and sent to the sensor by Commit; with lower 100
            // only an image whose mean reaches 100 passes.
            GrayValueTest function = (GrayValueTest)AddFunction(session, GrayValueTest.GrayValueTestTypeCode, "Gray");
            function.GrayValueLower = lower;
            function.GrayValueUpper = upper;
            function.Commit();
            return function;
        }

        private static T ControlInTable<T>(TableLayoutPanel table, int column, int row) where T : Control
        {
            // GetControlFromPosition takes column first, then row; a control of another type fails
            // the cast.
            return (T)table.GetControlFromPosition(column, row);
        }

        private static void ReadBack(Sensor.Core.Domain domain, string property)
        {
            // Marks the property stale and calls Update, so the next read gives the sensor's value
            // rather than the one set locally.
            domain.Properties[property].NeedsUpdate = true;
            domain.Update();
        }

        /// <summary>
        /// Stores three results: good, bad (a dark image) and good, as tested with the gray value
        /// test that needs a mean of at least 100.
        /// </summary>
        private static void StoreGoodBadGood(ToolSession session)
        {
            // The camera window sets the shutter of the program and of the sensor, which captures.
            EditableLogTrackBar shutter = ToolSession.Field<EditableLogTrackBar>(session.CameraForm.cameraParameterEditor, "shutterEditor");
            // The first test runs at the current shutter and passes; shutter 10 darkens the image
            // below the lower bound; shutter 1000 brightens it again. The call order makes index 1
            // the bad result.
            AddGrayValueTest(session, 100, 255);
            session.TestAll();
            // Setting the editor's value goes through the camera window, which writes the shutter
            // to both program and sensor.
            shutter.Value = 10;
            session.TestAll();
            shutter.Value = 1000;
            session.TestAll();
        }

        /// <summary>
        /// Runs the batch test over all stored results and waits for its end.
        /// </summary>
        private static void RunBatchTest(ToolSession session)
        {
            BatchTestControl batch = session.BatchTestForm.batchTestControl;
            ToolSession.Activate(session.BatchTestForm);
            // From 1 to Count covers every stored result; the pump waits until the session
            // controller reports the batch has ended.
            ToolSession.Field<AdvancedNumericUpDown>(batch, "fromNumericUpDown").Value = 1;
            ToolSession.Field<AdvancedNumericUpDown>(batch, "toNumericUpDown").Value = session.ResultsForm.resultControl.Results.Count;
            ToolSession.Field<Button>(batch, "startButton").PerformClick();
            ToolSession.Pump(() => !session.SessionController.BatchTestRunning);
        }

        [Fact]
        public void TestAllShowsEachFunctionResultInTheResultsWindowAndClearsIt()
        {
            using (ToolSession session = new ToolSession())
            {
                AddFunction(session, PixelCount.PixelCountTypeCode, "First");
                ResultControl results = session.ResultsForm.resultControl;
                // Two tests add two results and clearing raises one more change, so the count must
                // reach 3.
                int countChanges = 0;
                results.ResultCountChanged += delegate { countChanges++; };

                session.TestAll();
                session.TestAll();

                Assert.Equal(2, results.Results.Count);
                // Each result lists the one function with at least one value, and keeps its image.
                Assert.Equal("First", results.Results[1].FunctionResults.Single().Name);
                Assert.NotEmpty(results.Results[1].FunctionResults.Single().ValueResults);
                Assert.NotNull(results.Results[1].Image);
                TreeView tree = ToolSession.Field<TreeView>(results, "resultTreeView");
                // The tree has one top node per result, and the function's node sits under it.
                Assert.Equal(2, tree.Nodes.Count);
                Assert.Equal("First", tree.Nodes[0].Nodes[0].Text);
                // The node text ends with the program's cycle time formatted to one decimal in the
                // current culture, followed by "ms"; for example, 12.34 shows as "12.3 ms" where
                // the period is the decimal sign.
                Assert.EndsWith(string.Format("{0:N1} ms", session.SessionController.ConnectedSensor.ActiveProgram.CycleTime), tree.Nodes[0].Text);
                Assert.NotNull(session.ViewerForm.viewControl.Image);

                // Clearing empties both the list and the tree.
                results.Menu_ClearHistory();
                Assert.Empty(results.Results);
                Assert.Empty(tree.Nodes);
                Assert.Equal(3, countChanges);
            }
        }

        [Fact]
        public void AutoSaveKeepsTheResultsAndImagesOfTheTypesChosenInTheIOWindow()
        {
            using (ToolSession session = new ToolSession())
            using (Container components = new Container())
            {
                string work = Path.Combine(session.Folder, "Work");
                // The auto-save component lives in a Container that the using statement disposes.
                AutoSaveResultsAndImages autoSave = new AutoSaveResultsAndImages(components);
                autoSave.SessionController = session.SessionController;
                autoSave.WorkDirectory = work;
                // Bounds of 0 to 255 pass any image, so the first test ends good as type 0.
                GrayValueTest gray = AddGrayValueTest(session, 0, 255);

                // Type 0 (good) saves its results, type 1 (bad) its image.
                InputOutputControl io = session.IOForm.inputOutputControl;
                // With two types, the table has a header row plus rows 1 and 2 for types 0 and 1;
                // column 3 is saving results and column 4 saving images, matching the checks
                // below.
                ToolSession.Field<NumericUpDown>(io, "typeCountNumericUpDown").Value = 2;
                TableLayoutPanel table = ToolSession.Field<TableLayoutPanel>(io, "tableLayoutPanel");
                ControlInTable<CheckBox>(table, 3, 1).Checked = true;
                ControlInTable<CheckBox>(table, 4, 2).Checked = true;

                session.TestAll();
                // An upper bound of 0 fails any image with a mean above 0, so the second test ends
                // bad as type 1.
                gray.GrayValueUpper = 0;
                gray.Commit();
                session.TestAll();

                // The file takes its name from the program; it holds a single line because only
                // the good result saves its results.
                string[] lines = File.ReadAllLines(Path.Combine(work, "Program 1.csv"));
                Assert.Single(lines);
                Assert.Contains(";0;True;", lines[0]);
                Assert.Contains(";Gray;True;", lines[0]);
                string image = Directory.GetFiles(work, "*.png").Single();
                // Only the bad result saves its image, and the file name ends with its type
                // number.
                Assert.EndsWith("_1.png", image);
            }
        }

        [Fact]
        public void TheIOWindowSetsTheOutputsOfEachType()
        {
            using (ToolSession session = new ToolSession())
            {
                Program program = session.SessionController.ConnectedSensor.ActiveProgram;
                InputOutputControl io = session.IOForm.inputOutputControl;
                TableLayoutPanel table = ToolSession.Field<TableLayoutPanel>(io, "tableLayoutPanel");
                // One header row plus one row per type.
                Assert.Equal(program.SortCount + 1, table.RowCount);

                ToolSession.Field<NumericUpDown>(io, "typeCountNumericUpDown").Value = 3;
                // Row 3 column 3 turns on saving results for type 2, and row 2 column 4 saving
                // images for type 1, matching the arrays asserted below.
                ControlInTable<CheckBox>(table, 3, 3).Checked = true;
                ControlInTable<CheckBox>(table, 4, 2).Checked = true;
                ToolSession.Field<CheckBox>(io, "sendValuesCheckBox").Checked = true;

                // A number typed into the Outputs column (the editor's text changes as a keystroke
                // changes it) is sent when Tab moves on.
                ToolSession.Activate(session.IOForm);
                // Column 1 of row 2 is the outputs value of type 1; setting Text as typing does
                // and then moving focus with SelectNextControl sends it, giving bit patterns 0, 1,
                // 0.
                NumericUpDown pattern = ControlInTable<NumericUpDown>(table, 1, 2);
                pattern.Focus();
                pattern.Text = "1";
                io.SelectNextControl(pattern, true, true, true, true);

                // Three types give four rows.
                Assert.Equal(4, table.RowCount);
                // Each property is reread before its assertion, so all five values come from the
                // sensor.
                ReadBack(program, "Sensor.Program.IO.Sort.ValidCount");
                ReadBack(program, "Sensor.Program.IO.Sort.SaveResultsList");
                ReadBack(program, "Sensor.Program.IO.Sort.SavePictureList");
                ReadBack(program, "Sensor.Program.IO.Process.SendValues");
                ReadBack(program, "Sensor.Program.IO.Sort.BitPatternList");
                Assert.Equal(3, program.SortCount);
                Assert.Equal(new[] { false, false, true }, program.SortSaveResults);
                Assert.Equal(new[] { false, true, false }, program.SortSaveImage);
                Assert.True(program.SendValues);
                Assert.Equal(new[] { 0, 1, 0 }, program.SortBitPatterns);
            }
        }

        [Fact]
        public void TheFunctionsWindowAddsSelectsRenamesTestsAndRemovesFunctions()
        {
            using (ToolSession session = new ToolSession())
            {
                FunctionListEditor editor = session.FunctionsForm.functionListEditor;
                ListView list = ToolSession.Field<ListView>(editor, "functionListView");
                ToolSession.Activate(session.FunctionsForm);
                // Each new function is added to the list and becomes the selection, so after
                // adding B the selection is B.
                Function first = AddFunction(session, PixelCount.PixelCountTypeCode, "A");
                Function second = AddFunction(session, GrayValueTest.GrayValueTestTypeCode, "B");

                Assert.Equal(new[] { "A", "B" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                Assert.Same(second, editor.Selection);
                // Selecting a row moves the selection in the editor, in the function panel and in
                // the session controller alike.
                list.Items[0].Selected = true;
                Assert.Same(first, editor.Selection);
                Assert.Same(first, session.FunctionsForm.functionPanel.Function);
                Assert.Same(first, session.SessionController.SelectedFunction);

                // A free name is accepted, and the rereading shows that the sensor holds it.
                Assert.True((bool)ToolSession.Call(editor, "RenameFunction", first, "C"));
                ReadBack(first, "Sensor.Function.Name");
                Assert.Equal("C", first.Name);

                Function tested = null;
                bool completed = false;
                // Testing reports which function the test button ran, and the function's
                // CycleCompleted shows the cycle ended.
                editor.Testing += (sender, args) => tested = args.Function;
                first.CycleCompleted += delegate { completed = true; };
                ToolSession.Field<Button>(editor, "testButton").PerformClick();
                ToolSession.Pump(() => completed);
                Assert.Same(first, tested);

                // Remove takes the selected function, so only B remains in the program and the
                // list, and nothing is selected.
                ToolSession.Field<Button>(editor, "removeButton").PerformClick();
                Assert.Equal(new[] { "B" }, session.SessionController.ConnectedSensor.ActiveProgram.Functions.Select(f => f.Name));
                Assert.Single(list.Items);
                Assert.Null(editor.Selection);
            }
        }

        [Fact]
        public void TheTrackingWindowSetsAndTestsTheTrackingFunction()
        {
            using (ToolSession session = new ToolSession())
            {
                Program program = session.SessionController.ConnectedSensor.ActiveProgram;
                TrackingControl tracking = session.TrackingForm.trackingControl;
                ToolSession.Activate(session.TrackingForm);
                ComboBox types = ToolSession.Field<ComboBox>(tracking, "TrackingComboBox");
                // Searches from index 1 on and takes the first entry whose type code is not
                // Correlation's.
                int index = Enumerable.Range(1, types.Items.Count - 1)
                    .First(i => ((ComboBoxTagItem)types.Items[i]).Index != Correlation.CorrelationTypeCode);
                // Choosing a type in the combo box gives the program a tracking function of that
                // type and shows it in the panel.
                types.SelectedIndex = index;

                Assert.True(program.HasTrackingFunction);
                Assert.Equal(((ComboBoxTagItem)types.Items[index]).Index, program.TrackingFunction.TypeCode);
                Assert.Same(program.TrackingFunction, session.TrackingForm.trackingPanel.Function);

                bool tested = false, completed = false;
                tracking.Testing += delegate { tested = true; };
                program.TrackingFunction.CycleCompleted += delegate { completed = true; };
                // The test button raises Testing, and the tracking function's cycle must complete.
                ToolSession.Field<Button>(tracking, "testButton").PerformClick();
                ToolSession.Pump(() => completed);
                Assert.True(tested);
            }
        }

        [Fact]
        public void TheCameraWindowSetsShutterAutoShutterAndLighting()
        {
            using (ToolSession session = new ToolSession())
            {
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                CameraControl camera = session.CameraForm.cameraParameterEditor;
                ToolSession.Activate(session.CameraForm);
                EditableLogTrackBar shutter = ToolSession.Field<EditableLogTrackBar>(camera, "shutterEditor");

                // The editor writes the shutter to the program on the sensor, as the rereading
                // shows.
                shutter.Value = 2000;
                ReadBack(sensor.ActiveProgram, "Sensor.Program.ImagingSensor.Shutter");
                Assert.Equal(2000, sensor.ActiveProgram.Shutter);

                bool captured = false;
                camera.Captured += delegate { captured = true; };
                // The auto-shutter button captures before the click returns, sets a new shutter
                // and updates the editor to match.
                ToolSession.Field<Button>(camera, "autoShutterButton").PerformClick();
                Assert.True(captured);
                Assert.NotEqual(2000, sensor.ActiveProgram.Shutter);
                Assert.Equal(sensor.ActiveProgram.Shutter, shutter.Value);

                // Index 2 is Live, and it reaches both the program and the sensor.
                ToolSession.Field<ComboBox>(camera, "lightingModeList").SelectedIndex = 2;
                ReadBack(sensor.ActiveProgram, "Sensor.Program.ImagingSensor.LightingMode");
                Assert.Equal(LightingMode.Live, sensor.ActiveProgram.LightingMode);
                Assert.Equal(LightingMode.Live, sensor.LightingMode);

                // Output 1 as a lighting output (Digital IO) adds its box, shown in full.
                sensor.LightingOutputMask = 1;
                // The commit sends the output mask, and the 200 ms pump lets the camera window add
                // the checkbox for it.
                sensor.Commit();
                ToolSession.Pump(200);
                FlowLayoutPanel main = ToolSession.Field<FlowLayoutPanel>(camera, "mainFlowLayoutPanel");
                CheckBox output = ToolSession.Field<FlowLayoutPanel>(camera, "lightingFlowLayoutPanel").Controls.OfType<CheckBox>().Single();
                // The checkbox's client area is mapped through screen coordinates into the main
                // panel, whose client area must contain it completely.
                Rectangle shown = main.RectangleToClient(output.RectangleToScreen(output.ClientRectangle));
                Assert.True(main.ClientRectangle.Contains(shown), shown + " outside " + main.ClientRectangle);
            }
        }

        [Fact]
        public void TheBatchTestRetestsTheStoredResultsAndCountsTheirTypes()
        {
            using (ToolSession session = new ToolSession())
            {
                ResultControl results = session.ResultsForm.resultControl;
                StoreGoodBadGood(session);
                // The time of the third result is kept so the retest can be shown to replace it.
                DateTime stored = results.Results[2].DateTime;
                int countChanges = 0;
                results.ResultCountChanged += delegate { countChanges++; };

                RunBatchTest(session);

                BatchTestControl batch = session.BatchTestForm.batchTestControl;
                // The progress bar reaches 3 and the result count stays 3 without a count change,
                // so the retest replaces results in place and renews their times.
                Assert.Equal(3, ToolSession.Field<ProgressBar>(batch, "progressBar").Value);
                Assert.Equal(3, results.Results.Count);
                Assert.Equal(0, countChanges);
                Assert.True(results.Results[2].DateTime > stored);
                // The retests give the same good, bad, good pattern as the stored run.
                Assert.Equal(new[] { true, false, true }, results.Results.Select(r => r.IsResultGood));
                TypeStatisticItem[] counts = ToolSession.Field<TypeStatisticItem[]>(ToolSession.Field<TypeStatisticControl>(batch, "typeStatisticControl"), "items");
                // The type statistic counts two results of type 0.
                Assert.Equal(2, counts[0].Quantity);
                Assert.Equal(-1, results.BatchTestResult);
                // Capturing is on again after the batch.
                Assert.True(session.SessionController.ConnectedSensor.CaptureEnabled);
                int[] times = results.Results.Select(r => r.ExecutionTime).ToArray();
                // The duration label shows minimum, average and maximum execution time to one
                // decimal; for example, times 10, 12 and 20 show as "10.0 / 14.0 / 20.0 ms".
                Assert.Equal(string.Format("{0:N1} / {1:N1} / {2:N1} ms", times.Min(), times.Average(), times.Max()), ToolSession.Field<Label>(batch, "durationValueLabel").Text);
            }
        }

        [Fact]
        public void TheResultsWindowSetsTheTargetTypeOfARangeOfResults()
        {
            using (ToolSession session = new ToolSession())
            {
                Program program = session.SessionController.ConnectedSensor.ActiveProgram;
                // Two types, committed before the results are stored.
                program.SortCount = 2;
                program.Commit();
                StoreGoodBadGood(session);
                ResultControl results = session.ResultsForm.resultControl;
                // The menu item opens a modal dialog and blocks, so a timer polls for the visible
                // dialog, stops itself before acting, fills in To 2 and type 1, and clicks OK.
                Timer filler = new Timer { Interval = 50 };
                filler.Tick += delegate
                {
                    SetTargetTypeForm form = Application.OpenForms.OfType<SetTargetTypeForm>().FirstOrDefault(f => f.Visible);
                    if (form == null) return;
                    filler.Stop();
                    form.To = 2;
                    form.TypeIndex = 1;
                    ToolSession.Field<Button>(form, "okButton").PerformClick();
                };
                filler.Start();

                // The click returns only after the dialog has been closed by the timer.
                ToolSession.Field<ToolStripMenuItem>(results, "setTargetTypeToolStripMenuItem").PerformClick();

                // The first two results get target type 1 and the third keeps 0.
                Assert.Equal(new[] { 1, 1, 0 }, results.Results.Select(r => r.TargetType));
                Assert.Contains("0 / 1", ToolSession.Field<TreeView>(results, "resultTreeView").Nodes[2].Text);
            }
        }

        [Fact]
        public void CalibrationUsesTheCalibrationFunctionsAndTheFieldOfView()
        {
            using (ToolSession session = new ToolSession())
            {
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                // The UI switches to the calibration view type before the calibration window is
                // brought to the front.
                session.UiController.CurrentViewType = Sensor.Forms.ViewType.Calibration;
                ToolSession.Activate(session.CalibrationForm);
                CalibrationControl calibration = ToolSession.Field<CalibrationControl>(session.CalibrationForm, "calibrationControl");
                ComboBox functions = ToolSession.Field<ComboBox>(calibration, "functionComboBox");

                // Index 0 shows the field of view in the panel without adding a function.
                functions.SelectedIndex = 0;
                Assert.IsType<CalibrationFieldOfView>(session.CalibrationForm.calibrationPanel.Function);

                // Index 1 adds exactly one function of that entry's type to the calibration
                // program and makes it the selected function.
                functions.SelectedIndex = 1;
                Function function = sensor.CalibrationProgram.Functions.Single();
                Assert.Equal(((ComboBoxTagItem)functions.Items[1]).Index, function.TypeCode);
                Assert.Same(function, session.SessionController.SelectedFunction);

                bool completed = false;
                function.CycleCompleted += delegate { completed = true; };
                // The calibrate button runs the function's cycle, which must complete within the
                // pump's time-out.
                ToolSession.Field<Button>(calibration, "calibrateButton").PerformClick();
                ToolSession.Pump(() => completed);
            }
        }

        [Fact]
        public void TheMonitoringViewListsTheProgramsAndTheSensor()
        {
            using (ToolSession session = new ToolSession())
            {
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                MonitoringControl programs = ToolSession.Field<MonitoringControl>(session.MonitoringForm, "monitoringControl");
                ToolSession.Activate(session.MonitoringForm);
                ListView list = ToolSession.Field<ListView>(programs, "programListView");
                SensorInfoView info = ToolSession.Field<SensorInfoView>(session.MonitoringForm, "sensorInfoView");
                // The info view shows the sensor's name and serial number as they stand.
                Assert.Equal(sensor.Name, ToolSession.Field<Label>(info, "nameView").Text);
                Assert.Equal(sensor.SerialNumber, ToolSession.Field<Label>(info, "serialNumberView").Text);

                // The new program reaches the list after a pump; names are sorted before comparing
                // because list order is not asserted.
                sensor.CreateProgram("Second");
                ToolSession.Pump(200);
                Assert.Equal(new[] { "Program 1", "Second" }, list.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(name => name));
                ListViewItem saved = list.Items.Cast<ListViewItem>().Single(item => item.Text == "Program 1");
                // The third column of Program 1 shows an asterisk.
                Assert.Equal("*", saved.SubItems[2].Text);

                saved.Selected = true;
                // The activate button makes the selected program the sensor's active program.
                ToolSession.Field<Button>(programs, "activateButton").PerformClick();
                ToolSession.Pump(200);
                Assert.Equal("Program 1", sensor.ActiveProgram.Name);

                list.Items[0].Selected = true;
                // The button sends the PLC ID to the selected program and shows it in the list's
                // second column.
                ToolSession.Field<NumericUpDown>(programs, "plcIdNumericUpDown").Value = 7;
                ToolSession.Field<Button>(programs, "plcIdButton").PerformClick();
                Assert.Equal("7", list.Items[0].SubItems[1].Text);
                Assert.Equal(7, sensor.Programs.Single().PlcID);
            }
        }

        [Fact]
        public void TheHistoryKeepsMaxResultsResultsAndTheImagesOfTheNewestMaxImages()
        {
            using (ToolSession session = new ToolSession())
            {
                ResultControl results = session.ResultsForm.resultControl;
                // With a limit of 2 results and 1 image, three tests keep results 2 and 3, only
                // the newest keeps its image, and the history folder holds a single png.
                results.MaxResults = 2;
                results.MaxImages = 1;

                session.TestAll();
                session.TestAll();
                session.TestAll();

                Assert.Equal(2, results.Results.Count);
                Assert.Null(results.Results[0].Image);
                Assert.NotNull(results.Results[1].Image);
                Assert.Single(Directory.GetFiles(results.Workdir, "*.png"));
                Assert.Equal(2, ToolSession.Field<TreeView>(results, "resultTreeView").Nodes.Count);
            }
        }

        [Fact]
        public void TheBatchTestStopsAtTheFirstResultThatMeetsAStopReason()
        {
            using (ToolSession session = new ToolSession())
            {
                Program program = session.SessionController.ConnectedSensor.ActiveProgram;
                // Two types, so the bad result lands in type 1.
                program.SortCount = 2;
                program.Commit();
                StoreGoodBadGood(session);
                BatchTestControl batch = session.BatchTestForm.batchTestControl;
                ProgressBar progress = ToolSession.Field<ProgressBar>(batch, "progressBar");
                ResultControl results = session.ResultsForm.resultControl;

                // With no stop reason set, the batch runs through all three results.
                RunBatchTest(session);
                Assert.Equal(3, progress.Value);

                ToolSession.Field<CheckBox>(batch, "failureCheckBox").Checked = true;
                // A failure stop ends at the second result, the bad one, so progress shows 2.
                RunBatchTest(session);
                Assert.Equal(2, progress.Value);
                ToolSession.Field<CheckBox>(batch, "failureCheckBox").Checked = false;

                ToolSession.Field<CheckBox>(batch, "typeCheckBox").Checked = true;
                ToolSession.Field<ComboBox>(batch, "typeComboBox").SelectedIndex = 0;
                // A type stop with the first type selected also ends at the second result.
                RunBatchTest(session);
                Assert.Equal(2, progress.Value);
                ToolSession.Field<CheckBox>(batch, "typeCheckBox").Checked = false;

                // The second result was meant to be good: its type 1 misses the target type 0.
                results.Results[1].TargetType = 0;
                // Only this stop reason is checked; the batch stops at result 2 while its target
                // type differs from its type, and runs through all 3 once they match.
                ToolSession.Field<CheckBox>(batch, "targetTypeFailureCheckBox").Checked = true;
                RunBatchTest(session);
                Assert.Equal(2, progress.Value);
                results.Results[1].TargetType = 1;
                RunBatchTest(session);
                Assert.Equal(3, progress.Value);
            }
        }

        [Fact]
        public void AFunctionNameThatIsTakenIsRefused()
        {
            using (ToolSession session = new ToolSession())
            {
                FunctionListEditor editor = session.FunctionsForm.functionListEditor;
                Program program = session.SessionController.ConnectedSensor.ActiveProgram;
                AddFunction(session, PixelCount.PixelCountTypeCode, "A");
                Function second = AddFunction(session, PixelCount.PixelCountTypeCode, "B");

                // A name already taken is refused even for a function of another type, and
                // renaming to another function's name is refused.
                Assert.Null(AddFunction(session, GrayValueTest.GrayValueTestTypeCode, "A"));
                Assert.False((bool)ToolSession.Call(editor, "RenameFunction", second, "A"));
                // Renaming a function to its own name is accepted.
                Assert.True((bool)ToolSession.Call(editor, "RenameFunction", second, "B"));

                // After the refusals, the program still holds only A and B, in that order.
                Assert.Equal(new[] { "A", "B" }, program.Functions.Select(f => f.Name));
            }
        }
    }
}
