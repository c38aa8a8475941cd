using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Foundation.IO;
using Sensor.Forms;
using Sensor.Forms.Views;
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
        private static readonly string Views = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views");

        [Fact]
        public void TheShippedViewsLoadWithTheirTypesLayoutsAndConnectStrip()
        {
            Assert.Equal(ViewType.Online, View.Load(Path.Combine(Views, "Standard.svx")).ViewType);
            Assert.Equal(ViewType.Monitoring, View.Load(Path.Combine(Views, "Monitoring.svx")).ViewType);
            Assert.Equal(ViewType.Calibration, View.Load(Path.Combine(Views, "Calibration.svx")).ViewType);
            foreach (string file in Directory.GetFiles(Views, "*.svx"))
            {
                View view = View.Load(file);
                Assert.True(File.Exists(view.Dpxfile));
                Assert.Contains(view.ToolStripList, strip => strip.Name == "connectToolStrip" && strip.Visible);
                Assert.False(view.EditAllowed);
            }
        }

        [Fact]
        public void AViewWithoutANameHasNoNameAndANewViewNeedsAFreeName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "views-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string nameless = Path.Combine(folder, "nameless.svx");
                File.WriteAllText(nameless, "<View><ViewType>Online</ViewType></View>");
                Assert.Null(View.Load(nameless).Name);

                Dictionary<string, string> views = new Dictionary<string, string> { { "Standard", Path.Combine(Views, "Standard.svx") } };
                using (ViewSaveAsForm form = new ViewSaveAsForm(views, folder))
                {
                    TextBox name = Tests.Tools.ToolSession.Field<TextBox>(form, "nameTextBox");
                    Button ok = Tests.Tools.ToolSession.Field<Button>(form, "okButton");
                    Assert.False(ok.Enabled);
                    name.Text = "Standard";
                    Assert.False(ok.Enabled);
                    name.Text = "nameless";
                    Assert.False(ok.Enabled);
                    name.Text = "a/b";
                    Assert.False(ok.Enabled);
                    name.Text = "Mine";
                    Assert.True(ok.Enabled);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheSettingsDefaultsServeTheStart()
        {
            Sensor.Properties.Settings settings = new Sensor.Properties.Settings();
            Assert.Equal(CultureInfo.InvariantCulture, settings.UICulture);
            Assert.True(settings.WindowSize.Width > 0 && settings.WindowSize.Height > 0);
            Assert.Equal(0, NetworkDeviceCollection.ReadDeviceString(settings.NetworkDevices).Count);
            Assert.NotNull(settings.HelpDE);
            Assert.NotNull(settings.HelpEN);
            Assert.True(settings.ViewStatusBar);
        }
    }
}
