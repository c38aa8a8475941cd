using System.Text.RegularExpressions;

using Foundation.Properties;


namespace Foundation.IO
    {
    /// <summary>
    /// Parses and contains the configuration for a client connection.
    /// </summary>
    public class ClientConfiguration
        {
        /// <summary>
        /// Parses a <paramref name="deviceAddress">device address</paramref>
        /// and stores it in an instance of ClientConfiguration.
        /// </summary>
        /// <param name="deviceAddress">The device address.</param>
        public ClientConfiguration(string deviceAddress)
            {
            if (deviceAddress == null) throw new System.ArgumentNullException("deviceAddress");

            // The greedy "(.+)" takes everything up to the last colon, so "a:b:80" gives the
            // server "a:b" and the port 80.
            Regex r = new Regex(AddressPattern);
            Match m = r.Match(deviceAddress);

            if (!m.Success)
                {
                throw new System.ArgumentException(Resources.InvalidDeviceAddress, "deviceAddress");
                }

            GroupCollection groups = m.Groups;

            this.server = groups[1].Value;
            // The digits have already been validated by the pattern, but a very long port
            // overflows int and throws an OverflowException; the port range is not checked.
            this.port = int.Parse(groups[2].Value);
            }

        /// <summary>
        /// Gets the port of this client configuration.
        /// </summary>
        public int Port
            {
            get { return port; }
            }

        /// <summary>
        /// Gets the server of this client configuration.
        /// </summary>
        public string Server
            {
            get { return server; }
            }


        /// <summary>
        /// The pattern for device addresses. This is a regular expression.
        /// </summary>
        public static readonly string AddressPattern = @"(.+):([0-9]+)$";


        /// <summary>The server</summary>
        private string  server;
        /// <summary>the port</summary>
        private int     port;
        };
    }
