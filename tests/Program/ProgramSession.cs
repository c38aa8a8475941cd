using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Foundation.Forms;
using Foundation.IO.Ports;
using Sensor;
using Sensor.Forms;
using Sensor.Session;
using SensorStandIn;
using Tests.Tools;

namespace Tests.Setup
{
    /// <summary>
    /// The program's main window, created in-process on a thread of its own (MainForm names its
    /// thread, which can be done once per thread), with the sensor stand-in started in-process on
    /// the sensor's port. Modal dialogs go to <see cref="Dialog"/>; the others, and message boxes,
    /// are answered with <see cref="Answer"/>. The progress window of a running command is left open.
    /// </summary>
    public sealed class ProgramSession : IDisposable
    {
        public const string DeviceName = "Stand-in under test";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid().ToString("N"));
        public readonly StandInSensor StandIn;
        public readonly MainForm Form;
        public readonly List<string> Messages = new List<string>();
        public Func<Form, bool> Dialog;
        public DialogResult Answer = DialogResult.OK;
        /// <summary>The file that a file dialog picks, if set (else its preset).</summary>
        public string FilePath;
        private readonly System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> handled = new HashSet<Form>();

        private ProgramSession(bool standIn, string[] args)
        {
            Directory.CreateDirectory(Folder);
            // The simulator entry, as the program's build places it next to the program.
            string simulator = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "simulator");
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../SensorSetup/bin/Debug/simulator")))
                File.Copy(file, Path.Combine(simulator, Path.GetFileName(file)), true);
            File.WriteAllText(Path.Combine(Folder, "sensor.cfg"), "GUISensorName = \"" + DeviceName + "\"\n");
            if (standIn)
            {
                StandIn = new StandInSensor(Folder);
                StandIn.Start();
            }
            dialogTimer.Interval = 50;
            dialogTimer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open == Form || !open.Modal || open is ProgressBar2kForm || !open.Visible || !handled.Add(open)) continue;
                    Messages.Add(open.GetType().Name + ": " + open.Text);
                    // Answered after this tick, so that a dialog it opens is answered by the next.
                    Form dialog = open;
                    dialog.BeginInvoke(new MethodInvoker(() => answer(dialog)));
                }
            };
            dialogTimer.Start();
            // The main window stores these when it closes; each session starts from the defaults.
            Sensor.Properties.Settings.Default.NetworkDevices = "";
            Sensor.Properties.Settings.Default.LastDevice = "";
            Sensor.Properties.Settings.Default.LastView = "Standard";
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ThreadContext());
            Form = new MainForm(args);
            Form.Show();
            Pump(() => ActiveView != null);
        }

        /// <summary>
        /// Runs the test on a new thread with a new session and passes its failure on.
        /// </summary>
        public static void Run(Action<ProgramSession> test, bool standIn = true, params string[] args)
        {
            Exception error = null;
            // Windows Forms under Mono needs more stack than a new thread gets by default.
            Thread thread = new Thread(delegate()
            {
                try
                {
                    using (ProgramSession session = new ProgramSession(standIn, args))
                        test(session);
                }
                catch (Exception e)
                {
                    error = e;
                }
            }, 16 * 1024 * 1024);
            thread.SetApartmentState(ApartmentState.STA);
            // Mono's WindowsFormsSynchronizationContext sends through one control of the process,
            // made on the first thread that uses it: that is this thread (or an earlier test's),
            // never the session's, which has a context of its own.
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            thread.Start();
            thread.Join();
            WindowsFormsSynchronizationContext.AutoInstall = true;
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public SessionController SessionController { get { return Field<SessionController>("sessionController"); } }
        public CommandController CommandController { get { return Field<CommandController>("commandController"); } }
        public ConnectToolStrip ConnectToolStrip { get { return Field<ConnectToolStrip>("connectToolStrip"); } }
        public Sensor.Forms.Views.View ActiveView { get { return Field<Sensor.Forms.Views.View>("activeView"); } }

        /// <summary>
        /// Dialogs of type T go to the given action (which fills them and presses a button).
        /// </summary>
        public void On<T>(Action<T> fill) where T : Form
        {
            Dialog = open =>
            {
                T dialog = open as T;
                if (dialog == null) return false;
                fill(dialog);
                return true;
            };
        }

        /// <summary>
        /// Presses the named button of a dialog.
        /// </summary>
        public static void Press(Form dialog, string button)
        {
            ToolSession.Field<Button>(dialog, button).PerformClick();
        }

        public T Field<T>(string name)
        {
            return ToolSession.Field<T>(Form, name);
        }

        /// <summary>
        /// Clicks a menu item or tool strip button of the main window.
        /// </summary>
        public void Click(string item)
        {
            Field<ToolStripItem>(item).PerformClick();
            Pump(50);
        }

        /// <summary>
        /// The entry of the connect strip's device list whose text starts with the given one,
        /// once it is listed.
        /// </summary>
        public object Device(string text)
        {
            object found = null;
            Pump(() => (found = Devices.Items.Cast<object>().FirstOrDefault(i => i.ToString().StartsWith(text))) != null);
            return found;
        }

        public ToolStripImageComboBox Devices
        {
            get { return ToolSession.Field<ToolStripImageComboBox>(ConnectToolStrip, "deviceToolStripComboBox"); }
        }

        /// <summary>
        /// Picks the entry in the connect strip and presses Connect; returns once the session is
        /// online (or the connect failed).
        /// </summary>
        public void Connect(object entry)
        {
            Devices.SelectedItem = entry;
            ToolSession.Field<ToolStripButton>(ConnectToolStrip, "connectToolStripButton").PerformClick();
            Pump(200);
        }

        public void Connect()
        {
            Connect(Device(DeviceName));
            Assert(SessionController.IsOnline, "not connected");
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new Exception(message);
        }

        private void answer(Form open)
        {
            if (Dialog != null && Dialog(open)) return;
            // Mono's file dialog is answered with its Open or Save button.
            Button accept = Controls(open).OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
            if (open.GetType().Name == "DialogForm" && accept != null)
            {
                if (FilePath != null)
                    Controls(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FilePath;
                // Mono's file view makes the folder's thumbnails on a thread that waits for this one, and
                // closing the dialog before they are done deadlocks: they are let finish first.
                Pump(500);
                accept.PerformClick();
                // Tried again on the next tick if it is not done yet.
                handled.Remove(open);
            }
            else
                open.DialogResult = open.GetType().Name == "MessageBoxForm" ? Answer : DialogResult.OK;
        }

        private sealed class ThreadContext : SynchronizationContext
        {
            private readonly Control control = new Control();

            public ThreadContext()
            {
                control.CreateControl();
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (control.InvokeRequired)
                    control.Invoke(d, state);
                else
                    d(state);
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                control.BeginInvoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        public static void Pump(Func<bool> until, int timeout = 20000)
        {
            ToolSession.Pump(until, timeout);
        }

        public static void Pump(int milliseconds)
        {
            ToolSession.Pump(milliseconds);
        }

        public void Dispose()
        {
            Answer = DialogResult.No;
            try
            {
                if (!Form.IsDisposed)
                    Form.Close();
                Pump(200);
            }
            finally
            {
                dialogTimer.Stop();
                if (StandIn != null)
                    StandIn.Dispose();
                try
                {
                    Directory.Delete(Folder, true);
                }
                catch
                {
                }
            }
        }
    }
}
