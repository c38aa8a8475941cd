/*
 * Keeps the TCP transport's device list in step with a user-edited collection of network devices,
 * alongside the USB and UDP transports resolved at construction. Each configured entry either
 * becomes a Hardcoded device on the TCP transport or is merged into a discovered Dynamic device
 * with a matching name or address, which is then marked Hybrid. The entry and its device point at
 * each other through their Tag properties. Assigning NetworkDevices rebuilds this mapping, and the
 * collection's Added, Removed, Edited and Cleared events then update it one entry at a time.
 * RefreshDevices asks each listed transport to rediscover its devices, at most once per second.
 */
using Foundation;
using Foundation.IO;
using Foundation.IO.Ports;
using System;
using System.Collections.Generic;
using System.Net;

namespace Sensor.IO
{
    public class DeviceController : System.ComponentModel.Component
    {
        #region startup

        public DeviceController()
        {
            // InitializeComponent creates transportManager, so it has to run before the transports
            // are loaded.
            InitializeComponent();

            transportManager.LoadConfiguredTransports();

			// load available transports
			transportList = new List<Transport>();
			
			// A transport whose lookup throws is left out of transportList, and its field stays
			// null.
			try
			{
				usbTransport = transportManager.TransportWithName("Sensor.Transport.Usb");
				transportList.Add(usbTransport);
			}
            catch { }

			// If the TCP lookup throws, tcpTransport stays null and readNetworkDevices returns at
			// once, so no configured network devices are mapped.
			try
			{
                tcpTransport = transportManager.TransportWithName("Sensor.Transport.Tcp");
				transportList.Add(tcpTransport);
			}
            catch { }

			try
			{
				// The UDP transport is kept only in its field and exposed through UdpTransport; it
				// is not put in transportList, so RefreshDevices does not refresh it.
				udpTransport = transportManager.TransportWithName("Sensor.Transport.Udp");
			}
            catch { }
        }

        public DeviceController(System.ComponentModel.IContainer container)
            : this()
        {
            // Registering with the container lets the container's disposal also dispose this
            // controller.
            container.Add(this);
                     
        }
        #endregion startup

        #region public members
        public NetworkDeviceCollection NetworkDevices
        {
            get { return networkDevices; }
            // The handlers are detached from the old collection before the swap, so its events no
            // longer change the TCP device list. The mapping is rebuilt before the handlers are
            // attached to the new collection. Setting null removes all Hardcoded devices and turns
            // Hybrid ones back into Dynamic, leaving nothing mapped.
            set
            {
                if (networkDevices != null)
                {
                    networkDevices.Removed -= networkDevices_Removed;
                    networkDevices.Added -= networkDevices_Added;
                    networkDevices.Cleared -= networkDevices_Cleared;
                    networkDevices.Edited -= networkDevices_Edited;
                }
                networkDevices = value;
                readNetworkDevices();
                if (networkDevices != null)
                {
                    networkDevices.Removed += networkDevices_Removed;
                    networkDevices.Added += networkDevices_Added;
                    networkDevices.Cleared += networkDevices_Cleared;
                    networkDevices.Edited += networkDevices_Edited;
                }
            }
        }

        public Transport TcpTransport
        {
            get { return tcpTransport; }
        }

        public Transport UsbTransport
        {
            get { return usbTransport; }
        }

        public Transport UdpTransport
        {
            get { return udpTransport; }
        }

        public List<Transport> TransportList
        {
            get { return transportList;  }
        }

        public Device ConnectedDevice
        {
            get { return connectedDevice;  }
            set { connectedDevice = value; }
        }

        #endregion public members
        #region protected members

        /// <summary>
        /// Rebuilds the mapping from scratch: it first undoes every earlier mapping on the TCP
        /// transport, then maps each entry of networkDevices again through addDevice.
        /// </summary>
        void readNetworkDevices()
        {
            if (tcpTransport == null)
                return;

            // Hardcoded devices exist only because of configured entries, so they are dropped.
            // Merged (Hybrid) devices are kept but reverted to Dynamic so that addDevice can match
            // them again.
            tcpTransport.RemoveDevices(Device.DeviceType.Hardcoded);
            foreach (Device hybridDevice in tcpTransport.Devices)
            {
                if (hybridDevice.Type == Device.DeviceType.Hybrid)
                    hybrid2dynamic(hybridDevice);
            }

            if (networkDevices == null)
                return;

            foreach (NetworkDevice networkDevice in networkDevices)
            {
                // Clearing the tags first means that entries skipped by addDevice (no address or
                // no hostname) end up with no linked device, so the Removed and Edited handlers
                // ignore them.
                networkDevice.Tag = null;
            }

            // The entries are copied to an array and added from last to first. When two entries
            // could match the same Dynamic device, the later entry in the collection takes it,
            // because the device is Hybrid by the time the earlier entry is tried.
            NetworkDevice[] networkDevicesArray = new NetworkDevice[networkDevices.Count];
            networkDevices.CopyTo(networkDevicesArray, 0);
            for (int idx = networkDevices.Count - 1; idx >= 0; idx--)
            {
                addDevice(networkDevicesArray[idx]);
            }
        }

        /// <summary>
        /// Maps one configured entry onto the TCP transport. It either merges the entry into the
        /// first matching Dynamic device or adds a new Hardcoded device, then links the entry and
        /// the device through their Tags.
        /// </summary>
        void addDevice(NetworkDevice networkDevice)
        {
            if (networkDevice.IpAddress == null || networkDevice.Hostname == null)
                return;

            string deviceID;
            if (networkDevice.IpAddress.Equals(IPAddress.Any))
                deviceID = networkDevice.Hostname + ":" + networkDevice.Port;
            else
                deviceID = networkDevice.IpAddress.ToString() + ":" + networkDevice.Port;

            // The new device is only a candidate and is discarded when a Dynamic device matches.
            Device device = new Device(tcpTransport, deviceID, deviceID, networkDevice.Hostname, Device.DeviceType.Hardcoded);
            bool added = false;
            foreach (Device dynamicDevice in tcpTransport.Devices)
            {
                if (dynamicDevice.Type == Device.DeviceType.Dynamic)
                {
                    // A Dynamic device matches when its Name equals the candidate's non-empty
                    // Name, or when the connection parameters are equal.
                    if ( (dynamicDevice.Name == device.Name && device.Name != "") || dynamicDevice.ConnectionParameters == device.ConnectionParameters)
                    {
                        if ((dynamicDevice.Name == device.Name && device.Name != "" && dynamicDevice.ConnectionParameters != device.ConnectionParameters
                             && device.ConnectionParameters.Split(new char[] { ':' })[0] != device.Name))
                            continue;
                        // The discovered device becomes Hybrid and takes the configured name and
                        // parameters as its manual values. device is switched to it, so the Tags
                        // below link the entry with the existing device instead of the candidate.
                        added = true;
                        dynamicDevice.Type = Device.DeviceType.Hybrid;
                        dynamicDevice.ManualName = device.Name;
                        dynamicDevice.ManualConnectionParameters = device.ConnectionParameters;
                        device = dynamicDevice;
                        break;
                    }
                }
            }

            if (!added)
            {
                // Without a match, the candidate is added as a Hardcoded device.
                tcpTransport.Devices.Add(device);
            }
            networkDevice.Tag = device;
            device.Tag = networkDevice;
        }

        /// <summary>
        /// An entry with no linked device was never mapped, so there is nothing to undo.
        /// </summary>
        void networkDevices_Removed(object sender, NetworkDeviceEventArgs e)
        {
            Device device = e.NetworkDevice.Tag as Device;
            if (device == null)
                return;

            // Hardcoded devices are removed outright. A Hybrid device is removed only when another
            // device in the list has the same GUID; otherwise it stays as the discovered device
            // and reverts to Dynamic.
            if (device.Type == Device.DeviceType.Hardcoded)
            {
                tcpTransport.Devices.Remove(device);
            }
            if (device.Type == Device.DeviceType.Hybrid)
            {
                bool hybridDeviceDoubled = false;
                foreach (Device hybridDevice in tcpTransport.Devices)
                {
                    if (hybridDevice.GUID == device.GUID && hybridDevice != device)
                    {
                        hybridDeviceDoubled = true;
                        break;
                    }
                }
                if (hybridDeviceDoubled)
                {
                    tcpTransport.Devices.Remove(device);
                }
                else
                    hybrid2dynamic(device);
            }
        }

        void networkDevices_Added(object sender, NetworkDeviceEventArgs e)
        {
            addDevice(e.NetworkDevice);
        }

        /// <summary>
        /// Rebuilds the whole mapping; for an emptied collection, this removes every Hardcoded
        /// device and reverts every Hybrid one.
        /// </summary>
        void networkDevices_Cleared(object sender, EventArgs e)
        {
            readNetworkDevices();
        }

        /// <summary>
        /// Updates the device linked to an edited entry, and re-links the entry when the edit
        /// changes which device it should map to.
        /// </summary>
        void networkDevices_Edited(object sender, NetworkDeviceEventArgs e)
        {
            NetworkDevice networkDevice = e.NetworkDevice;
            Device device = e.NetworkDevice.Tag as Device;

            if (device == null || networkDevice.IpAddress == null)
                return;

            // Uses the same host:port rule as addDevice.
            string deviceID;
            if (networkDevice.IpAddress.Equals(IPAddress.Any))
                deviceID = networkDevice.Hostname + ":" + networkDevice.Port;
            else
                deviceID = networkDevice.IpAddress.ToString() + ":" + networkDevice.Port;

            // A Hybrid device whose manual parameters no longer equal the new ID is released back
            // to Dynamic, and the entry is mapped again from scratch.
            if (device.Type == Device.DeviceType.Hybrid && device.ManualConnectionParameters != deviceID)
            {
                hybrid2dynamic(device);
                addDevice(networkDevice);
                return;
            }

            // Otherwise, the edited entry may now match a Dynamic device under the same rules as
            // addDevice. On a match, that device becomes Hybrid and is linked with the entry, and
            // the previously linked device is removed from the transport.
            foreach (Device dynamicDevice in tcpTransport.Devices)
            {
                if (dynamicDevice.Type == Device.DeviceType.Dynamic)
                {
                    if ((dynamicDevice.Name == networkDevice.Hostname && networkDevice.Hostname != "") || dynamicDevice.ConnectionParameters == deviceID)
                    {
                        if ((dynamicDevice.Name == networkDevice.Hostname && networkDevice.Hostname != "" && dynamicDevice.ConnectionParameters != deviceID
                             && deviceID.Split(new char[] { ':' })[0] != networkDevice.Hostname))
                            continue;
                        dynamicDevice.Type = Device.DeviceType.Hybrid;
                        dynamicDevice.ManualName = networkDevice.Hostname;
                        dynamicDevice.ManualConnectionParameters = deviceID;
                        networkDevice.Tag = dynamicDevice;
                        dynamicDevice.Tag = networkDevice;
                        tcpTransport.Devices.Remove(device);
                        return;
                    }
                }
            }

            if (device.Type == Device.DeviceType.Hardcoded && //device until now ..
                device.ManualName != networkDevice.Hostname && // .. hostname changed ..
                device.ManualConnectionParameters == device.ManualName + ":" + networkDevice.Port) //.. device is not yet edited.
            {
                // The reset clears the status and the discovered values, so nothing found under
                // the old hostname is kept on the device.
                device.Status = Device.StatusType.Unavailable;
                device.DynamicName = "";
                device.DynamicConnectionParameters = "";
                device.NoAuthUserLevel = 0;
                device.GuiConnected = false;
            }
           
            // In the remaining cases, the linked device keeps its identity and only takes the new
            // ID, parameters and hostname.
            device.DeviceID = deviceID;
            device.ManualConnectionParameters = deviceID;
            device.ManualName = networkDevice.Hostname;
            
        }

        /// <summary>
        /// Reverts a device to Dynamic and drops its manual values and its link to an entry; the
        /// entry's own Tag is not cleared here.
        /// </summary>
        void hybrid2dynamic(Device device)
        {
            device.Type = Device.DeviceType.Dynamic;
            device.ManualName = "";
            device.ManualConnectionParameters = "";
            device.Tag = null;
        }

        #endregion protected members

        #region members

        /// <summary>
        /// A call within one second of the last accepted one returns without doing anything. For
        /// example, calls at 0.0 s and 0.4 s refresh once, and a call at 1.2 s refreshes again.
        /// lastRefresh starts at DateTime's default, so the first call always goes through.
        /// </summary>
        public void RefreshDevices()
        {
            if (DateTime.Now - lastRefresh < new TimeSpan(0, 0, 1))
                return;
            lastRefresh = DateTime.Now;

            foreach (Transport trans in transportList)
            {
                trans.RefreshDevices();
            }
        }

        #endregion members
 
        #region fields
        /// <summary>
        /// Holds the transports that RefreshDevices walks: those of the USB and TCP lookups that
        /// succeeded.
        /// </summary>
        List<Transport> transportList;
        Transport tcpTransport, usbTransport, udpTransport;
        /// <summary>
        /// The collection whose entries are mirrored onto the TCP transport; it is null until
        /// NetworkDevices is set.
        /// </summary>
        NetworkDeviceCollection networkDevices;
        DateTime lastRefresh = new DateTime();
        Device connectedDevice = null;
        #endregion fields
       
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Foundation.IO.Ports.TransportCollection transportCollection1 = new Foundation.IO.Ports.TransportCollection();
            this.transportManager = new Foundation.IO.Ports.TransportManager(this.components);
            this.transportManager.AvailableTransports = transportCollection1;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes transportManager, which InitializeComponent
            // created inside it.
            if (disposing && components != null) 
                components.Dispose();
            
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private TransportManager transportManager;
    }
}
