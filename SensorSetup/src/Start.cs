using System;
using System.Windows.Forms;

namespace Sensor
{
    /// <summary>
    /// The program's entry point. MainForm reads the command line (--view=NAME, --disableViewMenu),
    /// sets the UI culture and names the thread itself.
    /// </summary>
    internal static class Start
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
