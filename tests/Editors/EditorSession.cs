using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Foundation.IO.Ports;
using Foundation.Net;
using Foundation.Threading;
using Sensor.Core;
using Sensor.Model;
using Sensor.Session;
using SensorStandIn;

namespace Tests.Editors
{
    /// <summary>
    /// A session connected to the sensor stand-in (in this process, on a free loopback port) and a
    /// shown window for the editors. Message boxes are answered with No; their titles are kept.
    /// </summary>
    public sealed class EditorSession : IDisposable
    {
        public readonly StandInSensor StandIn = new StandInSensor(Path.GetTempPath());
        public readonly SessionController SessionController = new SessionController();
        public readonly Form Host = new Form();
        public readonly List<string> Questions = new List<string>();
        public readonly WindowsFormsSynchronizationContext Window = new WindowsFormsSynchronizationContext();
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();

        public EditorSession()
        {
            CustomizedThread.SynchronizationContext = Window;
            Enter();
            StandIn.Start(0);
            Host.Size = new System.Drawing.Size(800, 700);
            Host.Show();
            SessionController.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + StandIn.Port));
            Pump();
            answerer.Interval = 20;
            answerer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open.Modal && open.GetType().FullName.Contains("MessageBox"))
                    {
                        Questions.Add(open.Text);
                        open.DialogResult = DialogResult.No;
                        break;
                    }
            };
            answerer.Start();
        }

        /// <summary>
        /// Makes the window's context the thread's, for the workers that the editors start. The
        /// test runner's own context would wait for their ends after the test, which are posted to
        /// the window's message loop.
        /// </summary>
        public void Enter()
        {
            SynchronizationContext.SetSynchronizationContext(Window);
        }

        public SensorGlobal Sensor
        {
            get { return SessionController.ConnectedSensor; }
        }

        /// <summary>
        /// Drops what the model holds of the domain (or of the properties whose names start with
        /// the given one) and reads it again from the sensor.
        /// </summary>
        public static void Reread(Domain domain, string name = "")
        {
            foreach (Property property in domain.Properties)
                if (domain.Properties.NameOf(property.Key).StartsWith(name))
                    property.NeedsUpdate = true;
            domain.Update();
        }

        /// <summary>Runs the message loop for a while, so that posted work and layout happen.</summary>
        public static void Pump(int milliseconds = 50)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        /// <summary>The control of the given name below the parent.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public void Dispose()
        {
            answerer.Stop();
            try
            {
                if (SessionController.IsOnline)
                    SessionController.Disconnect();
            }
            catch
            {
            }
            Host.Dispose();
            StandIn.Dispose();
        }
    }
}
