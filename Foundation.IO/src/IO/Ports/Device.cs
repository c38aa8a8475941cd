using System;
using System.Net;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Provides information about a transport device including available connection specifications and ways to create channels for data exchange with devices.
    /// </summary>
    public class Device : IDisposable
    {
        /// <summary>
        /// The default GUID for devices without a known identifier.
        /// </summary>
        public static readonly long BroadcastGUID = -1;

        /// <summary>
        /// The type decides which of the manual or dynamic fields Name and ConnectionParameters
        /// read and write.
        /// </summary>
        public enum DeviceType
        {
            none, manual, dynamic, hybrid,
            Manual = manual, Nonmanual = dynamic, Bothmatch = hybrid,
            Hardcoded = manual, Dynamic = dynamic, Hybrid = hybrid,
            Unknown = none, Broadcast = none, NetworkDevice = manual, NetworkAddress = dynamic,
            Ethernet = dynamic, Ethernet_Manual = hybrid, CognitiveEngine = hybrid
        }

        public enum StatusType
        {
            unknown,
            online,
            offline,
            onlineButUnreachable,
            Online = online, Offline = offline, OtherInterface = onlineButUnreachable,
            Unavailable = offline,
            Unknown = unknown, Ok = online, Available = online,
            IP_Conflict = onlineButUnreachable, RightServerWrongCredentials = onlineButUnreachable
        }

        /// <summary>
        /// Each device keeps separate manual and dynamic values, and Name combines the two.
        /// </summary>
        private string manualName, dynamicName;
        private string manualConnectionParameters, dynamicConnectionParameters;
        private long guid;
        private string deviceID;
        private DateTime lastSeen;
        private DeviceType type;
        private readonly Transport transport;
        private Channel channel;
        private object tag;
        private Boolean flag;
        private Boolean guiConnected;
        private int noAuthUserLevel;
        private IPAddress interfaceAddress;
        private StatusType status;

        /// <summary>
        /// Occurs when the device is opened and there's a channel available.
        /// </summary>
        public event EventHandler Opened;

        /// <summary>
        /// Occurs when the s is closed and the channel is torn apart.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in I/O system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        public Device(Transport transport, string deviceID, string connectionParameters)
            : this(transport, deviceID, connectionParameters, deviceID)
        {
        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name)
            : this(transport, deviceID, connectionParameters, name, DeviceType.none, BroadcastGUID, DateTime.Now, StatusType.unknown, 0, false)
        {
        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in I/O system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type) :
            this(transport, deviceID, connectionParameters, name, type, BroadcastGUID, DateTime.Now, StatusType.unknown, 0, false)
        {

        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type, Int64 guid, DateTime lastseen)
            : this(transport, deviceID, connectionParameters, name, type, guid, lastseen, StatusType.unknown)
        {

        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type, Int64 guid, DateTime lastseen, StatusType status) :
            this(transport, deviceID, connectionParameters, name, type, guid, lastseen, status, 0, false)
        {

        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type, Int64 guid, DateTime lastseen, StatusType status, Int32 noAuthUserLevel, Boolean guiconnected) :
            this(transport, deviceID, connectionParameters, name, type, guid, lastseen, status, noAuthUserLevel, guiconnected, "")
        {

        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type, Int64 guid, DateTime lastseen, StatusType status, Int32 noAuthUserLevel, Boolean guiconnected, string name2) :
            this(transport, deviceID, connectionParameters, name, type, guid, lastseen, status, noAuthUserLevel, guiconnected, name2, null)
        {
        }

        /// <summary>
        /// Creates a device descriptior using the specified transport.
        /// </summary>
        /// <param name="transport">The transport which can open a channel to this device.</param>
        /// <param name="deviceID">The adress of this device as used in i/o system.</param>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="name">The name assigned to the device.</param>
        public Device(Transport transport, string deviceID, string connectionParameters, string name, DeviceType type, Int64 guid, DateTime lastseen, StatusType status, Int32 noAuthUserLevel, Boolean guiconnected, string name2, IPAddress interfaceIPAddress)
        {
            // The transport is the only required argument. Every shorter constructor ends here,
            // with defaults of type none, BroadcastGUID, the current local time, status unknown,
            // level 0 and not GUI-connected.
            if (transport == null) throw new ArgumentNullException("transport");
            // Type must be set before ConnectionParameters and Name, because their setters pick
            // the manual or dynamic field by type. Moving this line later would send both values
            // into the manual fields.
            this.type = type;
            this.deviceID = deviceID;
            ConnectionParameters = connectionParameters;
            this.transport = transport;
            Name = name;
            channel = null;
            this.guid = guid;
            this.lastSeen = lastseen;
            this.status = status;
            this.noAuthUserLevel = noAuthUserLevel;
            this.guiConnected = guiconnected;
            this.interfaceAddress = interfaceIPAddress;
        }

        #region Properties

        /// <summary>
        /// Gets or sets to name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string Name
        {
            get
            {
                // Equal names, including both null, yield a single name. Otherwise a missing part
                // is dropped. For example, manual "Pump" and dynamic "pump-01" give "Pump
                // (pump-01)".
                if (manualName == dynamicName)
                {
                    return manualName;
                }
                else
                {
                    if (string.IsNullOrEmpty(manualName))
                        return dynamicName;
                    if (string.IsNullOrEmpty(dynamicName))
                        return manualName;

                    return manualName + " (" + dynamicName + ")";
                }
            }
            set
            {
                // Only dynamic devices write the dynamic name. Hybrid and none write the manual
                // name, so setting Name never changes the dynamic part of a hybrid device.
                switch (type)
                {
                    case DeviceType.manual:
                        manualName = value;
                        break;
                    case DeviceType.dynamic:
                        dynamicName = value;
                        break;
                    case DeviceType.hybrid:
                        manualName = value;
                        break;
                    default:
                        manualName = value;
                        break;
                }
            }
        }

        public string ManualName
        {
            get { return manualName; }
            set { manualName = value; }
        }

        public string DynamicName
        {
            get { return dynamicName; }
            set { dynamicName = value; }
        }
        /// <summary>
        /// Gets or sets the connection parameters for this device.
        /// </summary>
        /// <value>The connection parameters.</value>
        public string ConnectionParameters
        {
            get
            {
                // A hybrid device reads the dynamic parameters here, while the setter below writes
                // the manual ones.
                switch (type)
                {
                    case DeviceType.manual:
                        return manualConnectionParameters;
                    case DeviceType.dynamic:
                        return dynamicConnectionParameters;
                    case DeviceType.hybrid:
                        return dynamicConnectionParameters;
                    default:
                        return manualConnectionParameters;
                }
            }
            set
            {
                switch (type)
                {
                    case DeviceType.manual:
                        manualConnectionParameters = value;
                        break;
                    case DeviceType.dynamic:
                        dynamicConnectionParameters = value;
                        break;
                    case DeviceType.hybrid:
                        manualConnectionParameters = value;
                        break;
                    default:
                        manualConnectionParameters = value;
                        break;
                }
            }
        }

        public string ManualConnectionParameters
        {
            get { return manualConnectionParameters; }
            set { manualConnectionParameters = value; }
        }

        public string DynamicConnectionParameters
        {
            get { return dynamicConnectionParameters; }
            set { dynamicConnectionParameters = value; }
        }

        public string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }

        public Int64 GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        public DateTime LastSeen
        {
            get { return lastSeen; }
            set { lastSeen = value; }
        }

        public DeviceType Type
        {
            get { return type; }
            set { type = value; }
        }

        public StatusType Status
        {
            get { return status; }
            set { status = value; }
        }

        public Boolean Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        public Boolean GuiConnected
        {
            get { return guiConnected; }
            set { guiConnected = value; }
        }

        public Int32 NoAuthUserLevel
        {
            get { return noAuthUserLevel; }
            set { noAuthUserLevel = value; }
        }

        /// <summary>
        /// Gets the transport through which connections to this device can be created.
        /// </summary>
        /// <value>The transport.</value>
        public Transport Transport
        {
            get { return transport; }
        }

        /// <summary>
        /// Gets the channel to communicate with the device.
        /// </summary>
        /// <value>The channel.</value>
        public Channel Channel
        {
            get { return channel; }
        }

        /// <summary>
        /// Gets or sets a user object referenced by this device object.
        /// </summary>
        /// <value>The user object.</value>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Gets or sets information on which network interface this device was
        /// discovered on.
        /// </summary>
        /// <value>The interface address.</value>
        public IPAddress InterfaceAddress
        {
            get { return interfaceAddress; }
            set { interfaceAddress = value; }
        }
        #endregion Properties

        /// <summary>
        /// Gets a value indicating whether the s is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        public bool IsOpen
        {
            // A device counts as open exactly while it holds a channel.
            get { return Channel != null; }
        }

        /// <summary>
        /// Opens the transport channel to the device instance using <see cref="Transport.CreateChannelTo"/> .
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///  Thrown if the s is already opened.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///  Thrown if the transport does not support opening devices.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown if the device could not be opened. </exception>
        /// <exception cref="ArgumentException">Thrown if the device could not be located with this instance ID. </exception>
        /// <exception cref="ArgumentException">Thrown if the device Name is unrecognized by this DeviceProvider.</exception>
        /// <exception cref="ArgumentException">Thrown if the device connection information is invalid or unavailable.</exception>
        public Channel Open()
        {
            // A device holds at most one channel, so a second Open before Close throws.
            if (IsOpen) throw new InvalidOperationException();
            // If CreateChannelTo throws, the channel stays null and Opened is not raised.
            channel = transport.CreateChannelTo(this);
            OnOpened(EventArgs.Empty);

            return Channel;
        }

        /// <summary>
        /// Raises the <see cref="Opened"/> event.
        /// </summary>
        protected virtual void OnOpened(EventArgs args)
        {
            if (Opened != null) Opened(this, EventArgs.Empty);
        }

        /// <summary>
        /// Close the device if it's open. All channels are closed automatically.
        /// </summary>
        public void Close()
        {
            // Closing the channel calls back into ChannelClosed, which clears the channel and
            // raises Closed. On a device that is already closed this does nothing.
            if (Channel != null) Channel.Close();
        }

        /// <summary>
        /// Notifies the device that the specified channels has been closed. Do not
        /// use this method within programs, it is used by channels.
        /// </summary>
        /// <param name="deviceChannel">The device channel.</param>
        internal void ChannelClosed(Channel deviceChannel)
        {
            if (channel == null) throw new ArgumentNullException("deviceChannel");
            // Only the channel that Open assigned can clear the device state; any other channel is
            // rejected.
            if (channel != deviceChannel) throw new ArgumentException(Properties.Resources.DeviceChannelMismatch, "deviceChannel");
            channel = null;
            OnClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="Closed"/> event.
        /// </summary>
        protected virtual void OnClosed(EventArgs args)
        {
            if (Closed != null) Closed(this, EventArgs.Empty);
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            // Dispose only closes the channel, so the device can still be opened again afterwards.
            Close();
        }

        #endregion IDisposable Members

        #region Overridden Members

        /// <summary>
        /// Returns the device name.
        /// </summary>
        /// <returns>The device name.</returns>
        public override string ToString()
        {
            // Without a name, the device falls back to the connection parameters before the first
            // ':'. For example, "COM3:9600" gives "COM3".
            if (string.IsNullOrEmpty(this.Name))
                return ConnectionParameters.Split(':')[0];

            return this.Name;
        }
        #endregion Overridden Members
    }
}
