using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();

        public EditorSession()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            CustomizedThread.SynchronizationContext = SynchronizationContext.Current;
            Console.WriteLine("T1");StandIn.Start(0);Console.WriteLine("T2");
            Host.Size = new System.Drawing.Size(800, 700);
            Host.Show();Console.WriteLine("T3");
            SessionController.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + StandIn.Port));
            for (int i = 0; i < 1000 && !SessionController.IsOnline; i++)
                Pump(10);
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
            answerer.Start();Console.WriteLine("T4");
        }

        public SensorGlobal Sensor
        {
            get { return SessionController.ConnectedSensor; }
        }

        /// <summary>Drops what the model holds of the domain (or of the named properties) and reads it again from the sensor.</summary>
        public static void Reread(Domain domain, params string[] names)
        {
            foreach (Property property in domain.Properties)
                if (names.Length == 0 || Array.IndexOf(names, domain.Properties.NameOf(property.Key)) >= 0)
                    property.NeedsUpdate = true;
            Console.WriteLine("U1");domain.Update();Console.WriteLine("U2");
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

        /// <summary>A private field of an object.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public void Dispose()
        {
            answerer.Stop();Console.WriteLine("D1");
            try
            {
                if (SessionController.IsOnline)
                    SessionController.Disconnect();
            }
            catch
            {
            }
            Console.WriteLine("D2");Host.Dispose();Console.WriteLine("D3");
            StandIn.Dispose();Console.WriteLine("D4");
        }
    }
}
