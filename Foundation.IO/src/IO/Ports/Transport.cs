using Foundation.Collections;
using Foundation.Diagnostics;
using System;
using System.Collections.Generic;

using System.Diagnostics;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Provides a base abstraction for general I/O media such as ports and mediums. 
    /// </summary>
    /// <remarks>
    /// Provides methods to enumerates all known devices and to create channels
    /// to devices. This class is abstract and requires abstract members to be
    /// implemented by it's subclasses.
    /// </remarks>
    public abstract class Transport : IDisposable
    {

        private bool disposed;

        private string name;

        private string friendlyName;

        private string defaultConnectionParameters;

        private readonly IObservableCollection<Device> devices;

        private Exception error;

        /// <summary>
        /// Creates a device channel to the device with the specified connection parameters.
        /// </summary>
        /// <param name="device">The device containing the connection details.</param>
        /// <returns>The channel to the device.</returns>
        public abstract Channel CreateChannelTo(Device device);

        /// <summary>
        /// Refreshes the devices discovered by this transport. The devices
        /// available can be accessed through the <see cref="Transport.Devices"/> property.
        /// </summary>
        public abstract void RefreshDevices();

        /// <summary>
        /// Initializes a new instance of the <see cref="Transport"/> class.
        /// </summary>
        protected Transport(string friendlyName, string initialDefaultConnectionParameters)
        {
            // The name defaults to the full type name; the manager replaces it when the
            // configuration supplies a non-empty name.
            this.name = GetType().FullName;
            this.friendlyName = friendlyName;
            this.disposed = false;
            defaultConnectionParameters = initialDefaultConnectionParameters;
            devices = new ObservableCollection<Device>(new List<Device>());
        }

        public Exception Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// Gets the devices discovered by this transport.
        /// </summary>
        /// <value>The devices.</value>
        public IObservableCollection<Device> Devices
        {
            get { return devices; }
        }

        /// <summary>
        /// Gets or sets the transport name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        public string DefaultConnectionParameters
        {
            get { return defaultConnectionParameters; }
            set { defaultConnectionParameters = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the object has been disposed.
        /// </summary>
        /// <value><c>true</c> if this transport has been disposed; otherwise, <c>false</c>.</value>
        protected Boolean IsDisposed
        {
            get { return disposed; }
        }


        public void RemoveDevices(Device.DeviceType type)
        {
            // Matches are collected first and removed afterwards, because removing items while
            // enumerating Devices would invalidate the enumerator.
            List<Device> list = new List<Device>();

            foreach (Device d in Devices)
                if (d.Type == type) list.Add(d);

            foreach (Device d in list)
                Devices.Remove(d);
        }

        public void RemoveDevices(TimeSpan timeout)
        {
            List<Device> list = new List<Device>();

            foreach (Device d in Devices)
            {
                // The age is computed in local time, matching the DateTime.Now default for
                // LastSeen in Device.
                if ((DateTime.Now - d.LastSeen) > timeout)
                {
                    // Stale dynamic devices are removed. Stale hybrid devices are kept but reduced
                    // to manual, and their discovered data is dropped. Manual devices and devices
                    // of type none are never touched.
                    switch (d.Type)
                    {
                        case Device.DeviceType.dynamic:
                            list.Add(d);
                            break;
                        case Device.DeviceType.hybrid:
                            d.Type = Device.DeviceType.manual;
                            d.DynamicName = "";
                            d.DynamicConnectionParameters = "";
                            d.GUID = Device.BroadcastGUID;
                            d.Status = Device.StatusType.offline;
                            d.GuiConnected = false;
                            break;
                    }
                }
            }

            foreach (Device d in list)
                Devices.Remove(d);
        }

        #region IDisposable Members
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            // Both branches end in Dispose(bool), which returns early once the transport is
            // disposed, so repeated calls do nothing.
            if (!this.IsDisposed)
                Dispose(true);
            else
                Dispose(false);
        }

        /// <summary>
        /// Disposes the transport and it's managed resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> if the disposing occured by invoking Dispose, otherwise if is set to <c>false</c>.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed) return;

            // Channels are closed before the list is cleared, so no device still holds an open
            // channel after disposal.
            foreach (Device device in Devices)
            {
                device.Close();
            }
            devices.Clear();
            disposed = true;
        }

        #endregion IDisposable Members

        #region Overridden Members
        /// <summary>
        /// Returns the name of the Transport type.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("[Transport Type={0} Name={1} FriendlyName={2}]",
                this.GetType(), name, friendlyName);
        }
        #endregion Overridden Members

        // Provides tracing support for transport writes.
        // 1 indicates a write has taken place
        public static void TraceWrite(byte[] buffer, int offset, int count)
        {
            // The arguments are validated even when tracing is off.
            StreamUtilities.CheckReadWriteArguments(buffer, offset, count);
            // Formatting the payload is skipped unless Information-level tracing is enabled and
            // there is data to show.
            if (TransportTrace.Source.Switch != null && count > 0 &&
                (TransportTrace.Source.Switch.ShouldTrace(TraceEventType.Information)))
            {
                string msg = string.Format("Out: {0:D} Bytes: {1}", count, RawDataFormatter.Format(buffer, offset, count));
                TransportTrace.Source.TraceEvent(TraceEventType.Information, (int)TransportTrace.SourceEvent.Write, msg);
            }
        }
        //
        // Provides tracing support for transport reads.
        // 2 indicates a read has taken place
        public static void TraceRead(byte[] buffer, int offset, int count)
        {
            StreamUtilities.CheckReadWriteArguments(buffer, offset, count);
            if (TransportTrace.Source.Switch != null && count > 0 &&
                (TransportTrace.Source.Switch.ShouldTrace(TraceEventType.Information)))
            {
                string msg = string.Format("In: {0:D} Bytes: {1}", count, RawDataFormatter.Format(buffer, offset, count));
                TransportTrace.Source.TraceEvent(TraceEventType.Information, (int)TransportTrace.SourceEvent.Read, msg);
            }
        }

        // Provides tracing support for transports getting opened.
        // 3 Indicates a transport has been opened
        public static void TraceOpen(string message)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Information, (int)TransportTrace.SourceEvent.Open, message);
        }

        // Provides tracing support for transports getting closed.
        // 4 Indicates a transport has been closed
        public static void TraceClose(string message)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Information, (int)TransportTrace.SourceEvent.Close, message);
        }

        // Provides tracing support for transports failing to be opened.
        // 5 indicates Open failed
        // The remaining characters will be the exception text.
        public static void TraceOpenFailed(Exception error)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Critical, (int)TransportTrace.SourceEvent.OpenFailed, "Open failed: {0}", error);
        }

        // Provides tracing support for transports failing to be closed.
        // 6 indicates Close failed
        // The remaining characters will be the exception text.
        public static void TraceCloseFailed(Exception error)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Critical, (int)TransportTrace.SourceEvent.CloseFailed, "Close failed: {0}", error);
        }

        // Provides tracing support for transports failing to be written too.
        // 7 indicates Write failed
        // The remaining characters will be the exception text.
        public static void TraceWriteFailed(Exception error)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Critical, (int)TransportTrace.SourceEvent.WriteFailed, "Write failed: {0}", error);
        }

        // Provides tracing support for when transports attempting write data.
        // 8 indicates attemping to write
        public static void TraceWriteAttempt(int count, int timeout)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Verbose, (int)TransportTrace.SourceEvent.WriteAttempt, "Attempting write: Count: {0} Timeout: {1}", count, timeout);
        }

        // Read attempts are not traced.
        public static void TraceReadAttempt(int count, int timeout)
        {
        }
        // Provides tracing support for transports failing to be read too.
        // 10 indicates Read failed
        // The remaining characters will be the exception text.
        public static void TraceReadFailed(Exception error)
        {
            TransportTrace.Source.TraceEvent(TraceEventType.Critical, (int)TransportTrace.SourceEvent.ReadFailed, "Read failed: {0}", error);
        }

        /// <summary>
        /// Searches for a device with the given name.
        /// </summary>
        /// <param name="name">Name of the device.</param>
        public Device DeviceWithName(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            Device result = null;
            foreach (Device device in Devices)
            {
                // The comparison uses the combined Name, so a device that has both names is found
                // only by "manual (dynamic)". The first match wins, and the result is null when
                // nothing matches.
                if (name.Equals(device.Name))
                {
                    result = device;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Searches for a device with the specified deviceID.
        /// </summary>
        /// <param name="deviceID">The deviceID to look for.</param>
        public Device DeviceDeviceWithID(string deviceID)
        {
            if (deviceID == null) throw new ArgumentNullException("deviceID");
            Device result = null;
            foreach (Device device in Devices)
            {
                // This is a case-sensitive ordinal comparison. The first match wins, and the
                // result is null when nothing matches.
                if (deviceID.Equals(device.DeviceID))
                {
                    result = device;
                    break;
                }
            }
            return result;
        }
    }
}
