/*
 * Builds the tool windows as the main window joins them and connects them to a StandInSensor on a
 * free loopback port. The constructor works in order: temporary folder, a Windows Forms
 * synchronization context on the test thread, sensor start, linked controllers, a shown host with
 * a DockPanel, each tool form docked as a document with shared controllers, the cross-links
 * between forms, a timer that closes message boxes, and finally the connect, pumped until online.
 * The tests run on one thread without Application.Run, so the Pump helpers drive the message loop.
 * Field and Call reach private members by reflection, and Dispose undoes the setup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Foundation.IO.Ports;
using Foundation.Net;
using Foundation.Threading;
using Sensor.Forms;
using Sensor.Forms.Views;
using Sensor.Session;
using SensorStandIn;
using WeifenLuo.WinFormsUI.Docking;

namespace Tests.Tools
{
    /// <summary>
    /// The tool windows joined as MainForm joins them, docked in a window, with a session connected
    /// to the sensor stand-in started in-process on a free loopback port. Modal message boxes are
    /// answered with OK.
    /// </summary>
    public sealed class ToolSession : IDisposable
    {
        /// <summary>
        /// Each session has its own folder; the sensor's files and the result history live there,
        /// and Dispose deletes it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
        public readonly StandInSensor StandIn;
        public readonly SessionController SessionController;
        public readonly UiController UiController;
        public readonly CommandController CommandController;
        public readonly Form Host = new Form();
        public readonly DockPanel DockPanel = new DockPanel();
        public readonly ViewerForm ViewerForm = new ViewerForm();
        public readonly TrackingForm TrackingForm = new TrackingForm();
        public readonly ResultsForm ResultsForm = new ResultsForm();
        public readonly IOForm IOForm = new IOForm();
        public readonly FunctionsForm FunctionsForm = new FunctionsForm();
        public readonly CameraForm CameraForm = new CameraForm();
        public readonly MonitoringForm MonitoringForm = new MonitoringForm();
        public readonly BatchTestForm BatchTestForm = new BatchTestForm();
        public readonly CalibrationForm CalibrationForm = new CalibrationForm();
        private readonly System.Windows.Forms.Timer dialogCloser = new System.Windows.Forms.Timer();

        public ToolSession()
        {
            Directory.CreateDirectory(Folder);
            // Work posted to this context runs on the test thread while Pump calls DoEvents;
            // CustomizedThread is given the same context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            CustomizedThread.SynchronizationContext = SynchronizationContext.Current;

            StandIn = new StandInSensor(Folder);
            // Port 0 lets the system pick a free port, read back from StandIn.Port for the
            // connect.
            StandIn.Start(0);

            SessionController = new SessionController();
            UiController = new UiController();
            CommandController = new CommandController();
            CommandController.SessionController = SessionController;
            CommandController.UiController = UiController;

            Host.Size = new System.Drawing.Size(1000, 700);
            DockPanel.Dock = DockStyle.Fill;
            DockPanel.Theme = new DockTheme.PlainTheme();
            DockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            Host.Controls.Add(DockPanel);
            Host.Show();

            // MainForm's joins (MainForm.cs:304-313, 360-362).
            SensorDockContent[] forms = { ViewerForm, TrackingForm, ResultsForm, IOForm, FunctionsForm, CameraForm, MonitoringForm, BatchTestForm, CalibrationForm };
            // Every tool form gets the same session and UI controllers, so a selection or result
            // in one is seen by the others.
            foreach (SensorDockContent form in forms)
            {
                form.SessionController = SessionController;
                form.UiController = UiController;
                form.Show(DockPanel, DockState.Document);
            }
            // These links let the results, batch, monitoring and functions windows reach each
            // other's controls.
            ResultsForm.resultControl.ViewControl = ViewerForm.viewControl;
            MonitoringForm.CommandController = CommandController;
            BatchTestForm.batchTestControl.ResultControl = ResultsForm.resultControl;
            FunctionsForm.TrackingForm = TrackingForm;
            // The history goes under Folder, so it is deleted with the session.
            ResultsForm.resultControl.Workdir = Path.Combine(Folder, "History");

            // A message box is answered with Yes (or closed) as soon as it shows.
            dialogCloser.Interval = 50;
            dialogCloser.Tick += delegate
            {
                // Only a modal form whose type name contains MessageBox is answered; setting
                // DialogResult closes it, and at most one closes per 50 ms tick.
                foreach (Form open in Application.OpenForms)
                    if (open.Modal && open.GetType().Name.Contains("MessageBox"))
                    {
                        open.DialogResult = DialogResult.Yes;
                        break;
                    }
            };
            dialogCloser.Start();

            // The device's name and address are both the loopback address with the sensor's port.
            SessionController.Connect(new Device(new TcpClientTransport(), "127.0.0.1:" + StandIn.Port, "127.0.0.1:" + StandIn.Port));
            // The connect completes through the message loop, so it is pumped until online; the
            // extra 100 ms lets follow-up updates reach the forms.
            Pump(() => SessionController.IsOnline);
            Pump(100);
        }

        /// <summary>
        /// Runs the message loop until the condition holds; fails after the time-out.
        /// </summary>
        public static void Pump(Func<bool> until, int timeout = 15000)
        {
            // Checks the condition before each round, then runs DoEvents and sleeps 5 ms; with the
            // default of 15000 it gives up after about 15 s with a TimeoutException.
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!until())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Pumps for a fixed time whatever happens, for updates that have no condition to wait on.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Brings the window to the front, as a click on its tab does, so that its buttons can be
        /// clicked.
        /// </summary>
        public static void Activate(DockContent form)
        {
            // The 50 ms pump lets the activation and its layout take effect before a test clicks.
            form.Activate();
            Pump(50);
        }

        /// <summary>
        /// Starts a test of the active program (the Test all button's job) and waits for its end.
        /// </summary>
        public void TestAll()
        {
            // The handler is attached before the start so a fast completion is not missed, and
            // removed afterwards so a later call does not change this flag.
            bool done = false;
            EventHandler completed = delegate { done = true; };
            SessionController.ConnectedSensor.ActiveProgram.CycleCompleted2 += completed;
            SessionController.ConnectedSensor.ActiveProgram.StartTestCycle();
            Pump(() => done);
            SessionController.ConnectedSensor.ActiveProgram.CycleCompleted2 -= completed;
        }

        /// <summary>
        /// A private field of a control.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // Walks from the runtime type up through its base types, because GetField with
            // NonPublic does not return private fields declared on a base class; the first match
            // wins, so a field in a derived class hides one of the same name further up.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            // Thrown when no class in the chain declares the name.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Calls a private method of a control.
        /// </summary>
        public static object Call(object owner, string name, params object[] args)
        {
            // Same walk as Field; GetMethod throws AmbiguousMatchException if one class has
            // overloads of the name, and an exception thrown by the method comes back wrapped in
            // TargetInvocationException.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (method != null)
                    return method.Invoke(owner, args);
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        public void Dispose()
        {
            // The timer stops first; a failed disconnect or folder delete is ignored so the rest
            // of the cleanup still runs.
            dialogCloser.Stop();
            try
            {
                if (SessionController.IsOnline)
                    SessionController.Disconnect();
            }
            catch
            {
            }
            // Closing and disposing the host removes the docked windows before the sensor stops.
            Host.Close();
            Host.Dispose();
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
