/*
 * Puts a device picker and a connect/disconnect button on a tool strip and drives connections
 * through a SessionController. start() scans the application's "simulator" folder for config and
 * simulator executable pairs, fills the combo box from those and from the DeviceController's
 * transports, then turns on a one-second timer that keeps the list in step with the device state.
 * The button either connects to the selected entry or disconnects. Connecting may first launch a
 * local simulator process guarded by a named mutex. Connect and disconnect are asynchronous and
 * shown behind a modal progress form, which the SessionController completion handlers close while
 * restoring the button, list and timer. SessionController and DeviceController must be set before
 * start().
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Foundation;
using Foundation.IO;
using Foundation.IO.Ports;
using Foundation.Forms;
using Sensor;
using Sensor.Session;
using Sensor.Properties;
using Sensor.IO;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Sensor.Forms
{
    /// <summary>
    /// A ToolStrip allowing the user to specify a connection target and whether to connect or disconnect from that target.
    /// </summary>
    public partial class ConnectToolStrip : ToolStrip
    {
        /// <summary>
        /// Fires when the user is about to disconnect. The user may cancel the disconnect. If canceled, no disconnect will
        /// occur.
        /// </summary>
        public event CancelEventHandler Disconnecting;

        /// <summary>
        /// Fires when the connection attempt or disconnection attempt has completed.
        /// </summary>
        public event EventHandler ConnectCompleted;

        /// <summary>
        /// Raised by the LastConfigDevice setter on every assignment, even when the value does not
        /// change.
        /// </summary>
        public event EventHandler LastConfigDeviceChanged;

        /// <summary>
        /// Named mutex "SensorSimulator", held while a simulator launched here may be running;
        /// killSimulator closes it, and so does Connect when the mutex already existed.
        /// </summary>
        Mutex simulatorMutex = null;

        SessionController sessionController;
        /// <summary>
        /// Gets or sets the SessionController that will be used to connect or disconnect.
        /// </summary>
        public SessionController SessionController
        {
            get { return sessionController; }
            // Handlers are detached from the old controller before being attached to the new one,
            // so events from a replaced controller no longer reach this strip. Reassigning the
            // same instance leaves exactly one subscription per event.
            set
            {
                if (sessionController != null)
                {
                    sessionController.DisconnectCompleted -= SessionDisconnectCompleted;
                    sessionController.ConnectCompletedUnlockedSensor -= SessionConnectCompleted;
                    sessionController.Connecting -= SessionConnecting;
                    sessionController.Authenticate -= SessionAuthenticate;
                }
                sessionController = value;
                if (sessionController != null)
                {
                    sessionController.DisconnectCompleted += SessionDisconnectCompleted;
                    sessionController.ConnectCompletedUnlockedSensor += SessionConnectCompleted;
                    sessionController.Connecting += SessionConnecting;
                    sessionController.Authenticate += SessionAuthenticate;
                }
            }
        }

        /// <summary>
        /// Used for device refresh, the transport lists, the TCP and UDP transports and
        /// ConnectedDevice. UpdatedeviceToolStripComboBox calls it directly, so it must be set
        /// before start().
        /// </summary>
        DeviceController deviceController;

        public DeviceController DeviceController
        {
            get { return deviceController; }
            set { deviceController = value; }
        }
        /// <summary>
        /// Handed to the network device manager dialog, and used to change a device's IP address
        /// when Connect finds an IP conflict.
        /// </summary>
        UnconnectedRequestController unconnectedRequestController;
        public UnconnectedRequestController UnconnectedRequestController
        {
            get { return unconnectedRequestController; }
            set { unconnectedRequestController = value; }
        }
        /// <summary>
        /// Only SessionAuthenticate uses it, so it must be set before the SessionController raises
        /// Authenticate.
        /// </summary>
        CommandController commandController;
        public CommandController CommandController
        {
            get { return commandController; }
            set { commandController = value; }
        }

        /// <summary>
        /// Set as soon as Connect launches a simulator and cleared by killSimulator. Its being
        /// non-null is what the completion handlers test to decide whether to kill a simulator.
        /// </summary>
        Process simulatorProcess = null;

        /// <summary>
        /// One progress form reused for both connecting and disconnecting; ShowDialog blocks the
        /// caller until a SessionController completion handler closes it.
        /// </summary>
        ProgressBar2kForm bar = new ProgressBar2kForm();
        /// <summary>
        /// Display text of the entry most recently used for a connection attempt.
        /// UpdatedeviceToolStripComboBox selects a matching entry when nothing else is selected.
        /// </summary>
        private string lastConfigDevice = null;
        public string LastConfigDevice
        {
            get { return lastConfigDevice; }
            set
            {
                lastConfigDevice = value;
                onLastConfigDeviceChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// True from the moment Connect starts a simulator process, which is before the connection
        /// itself completes, until killSimulator runs.
        /// </summary>
        public bool ConnectedToSimulator
        {
            get { return simulatorProcess != null; }
        }

        /// <summary>
        /// Display text of the last ordinary selection; after the add and manage dialogs the combo
        /// box is put back on this entry.
        /// </summary>
        private string lastSelectedDevice = null;
        /// <summary>
        /// Re-entrancy guard for deviceToolStripComboBox_SelectedIndexChanged, set only while that
        /// handler is deciding on a selection.
        /// </summary>
        private bool choosingDevice = false;

        private bool isStarted = false;
        /// <summary>
        /// Runs once; any further call returns at once.
        /// </summary>
        public void start()
        {
            if (isStarted)
            {
                return;
            }
            isStarted = true;
            if (sessionController == null)
            {
                throw new Exception("No SessionController!");
            }

            // Must come before the first list update, because UpdatedeviceToolStripComboBox
            // iterates the simulators list, which stays null until this runs.
            detectSimulators();

            UpdatedeviceToolStripComboBox();

            // The timer starts only after the first fill, so every tick works on a populated list.
            DeviceUpdateTimer.Enabled = true;
        }


        /// <summary>
        /// Asynchronously disconnects from the current connection, after firing the <see cref="Disconnecting"/> event to offer
        /// the opportunity for canceling the disconnect.
        /// </summary>
        /// <returns>True if the user did not cancel. False if the user canceled.</returns>
        public bool Disconnect()
        {
            CancelEventArgs ce = new CancelEventArgs();
            // Handlers may set Cancel; the disconnect goes ahead only if none of them did.
            onDisconnecting(ce);
            if (!ce.Cancel)
            {
                DisconnectNow();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asynchronously disconnects from the current connection, ignoring any event handlers.
        /// </summary>
        /// <remarks>
        /// It is recommended <see cref="Disconnect"/> is used instead to disconnect, as that method provides an event
        /// handler that allows the user to cancel the disconnect.
        /// </remarks>
        public void DisconnectNow()
        {
            // Both controls stay disabled until SessionDisconnectCompleted re-enables them.
            deviceToolStripComboBox.Enabled = false;
            connectToolStripButton.Enabled = false;
            // The disconnect is started before the modal form opens, because ShowDialog does not
            // return until the completion handler closes the form.
            sessionController.DisconnectAsync();
            bar.Text = Resources.Disconnecting;
            bar.ShowDialog();
        }


        /// <summary>
        /// The combo item selected when the current connection was started; it is cleared again on
        /// disconnect and on a failed connect.
        /// </summary>
        public Foundation.Forms.ImageComboItem ConnectedDeviceItem
        {
            get { return connectedDeviceItem; }
        }
        private Foundation.Forms.ImageComboItem connectedDeviceItem = null;

        /// <summary>
        /// Initializes a new instance of the ConnectToolStrip class.
        /// </summary>
        public ConnectToolStrip()
        {
            InitializeComponent();
            // Starts in the disconnected look; SessionConnectCompleted switches the text and image
            // to disconnect.
            connectToolStripButton.Text = Resources.ConnectButtonConnect;
            connectToolStripButton.Image = Resources.connectSH;
            deviceToolStripComboBox.SelectedIndexChanged += deviceToolStripComboBox_SelectedIndexChanged;
            // The designer leaves ImageList null, so it is attached here. Item image indexes are
            // StateLED values, which match the order of the designer's images.
            deviceToolStripComboBox.ImageList = this.imageList;
        }
        /// <summary>
        /// Packs the first three dot-separated parts, each 0 to 255, into one comparable number;
        /// any parts after the third are ignored. For "1.2.3": c=1, b=2, a=3, giving 3 + 2*256 +
        /// 1*65536 = 66051. Fewer than three parts, or a part that is not a byte such as "256",
        /// gives -1.
        /// </summary>
        private int versionStringToInt(string version)
        {
            string[] split = version.Split('.');
            if (split.Length < 3)
            {
                return -1;
            }
            byte c;
            if (!byte.TryParse(split[0], out c))
            {
                return -1;
            }
            byte b;
            if (!byte.TryParse(split[1], out b))
            {
                return -1;
            }
            byte a;
            if (!byte.TryParse(split[2], out a))
            {
                return -1;
            }
            return a + b * 256 + c * 65536;
        }

        /// <summary>
        /// Pairs a simulator executable with a config file. ToString returns the name, which
        /// becomes the combo text and therefore the LastConfigDevice value.
        /// </summary>
        private class Simulator
        {
            public Simulator(string exePath, string configPath, string name)
            {
                this.exePath = exePath;
                this.configPath = configPath;
                this.name = name;
            }
            public string configPath;
            public string name;
            public string exePath;
            public override string ToString()
            {
                return name;
            }
        }

        List<Simulator> simulators;

        /// <summary>
        /// Rebuilds the simulators list. Directory.GetFiles throws when the "simulator" folder is
        /// missing, and nothing here catches that, so the folder must exist.
        /// </summary>
        private void detectSimulators()
        {
            simulators = new List<Simulator>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "simulator");
            string[] configPaths = Directory.GetFiles(path, "*.cfg");

            string[] simulatorPaths = Directory.GetFiles(path, "Simulator-*.exe");
            string[] simulatorVersions = new string[simulatorPaths.Length];
            int[] simulatorVersionCreated = new int[simulatorPaths.Length];
            for (int j = 0; j < simulatorPaths.Length; j++)
            {
                // The version is the file name with the folder's "Simulator-" prefix and ".exe"
                // removed. For example, "Simulator-2.1.0.exe" gives "2.1.0", which becomes 2*65536
                // + 1*256 + 0 = 131328. A name that does not parse gets -1.
                simulatorVersions[j] = simulatorPaths[j].Replace(Path.Combine(path, "Simulator-"), "").Replace(".exe", "");
                simulatorVersionCreated[j] = versionStringToInt(simulatorVersions[j]);
            }
            // Configs are walked last to first. Because UpdatedeviceToolStripComboBox inserts each
            // new entry at the top, the first fill shows the configs in GetFiles order again.
            for (int i = configPaths.Length - 1; i >= 0; i--)
            {
                string configPath = configPaths[i];
                // Any exception while reading a config drops that config without a message, and
                // the loop moves on to the next one.
                try
                {
                    string deviceName = "";
                    int minSimulatorVersion = 0;
                    int maxSimulatorVersion = int.MaxValue;
                    // Only lines that start exactly with a key, " = " and a quote count; the value
                    // is the text between the first two quotes. For example, GUISensorName =
                    // "Alpha" splits on '"' into "GUISensorName = ", "Alpha" and "", giving
                    // "Alpha". A later line with the same key overwrites an earlier one.
                    StreamReader sr = new StreamReader(configPath);
                    string line = "";
                    while (line != null)
                    {

                        line = sr.ReadLine();
                        if (line != null)
                        {
                            if (line.StartsWith("GUISensorName = \""))
                            {
                                string[] split = line.Split('"');
                                if (split.Length > 1)
                                {
                                    deviceName = split[1];
                                }
                            }
                            else if (line.StartsWith("GUIMinSimulatorVersion = \""))
                            {
                                string[] split = line.Split('"');
                                if (split.Length > 1)
                                {
                                    // An unparsable minimum becomes -1, which admits every
                                    // executable, even those whose names did not parse.
                                    minSimulatorVersion = versionStringToInt(split[1]);
                                }
                            }
                            else if (line.StartsWith("GUIMaxSimulatorVersion = \""))
                            {
                                string[] split = line.Split('"');
                                if (split.Length > 1)
                                {
                                    // An unparsable maximum becomes -1, which rejects every
                                    // executable whose version did parse.
                                    maxSimulatorVersion = versionStringToInt(split[1]);
                                }
                            }
                        }
                    }
                    sr.Close();
                    // A config without a sensor name adds nothing. Otherwise each executable
                    // inside the version range adds one entry, named "<sensor name> <version>", so
                    // one config can give several entries.
                    if (deviceName != "")
                    {
                        for (int j = 0; j < simulatorPaths.Length; j++)
                        {
                            if (simulatorVersionCreated[j] >= minSimulatorVersion && simulatorVersionCreated[j] <= maxSimulatorVersion)
                            {
                                simulators.Add(new Simulator(simulatorPaths[j], configPath, deviceName + " " + simulatorVersions[j]));
                            }
                        }
                    }
                }
                catch
                { }
            }
        }


        /// <summary>
        /// Raises the <see cref="LastConfigDeviceChanged"/> event.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void onLastConfigDeviceChanged(EventArgs e)
        {
            // Handlers run synchronously inside the LastConfigDevice setter.
            if (LastConfigDeviceChanged != null)
            {
                LastConfigDeviceChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Disconnecting"/> event.
        /// </summary>
        /// <param name="e"><see cref="CancelEventArgs"/> that contains the event data.</param>
        protected virtual void onDisconnecting(CancelEventArgs e)
        {
            // Runs every handler on the same CancelEventArgs, so the value of Cancel after the
            // call decides whether Disconnect proceeds.
            if (Disconnecting != null)
            {
                Disconnecting(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="ConnectCompleted"/> event.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void onConnectCompleted(EventArgs e)
        {
            if (ConnectCompleted != null)
            {
                ConnectCompleted(this, e);
            }
        }

        /// <summary>
        /// A click on the connectToolStripButton actually connects or disconnects.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="e">Specifies additional information about the event.</param>
        private void connectToolStripButtonClicked(object sender, EventArgs e)
        {
            Focus();
            if (sessionController == null)
            {
                return;
            }
            // The same button toggles: whether the controller is online decides between
            // disconnecting and connecting.
            if (sessionController.IsOnline)
            {
                SessionTrace.Source.TraceInformation("Disconnecting.");
                Disconnect(sender, e);
            }
            else
            {
                SessionTrace.Source.TraceInformation("Connecting.");
                Connect(sender, e);
            }
        }

        /// <summary>
        /// Connects to the device.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="args">Any additional event data.</param>
        protected void Connect(object sender, EventArgs args)
        {
            // The list, the button and the refresh timer are switched off for the whole attempt.
            // Every early return below turns all three back on.
            deviceToolStripComboBox.Enabled = false;
            connectToolStripButton.Enabled = false;
            DeviceUpdateTimer.Enabled = false;
            Device dev = null;
            if (deviceToolStripComboBox.SelectedItem != null && deviceToolStripComboBox.SelectedItem is ImageComboItem)
            {
                ImageComboItem itm = deviceToolStripComboBox.SelectedItem as ImageComboItem;
                // Recorded, and the event raised, before anyone knows whether the connection
                // succeeds.
                LastConfigDevice = deviceToolStripComboBox.SelectedItem.ToString();
                if (itm.Tag is Simulator)
                {
                    Simulator sim = itm.Tag as Simulator;
                    string configPath = sim.configPath;
                    Console.WriteLine("simulatorconfig {0}", sim.name);
                    // Names a working folder per executable and config pair. For example,
                    // "Simulator-2.1.0.exe" with "a.cfg" gives "Simulator-2.1.0_a".
                    string ss = Path.GetFileNameWithoutExtension(sim.exePath) + "_" + Path.GetFileNameWithoutExtension(sim.configPath);
                    bool mutexCreated;
                    // Requests initial ownership of a named mutex that other processes can see.
                    // mutexCreated is false when the mutex already exists, here or in another
                    // instance, and the else branch then refuses to launch a second simulator.
                    simulatorMutex = new System.Threading.Mutex(true, "SensorSimulator", out mutexCreated);
                    if (mutexCreated)
                    {
                        // Builds ApplicationData\BrandFolder\ProductName\pair folder.
                        // TopLevelControl must not be null, so the strip has to sit on a form.
                        string appSettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), BrandingService.BrandFolder);
                        appSettingPath = Path.Combine(appSettingPath, this.TopLevelControl.ProductName);
                        appSettingPath = Path.Combine(appSettingPath, ss);
                        Directory.CreateDirectory(appSettingPath);

                        if (File.Exists(configPath))
                        {
                            try
                            {
                                // Overwrites any earlier copy with the config as "sensor.cfg";
                                // copy failures are ignored and the launch continues.
                                File.Copy(configPath, Path.Combine(appSettingPath, "sensor.cfg"), true);
                            }
                            catch
                            { }
                        }
                        string testImagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Resources.TestImageFileName);
                        // The checks are case-sensitive, and "420" is tested before "413".
                        // Everything from the last dot on is replaced: for an image path
                        // "img.bmp", "420" gives "img_1600.bmp" and "413" gives "img_1280.bmp".
                        // Other names keep the default image.
                        if (sim.name.Contains("metimus"))
                        {
                            int pos = testImagePath.LastIndexOf(".");
                            if (sim.name.Contains("420"))
                            {
                                testImagePath = testImagePath.Substring(0, pos) + "_1600.bmp";
                            }
                            else if (sim.name.Contains("413"))
                            {
                                testImagePath = testImagePath.Substring(0, pos) + "_1280.bmp";
                            }
                        }



                        if (File.Exists(testImagePath))
                        {
                            try
                            {
                                File.Copy(testImagePath, Path.Combine(appSettingPath, "TestImage.bmp"), true);
                            }
                            catch
                            { }
                        }
                        simulatorProcess = new Process();
                        simulatorProcess.StartInfo.FileName = sim.exePath;
                        // Runs in the pair folder, where the config and test image copies were
                        // just placed.
                        simulatorProcess.StartInfo.WorkingDirectory = appSettingPath;
                        try
                        {
                            simulatorProcess.Start();
                            // The simulator takes a moment before it listens; its port is tried
                            // for up to ten seconds.
                            for (int i = 0; i < 100 && !simulatorProcess.HasExited; i++)
                            {
                                try
                                {
                                    // A successful connection to the fixed local port 57005 ends
                                    // the wait; each refused try sleeps 100 ms. If the process
                                    // exits, the loop ends early too.
                                    using (new System.Net.Sockets.TcpClient("127.0.0.1", 57005)) break;
                                }
                                catch (System.Net.Sockets.SocketException)
                                {
                                    Thread.Sleep(100);
                                }
                            }
                        }
                        catch
                        { }
                        // Built even when Start threw or nothing ever answered; in that case the
                        // attempt is simply made against the port.
                        dev = new Device(deviceController.TcpTransport, "127.0.0.1:57005", "127.0.0.1:57005");

                    }
                    else
                    {
                        // Closes this handle to the mutex that already existed. dev stays null, so
                        // control reaches the re-enable path below.
                        if (simulatorMutex != null)
                        {
                            simulatorMutex.Close();
                        }
                        simulatorMutex = null;
                        ErrorBox.Show(this, Resources.ConnectionFailedMessageSimulator);
                    }
                }
                else if (itm.Tag is Device)
                {
                    dev = itm.Tag as Device;
                    if (dev.Transport == deviceController.TcpTransport && (dev.Type == Device.DeviceType.Ethernet || dev.Type == Device.DeviceType.Ethernet_Manual) && dev.Status == Device.StatusType.IP_Conflict)
                    {
                        Device stub = new Device(deviceController.UdpTransport, dev.DeviceID, dev.ConnectionParameters, dev.Name, dev.Type, dev.GUID, dev.LastSeen);
                        InformationBox.Show(Resources.WrongIPSettings);
                        stub = new Device(deviceController.UdpTransport, dev.DeviceID, "255.255.255.255:57005", dev.Name, Device.DeviceType.Broadcast, dev.GUID, dev.LastSeen, Device.StatusType.Unknown, 0, false, "", dev.InterfaceAddress);
                        unconnectedRequestController.ChangeIPAddress(stub);
                        deviceToolStripComboBox.Enabled = true;
                        connectToolStripButton.Enabled = true;
                        DeviceUpdateTimer.Enabled = true;
                        return;
                    }

                }
            }
            // dev is null when nothing is selected, when the entry is a plain text item, or when
            // the simulator mutex was already held.
            if (dev == null)
            {
                deviceToolStripComboBox.Enabled = true;
                connectToolStripButton.Enabled = true;
                DeviceUpdateTimer.Enabled = true;
                return;
            }
            // The connect starts first, then the connected item and device are recorded.
            // ShowDialog blocks until SessionConnectCompleted closes the form. The timer stays off
            // until a disconnect or a failure turns it back on.
            sessionController.ConnectAsync(dev);
            connectedDeviceItem = deviceToolStripComboBox.SelectedItem as ImageComboItem;
            deviceController.ConnectedDevice = dev;
            bar.Text = Resources.Connecting;
            bar.ShowDialog();
        }

        /// <summary>
        /// Disconnects from the device.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="e">Any additional event data.</param>
        private void Disconnect(object sender, EventArgs e)
        {
            Disconnect();
        }


        /// <summary>
        /// Kill, Close and Dispose share one try block, so a failure in any of them skips the rest
        /// without a message. The mutex and both fields are cleared regardless, which makes
        /// ConnectedToSimulator false.
        /// </summary>
        void killSimulator()
        {
            try
            {
                simulatorProcess.Kill();
                simulatorProcess.Close();
                simulatorProcess.Dispose();
            }
            catch
            { }
            if (simulatorMutex != null)
            {
                simulatorMutex.Close();
            }
            simulatorMutex = null;
            simulatorProcess = null;
        }

        /// <summary>
        /// Member order must match the order of the designer's images, because each member's
        /// numeric value is used as the image index.
        /// </summary>
        private enum StateLED
        { Blue, Gray, Green_NET, Red_NET, Yellow_NET, Green_USB, Green_NET_USER, Yellow_NET_USER, Simulator }

        /// <summary>
        /// Reconciles the combo items with the current entries without clearing the list, so
        /// existing items and the selection survive each tick. Removals run first, then in-place
        /// updates and insertions, then the selection is restored. On a first fill with entries
        /// Manage, Add, S1, D1, each inserted at the top, the list reads D1, S1, Add, Manage.
        /// </summary>
        protected void UpdatedeviceToolStripComboBox()
        {
            deviceController.RefreshDevices();


            List<Object> all = new List<object>();
            all.Add(Resources.ManageDevice);
            all.Add(Resources.AddDevice);
            foreach (object d in simulators)
            {
                if (!all.Contains(d))
                {
                    all.Add(d);
                }
            }
            foreach (Transport t in deviceController.TransportList)
            {
                foreach (Device d in t.Devices)
                {
                    all.Add(d);
                }
            }
            // Adjusted for every removal above it and every insertion at the top, so it keeps
            // pointing at the same item.
            int selectedIndex = deviceToolStripComboBox.ComboBox.SelectedIndex;
            // Walking backwards keeps RemoveAt from shifting items not yet visited. An item stays
            // if it is one of the entries itself, as the text entries are, or if its Tag equals
            // one.
            for (int i = deviceToolStripComboBox.Items.Count - 1; i >= 0; i--)
            {
                if (!all.Contains(deviceToolStripComboBox.Items[i]))
                {
                    bool itemAccounted = false;
                    foreach (object d in all)
                    {
                        if (deviceToolStripComboBox.Items[i] is ImageComboItem)
                        {
                            ImageComboItem ici = deviceToolStripComboBox.Items[i] as ImageComboItem;
                            if (d.Equals(ici.Tag))
                            {
                                itemAccounted = true;
                                break;
                            }
                        }
                    }
                    if (!itemAccounted)
                    {
                        deviceToolStripComboBox.Items.RemoveAt(i);
                        // For example, with the selection at 5, removing index 2 moves it to 4. If
                        // the selected item itself is removed, the index is left unchanged and now
                        // points at the item after it.
                        if (i < selectedIndex)
                        {
                            selectedIndex--;
                        }
                    }
                }
            }
            foreach (object d in all)
            {
                bool deviceFound = false;
                for (int i = 0; i < deviceToolStripComboBox.Items.Count; i++)
                {
                    // Reference comparison, which matches the plain text entries; continue keeps
                    // scanning the remaining items.
                    if (d == deviceToolStripComboBox.Items[i])
                    {
                        deviceFound = true;
                        continue;
                    }
                    ImageComboItem ici = deviceToolStripComboBox.Items[i] as ImageComboItem;
                    if (ici != null && d.Equals(ici.Tag))
                    {
                        deviceFound = true;
                        if (d is Device)
                        {
                            Device dd = d as Device;
                            // Only items on the TCP transport are refreshed in place. Other
                            // matched items keep the image and text they were given when first
                            // inserted.
                            if (dd.Transport.Name == "Sensor.Transport.Tcp")
                            {
                                int image;
                                switch (dd.Status)
                                {
                                    case Device.StatusType.Ok:
                                        if (dd.GuiConnected)
                                        {
                                            image = ((int)StateLED.Green_NET_USER);
                                        }
                                        else
                                        {
                                            image = ((int)StateLED.Green_NET);
                                        }
                                        break;
                                    case Device.StatusType.IP_Conflict:
                                        if (dd.GuiConnected)
                                        {
                                            image = ((int)StateLED.Yellow_NET_USER);
                                        }
                                        else
                                        {
                                            image = ((int)StateLED.Yellow_NET);
                                        }
                                        break;
                                    default:
                                        image = ((int)StateLED.Red_NET);
                                        break;
                                }
                                // The item is rebuilt only when its image or text differs, so an
                                // unchanged device is not replaced on every tick.
                                if (ici.ImageIndex != image || dd.ToString() != ici.Text)
                                {
                                    ImageComboItem newItem = new ImageComboItem(dd.ToString(), image);
                                    newItem.Tag = d;
                                    deviceToolStripComboBox.Items.RemoveAt(i);

                                    deviceToolStripComboBox.Items.Insert(i, newItem);
                                }
                            }
                        }
                    }
                }
                if (!deviceFound)
                {
                    if (d is Device)
                    {
                        Device dd = d as Device;
                        int image;
                        // A new USB device always gets Green_USB. Any other device is coloured by
                        // status: Ok gives green, IP_Conflict gives yellow and anything else gives
                        // red, with the _USER variant when GuiConnected is set.
                        if (dd.Transport.Name == "Sensor.Transport.Usb")
                        {
                            image = (int)StateLED.Green_USB;
                        }
                        else switch (dd.Status)
                            {
                                case Device.StatusType.Ok:
                                    if (dd.GuiConnected)
                                    {
                                        image = ((int)StateLED.Green_NET_USER);
                                    }
                                    else
                                    {
                                        image = ((int)StateLED.Green_NET);
                                    }
                                    break;
                                case Device.StatusType.IP_Conflict:
                                    if (dd.GuiConnected)
                                    {
                                        image = ((int)StateLED.Yellow_NET_USER);
                                    }
                                    else
                                    {
                                        image = ((int)StateLED.Yellow_NET);
                                    }
                                    break;
                                default:
                                    image = (int)StateLED.Red_NET;
                                    break;
                            }
                        ImageComboItem item = new ImageComboItem(dd.ToString(), image);
                        item.Tag = d;
                        // New entries go to the top, so a selection at 2 becomes 3.
                        deviceToolStripComboBox.Items.Insert(0, item);
                        if (selectedIndex != -1)
                        {
                            selectedIndex++;
                        }
                    }
                    else if (d is Simulator)
                    {
                        ImageComboItem item = new ImageComboItem(d.ToString(), ((int)StateLED.Simulator));
                        item.Tag = d;
                        deviceToolStripComboBox.Items.Insert(0, item);
                        if (selectedIndex != -1)
                        {
                            selectedIndex++;
                        }
                    }
                    else
                    {
                        deviceToolStripComboBox.Items.Insert(0, d);
                        if (selectedIndex != -1)
                        {
                            selectedIndex++;
                        }
                    }

                }
            }
            // While the list is dropped down, the computed index is not applied.
            if (!deviceToolStripComboBox.ComboBox.DroppedDown)
            {
                deviceToolStripComboBox.ComboBox.SelectedIndex = selectedIndex;
            }
            // Falls back to matching LastConfigDevice by display text. The loop does not stop at a
            // match, so the last match wins.
            if (deviceToolStripComboBox.SelectedIndex == -1 && LastConfigDevice != null)
            {
                foreach (Object o in deviceToolStripComboBox.Items)
                {
                    if ((o.ToString() == LastConfigDevice))
                    {
                        deviceToolStripComboBox.SelectedItem = o;
                    }
                }
            }
            // With no simulators or devices, index 0 is the add-device entry, so this selection
            // opens the add dialog through SelectedIndexChanged.
            if (deviceToolStripComboBox.SelectedIndex == -1 && deviceToolStripComboBox.Items.Count > 0)
            {
                deviceToolStripComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Connected to a SessionController, this method is executed in response to a DisconnectCompleted.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="args">Any additional event data.</param>
        protected virtual void SessionDisconnectCompleted(object sender, AsyncCompletedEventArgs args)
        {
            // Kills the simulator only if one was launched here. It then restores the disconnected
            // look, restarts refreshing and clears the connected item and device before closing
            // the progress form.
            if (simulatorProcess != null)
            {
                killSimulator();
            }
            DeviceUpdateTimer.Enabled = true;
            connectToolStripButton.Text = Resources.ConnectButtonConnect;
            connectToolStripButton.Image = Resources.connectSH;
            deviceToolStripComboBox.Enabled = true;
            connectToolStripButton.Enabled = true;
            connectedDeviceItem = null;
            deviceController.ConnectedDevice = null;

            if (bar.IsHandleCreated)
            {
                bar.Close();
            }
        }

        /// <summary>
        /// Connected to a SessionController, this method is executed in response to a ConnectCompleted.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="args">Any additional event data.</param>
        protected virtual void SessionConnectCompleted(object sender, AsyncCompletedEventArgs args)
        {
            // On failure, the same cleanup as a disconnect runs and the error text is shown.
            // ConnectCompleted is raised only on the success path below.
            if (args.Error != null)
            {
                if (simulatorProcess != null)
                {
                    killSimulator();
                }
                if (bar.IsHandleCreated)
                {
                    bar.Close();
                }
                string message = String.Format(Resources.ConnectionFailedMessageFormat, args.Error.Message);
                ErrorBox.Show(this, message);
                DeviceUpdateTimer.Enabled = true;
                deviceToolStripComboBox.Enabled = true;
                connectToolStripButton.Enabled = true;
                connectedDeviceItem = null;
                deviceController.ConnectedDevice = null;
                return;
            }

            connectToolStripButton.Text = Resources.ConnectButtonDisconnect;
            connectToolStripButton.Image = Resources.disconnectSH;


            // Raised before the progress form closes. Afterwards the list stays disabled while
            // connected, but the button is enabled so that it can disconnect.
            onConnectCompleted(new EventArgs());
            if (bar.IsHandleCreated)
            {
                bar.Close();
            }
            deviceToolStripComboBox.Enabled = false;
            connectToolStripButton.Enabled = true;
        }

        /// <summary>
        /// Fires every second while enabled; Connect turns it off, and the completion handlers turn
        /// it back on.
        /// </summary>
        private void DeviceUpdateTimer_Tick(object sender, EventArgs e)
        {
            UpdatedeviceToolStripComboBox();
        }

        /// <summary>
        /// Connected to a SessionController, this method is executed in response to a Connecting.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="e">Any additional event data.</param>
        protected virtual void SessionConnecting(object sender, EventArgs e)
        {
            // Locks the controls whenever the controller reports that a connection is starting.
            deviceToolStripComboBox.Enabled = false;
            connectToolStripButton.Enabled = false;
        }

        /// <summary>
        /// Connected to a SessionController, this method is executed in response to a Authenticate.
        /// </summary>
        /// <param name="sender">Identifies where the event originated.</param>
        /// <param name="e">Any additional event data.</param>
        protected virtual void SessionAuthenticate(object sender, EventArgs e)
        {
            // Forwards the controller's Authenticate request to the command controller.
            commandController.Authenticate();
        }

        private void deviceToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The list's refresh and the selections set below raise this event again while a
            // dialog of this handler is open; those calls leave the choice to this one.
            if (deviceToolStripComboBox.SelectedItem == null || choosingDevice)
            {
                return;
            }
            // Every selection change made below, including the list refresh, returns early from
            // this handler until the flag is cleared.
            choosingDevice = true;
            if (deviceToolStripComboBox.SelectedItem.ToString() == Resources.AddDevice)
            {
                AddNetworkDeviceForm f = new AddNetworkDeviceForm();
                f.NetworkDevices = deviceController.NetworkDevices;
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    IPAddress ipAddr = new IPAddress(f.IPAddressBytes);
                    string name;
                    if (f.DeviceName == "")
                    {
                        name = ipAddr.ToString();
                    }
                    else
                    {
                        name = f.DeviceName;
                    }
                    deviceController.NetworkDevices.Add(new Foundation.IO.NetworkDevice(ipAddr, 57005, name));
                    // Refreshed at once, so an item carrying the new name can be searched for
                    // below.
                    UpdatedeviceToolStripComboBox();
                    int selectionIndexToSet = 0;
                    // If no device has this ManualName, index 0 is selected.
                    foreach (Object o in deviceToolStripComboBox.Items)
                    {
                        ImageComboItem ici = o as ImageComboItem;
                        if (ici != null)
                        {
                            Device dev = ici.Tag as Device;
                            if (dev != null && dev.ManualName == name)
                            {
                                selectionIndexToSet = deviceToolStripComboBox.Items.IndexOf(o);
                                break;
                            }
                        }
                    }
                    deviceToolStripComboBox.SelectedIndex = selectionIndexToSet;
                }
                else
                {
                    deviceToolStripComboBox.SelectedIndex = deviceToolStripComboBox.FindStringExact(lastSelectedDevice);
                }
            }
            else if (deviceToolStripComboBox.SelectedItem.ToString() == Resources.ManageDevice)
            {

                // The manager gets both controllers; once it is closed and disposed, the selection
                // goes back to the last ordinary entry, since the manage entry is not a connection
                // target.
                NetworkDevicesManager f = new NetworkDevicesManager();
                f.DeviceController = deviceController;
                f.UnconnectedRequestController = unconnectedRequestController;
                f.ShowDialog();
                f.Dispose();
                deviceToolStripComboBox.SelectedIndex = deviceToolStripComboBox.FindStringExact(lastSelectedDevice);
            }
            // The guard is cleared before the selection is recorded. Add and manage end on a
            // restored or new entry, so that entry's text is what gets stored.
            choosingDevice = false;
            if (deviceToolStripComboBox.SelectedItem != null)
            {
                lastSelectedDevice = deviceToolStripComboBox.SelectedItem.ToString();
            }
        }

    }

}
