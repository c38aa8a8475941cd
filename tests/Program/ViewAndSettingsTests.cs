/*
 * Checks the view files shipped next to the test assembly and the declared defaults of the
 * application settings. The first test loads every .svx file in the Views folder and checks its
 * type, its layout file, its connect strip and that editing is locked. The layout test starts a
 * full program session for each shipped view at the default window size and checks the bounds of
 * the strips and of the bottom bar. Default turns a setting's stored default string into a typed
 * value, so both the window-size test and the defaults test see what a fresh install starts with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Foundation.IO;
using Sensor.Forms;
using Sensor.Forms.Views;
using Sensor.Model;
using Xunit;
using View = Sensor.Forms.Views.View;

namespace Tests.Setup
{
    /// <summary>
    /// The rules that the start rests on: the shipped views, a view without a name, the names a
    /// new view may take, and the settings' defaults.
    /// </summary>
    public class ViewAndSettingsTests
    {
        /// <summary>
        /// Resolved against the test's base directory, so the .svx files must be copied next to the
        /// test assembly; Directory.GetFiles throws if the folder is not there.
        /// </summary>
        private static readonly string Views = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views");

        [Fact]
        public void TheShippedViewsLoadWithTheirTypesLayoutsAndConnectStrip()
        {
            Assert.Equal(ViewType.Online, View.Load(Path.Combine(Views, "Standard.svx")).ViewType);
            Assert.Equal(ViewType.Monitoring, View.Load(Path.Combine(Views, "Monitoring.svx")).ViewType);
            Assert.Equal(ViewType.Calibration, View.Load(Path.Combine(Views, "Calibration.svx")).ViewType);
            // Every .svx file found must meet the same rules as the three named above, including
            // any file added later.
            foreach (string file in Directory.GetFiles(Views, "*.svx"))
            {
                View view = View.Load(file);
                // The layout path a view names must exist exactly as it is written in the view.
                Assert.True(File.Exists(view.Dpxfile));
                Assert.Contains(view.ToolStripList, strip => strip.Name == "connectToolStrip" && strip.Visible);
                Assert.False(view.EditAllowed);
            }
        }

        [Fact]
        public void EachShippedViewShowsItsStripsAndTheViewersBottomBarAtTheDefaultWindowSize()
        {
            Sensor.Properties.Settings.Default.WindowSize = (Size)Default("WindowSize");
            // Each view name starts its own session through a --view argument, and every failure
            // message begins with the name so the failing view can be told apart.
            foreach (string name in new[] { "Standard", "Monitoring", "Calibration" })
                ProgramSession.Run(session =>
                {
                    ToolStripPanel strips = session.Field<ToolStripPanel>("topToolStripPanel");
                    // Each strip is looked up by name through ToolStripManager, and its bounds
                    // must lie wholly inside the top panel's client area, so no strip is clipped.
                    foreach (ToolStripData strip in session.ActiveView.ToolStripList)
                        Assert.True(strips.ClientRectangle.Contains(ToolStripManager.FindToolStrip(strip.Name).Bounds), name + ": " + strip.Name);
                    ViewerForm viewer = session.Field<ViewerForm>("viewerForm");
                    // Only children anchored exactly Bottom|Left count as the bottom bar; a
                    // control with any other anchor combination is not checked.
                    Control[] bar = viewer.viewControl.Controls.Cast<Control>().Where(c => c.Anchor == (AnchorStyles.Bottom | AnchorStyles.Left)).ToArray();
                    // No scroll bar on the viewer means the whole view fits at the default size.
                    Assert.False(viewer.HorizontalScroll.Visible || viewer.VerticalScroll.Visible, name);
                    Assert.All(bar, c => Assert.True(viewer.viewControl.ClientRectangle.Contains(c.Bounds), name + ": " + c.Name));
                }, true, "--view=" + name);
        }

        [Fact]
        public void TheCalibrationViewsCaptureTakesANewImageThoughCapturingIsOff()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                // Connecting in this view turns capturing off on the sensor itself.
                Tests.Editors.EditorSession.Reread(sensor, "Sensor.Core.ImagingSensor.CaptureEnabled");
                // Capturing stays off after the connect, so the image on the sensor changes only
                // by explicit action.
                Assert.False(sensor.CaptureEnabled);
                // A black image on the sensor, as Image > Load puts it there.
                sensor.Image = new Sensor.Core.ImageTransform(sensor.CameraInfo.Size).Process(new Bitmap(640, 480));
                sensor.Commit();
                // Marking the image property stale and calling Update rereads it from the sensor,
                // so the assertion checks the sensor's copy and not the value just assigned.
                sensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
                sensor.Update();
                Assert.Equal(0, sensor.Image.GetPixel(320, 240).R);

                session.Click("captureImageToolStripButton");

                Assert.False(sensor.CaptureEnabled);
                // Capturing is still off, yet the centre pixel is no longer zero, so the button
                // captured a new image on its own.
                Assert.NotEqual(0, sensor.Image.GetPixel(320, 240).R);
            }, true, "--view=Calibration");
        }

        [Fact]
        public void AViewWithoutANameHasNoName()
        {
            // A GUID in the folder name keeps parallel or repeated runs apart, and the finally
            // block deletes the folder even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), "views-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string nameless = Path.Combine(folder, "nameless.svx");
                // The file has a ViewType element but no Name element.
                File.WriteAllText(nameless, "<View><ViewType>Online</ViewType></View>");
                // A missing name loads as null.
                Assert.Null(View.Load(nameless).Name);

                // The main window skips such a view (LoadAndAddView); a new view's name is checked
                // by ViewSaveAsForm, through the main window's Save view as (MainWindowTests).
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Reads the settings property's DefaultValue string and converts it with the
        /// TypeDescriptor converter for the property type in invariant culture; for example, the
        /// WindowSize default string becomes a Size through the Size converter.
        /// </summary>
        private static object Default(string name)
        {
            System.Configuration.SettingsProperty property = Sensor.Properties.Settings.Default.Properties[name];
            return System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString((string)property.DefaultValue);
        }

        [Fact]
        public void TheSettingsDefaultsServeTheStart()
        {
            // The UI culture starts as the invariant culture.
            Assert.Equal(CultureInfo.InvariantCulture, Default("UICulture"));
            System.Drawing.Size size = (System.Drawing.Size)Default("WindowSize");
            Assert.True(size.Width > 0 && size.Height > 0);
            // The default device string parses to an empty device list.
            Assert.Equal(0, NetworkDeviceCollection.ReadDeviceString((string)Default("NetworkDevices")).Count);
            Assert.NotNull(Default("HelpDE"));
            Assert.NotNull(Default("HelpEN"));
            // The status bar is shown by default.
            Assert.True((bool)Default("ViewStatusBar"));
        }
    }
}
