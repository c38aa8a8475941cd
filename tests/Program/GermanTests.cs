using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Sensor;
using Xunit;
using View = Sensor.Forms.Views.View;

namespace Tests.Setup
{
    /// <summary>
    /// Deutsch of Tools > Preferences: under de-DE the satellite assemblies next to the program give
    /// the forms, the messages and the views German texts.
    /// </summary>
    public class GermanTests
    {
        [Fact]
        public void UnderGermanAFormAMessageAndAViewAreGerman()
        {
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                // As the main window's InitializeComponent sets its File menu.
                ToolStripMenuItem file = new ToolStripMenuItem();
                new ComponentResourceManager(typeof(MainForm)).ApplyResources(file, "fileToolStripMenuItem");
                Assert.Equal("&Datei", file.Text);
                Assert.Equal("Die aktuelle Ansicht löschen?", Sensor.Properties.Resources.DeleteViewQuestion);
                Assert.Equal("Überwachung", View.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views", "Monitoring.svx")).Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}
