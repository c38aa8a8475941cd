using System;

namespace Foundation.IO
    {
    /// <summary>
    /// Event arguments for <see cref="NetworkDeviceCollection">network device collection</see> events.
    /// </summary>
    public class NetworkDeviceEventArgs : EventArgs
        {
        /// <summary>
        /// Initializes a new instance of <see cref="NetworkDeviceEventArgs"/>.
        /// <para>
        /// Doesn't initialize any of its properties.
        /// </para>
        /// </summary>
        public NetworkDeviceEventArgs()
        : base()
            {
            }

        /// <summary>
        /// Initializes a new instance of <see cref="NetworkDeviceEventArgs"/>
        /// using the specified network device.
        /// </summary>
        /// <param name="networkdevice">The network device.</param>
        public NetworkDeviceEventArgs(NetworkDevice networkdevice)
        : base()
            {
            // The device is stored as given; a null device is accepted.
            this.networkdevice=networkdevice;
            }


        /// <summary>
        /// The network device for the related event.
        /// </summary>
        public NetworkDevice NetworkDevice
            {
            get {
                return networkdevice;
                }
            }

        /// <summary>
        /// Provides a new instance that specifies no values for any properties.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="NetworkDeviceEventArgs"/>.
        /// </returns>
        public static NetworkDeviceEventArgs Empty
            {
            // A fresh instance is created on each access, so any two Empty values are distinct
            // objects.
            get { return new NetworkDeviceEventArgs();  }
            }

        private NetworkDevice   networkdevice;
        };
    }
