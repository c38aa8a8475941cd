using System.Net;

namespace Foundation.IO
    {
    /// <summary>
    /// Represents a network device
    /// </summary>
    public class NetworkDevice
        {
        /// <summary>
        /// Initializes a new instance of the NetworkDevice class.
        /// </summary>
        /// <param name="ipaddress">The ip address of the network device.</param>
        /// <param name="port">The port of the network device.</param>
        /// <param name="hostname">The hostname for this network device.</param>
        public NetworkDevice(IPAddress ipaddress, int port, string hostname)
            {
            // The values are stored as given, without validation; ToString needs a non-null
            // ipaddress.
            this.ipaddress  = ipaddress;
            this.port       = port;
            this.hostname   = hostname;
            }


        /// <summary>
        /// This event is triggered when a <see cref="NetworkDevice">network
        /// device</see> in the collection is edited (changed some properties).
        /// </summary>
        public event System.EventHandler<System.EventArgs> Edited;

        /// <summary>
        /// Raises the <see cref="NetworkDevice.Edited">OnEdited</see> event.
        /// </summary>
        /// <param name="eventArgs">Arguments of the event being raised.</param>
        protected void OnEdited(System.EventArgs eventArgs)
            {
            if (Edited != null) Edited(this, eventArgs);
            }


        /// <summary>
        /// Gets or sets the ip address of the network device.
        /// </summary>
        public IPAddress IpAddress
            {
            get { return ipaddress; }

            // Edited fires only on a real change; IPAddress compares with != by reference, so an
            // equal address in a new object still counts as a change.
            set { if (ipaddress!=value)
                    {
                    ipaddress = value;
                    OnEdited( new System.EventArgs() );
                    }
                }
            }

        /// <summary>
        /// Gets or sets the port of the network device.
        /// </summary>
        public int Port
            {
            get { return port; }

            set { if (port!=value)
                    {
                    port = value;
                    OnEdited( new System.EventArgs() );
                    }
                }
            }

        /// <summary>
        /// Gets or sets the hostname of the network device.
        /// </summary>
        public string Hostname
            {
            get { return hostname; }

            set { if (hostname!=value)
                    {
                    hostname = value;
                    OnEdited( new System.EventArgs() );
                    }
                }
            }

        /// <summary>
        /// Gets or sets a custom tag object, can be used to do whatever.
        /// </summary>
        public object Tag
            {
            get { return tag; }

            // Tag changes do not raise Edited.
            set { tag = value; }
            }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
            {
            if (string.IsNullOrEmpty(hostname))
                return ipaddress.ToString()+":"+port;
            else
                return ipaddress.ToString()+":"+port+"|"+hostname;
            }


        /// <summary>the ip address</summary>
        private IPAddress   ipaddress;
        /// <summary>the port</summary>
        private int         port;
        /// <summary>the hostname</summary>
        private string      hostname;

        /// <summary>A custom tag object, can be used to do whatever.</summary>
        private object      tag;
        }
    }
