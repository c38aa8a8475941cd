using System.Collections.Generic;
using System.Net;

namespace Foundation.IO
    {
    /// <summary>
    /// Represents a collection of <see cref="NetworkDevice">network devices</see>.
    /// </summary>
    public class NetworkDeviceCollection : ICollection<NetworkDevice>
        {
        /// <summary>
        /// Initializes a new instance of <see cref="NetworkDeviceCollection"/>.
        /// </summary>
        public NetworkDeviceCollection()
            {
            // Order of insertion is kept, and it determines the order of entries in DeviceString.
            items   = new List<NetworkDevice>();
            }

        /// <summary>
        /// Initializes a new instance of <see cref="NetworkDeviceCollection"/>
        /// from the specified <paramref name="devicestring"/>.
        /// </summary>
        /// <param name="devicestring">A generator string containing a
        /// collection of network devices</param>
        /// <returns>A newly created instance of <see cref="NetworkDeviceCollection"/>.</returns>
        public static NetworkDeviceCollection ReadDeviceString(string devicestring)
            {
            // Parses the format "ip:port|hostname,ip:port|hostname"; entries whose IP does not
            // parse are skipped silently, and a port that is bad or out of range becomes 0.
            NetworkDeviceCollection result  = new NetworkDeviceCollection();

            // A null string throws a NullReferenceException here; an empty string gives an empty
            // collection.
            string[] networks   = devicestring.Split( new char[1] { ',' } );

            foreach (string network in networks)
                {
                // Empty entries, as from "a,,b" or a trailing comma, are ignored.
                if (string.IsNullOrEmpty(network)) continue;

                IPAddress   ipaddress   = null;
                int         port        = 0;
                string      hostname    = "";

                string[] hostparts  = network.Split( new char[1] { '|' } );
                string[] ipparts    = hostparts[0].Split( new char[1] { ':' } );

                if (ipparts.Length != 0
                &&  !string.IsNullOrEmpty(ipparts[0]))
                    {
                    // Parse errors are swallowed so that one bad entry does not abort the others;
                    // ipaddress then stays null and the entry is dropped below.
                    try
                        {
                        ipaddress   = IPAddress.Parse(ipparts[0]);
                        }
                    catch
                        {
                        }
                    }
                if (ipparts.Length > 1
                &&  !string.IsNullOrEmpty(ipparts[1]))
                    {
                    // A port that is not numeric leaves port at 0 instead of rejecting the entry.
                    try
                        {
                        port= int.Parse(ipparts[1]);
                        }
                    catch
                        {
                        }
                    }
                if (port<0 || port>65535) port=0;

                if (hostparts.Length > 1
                &&  !string.IsNullOrEmpty(hostparts[1]))
                    hostname = hostparts[1];

                // Only the IP check can fail here, because hostname is never null and port is
                // never negative at this point.
                if (ipaddress != null
                &&  hostname  != null
                &&  port      >= 0)
                    result.Add(new NetworkDevice(ipaddress, port, hostname));
                }

            return result;
            }

        /// <summary>
        /// Gets a string that contains the network devices of this collection.
        /// </summary>
        public string DeviceString
            {
            get {
                // The inverse of ReadDeviceString: entries are joined with commas, and each takes
                // its "ip:port|hostname" form from NetworkDevice.ToString.
                string result   = "";

                foreach (NetworkDevice device in items)
                    {
                    result +=  device.ToString() + ",";
                    }

                // Removes the trailing separator; an empty collection gives "".
                return result.TrimEnd(',');
                }
            }


        /// <summary>
        /// This event is triggered when a <see cref="NetworkDevice">network
        /// device</see> is being added to the collection.
        /// </summary>
        public event System.EventHandler<NetworkDeviceEventArgs>  Adding;

        protected void      OnAdding(NetworkDeviceEventArgs eventArgs)
            {
            if (Adding != null)
                Adding(this, eventArgs);
            }

        /// <summary>
        /// This event is triggered after a <see cref="NetworkDevice">network
        /// device</see> has been added to the collection.
        /// </summary>
        public event System.EventHandler<NetworkDeviceEventArgs>  Added;

        protected void      OnAdded(NetworkDeviceEventArgs eventArgs)
            {
            if (Added != null)
                Added(this, eventArgs);
            }

        /// <summary>
        /// This event is triggered when the collection is being cleared.
        /// </summary>
        public event System.EventHandler<System.EventArgs>  Clearing;

        protected void      OnClearing(System.EventArgs eventArgs)
            {
            if (Clearing != null)
                Clearing(this, eventArgs);
            }

        /// <summary>
        /// This event is triggered after the collection has been cleared.
        /// </summary>
        public event System.EventHandler<System.EventArgs>  Cleared;

        protected void      OnCleared(System.EventArgs eventArgs)
            {
            if (Cleared != null)
                Cleared(this, eventArgs);
            }



        /// <summary>
        /// This event is triggered when a <see cref="NetworkDevice">network
        /// device</see> is being removed from the collection.
        /// </summary>
        public event System.EventHandler<NetworkDeviceEventArgs>  Removing;

        protected void      OnRemoving(NetworkDeviceEventArgs eventArgs)
            {
            if (Removing != null)
                Removing(this, eventArgs);
            }

        /// <summary>
        /// This event is triggered after a <see cref="NetworkDevice">network
        /// device</see> has been removed from the collection.
        /// </summary>
        public event System.EventHandler<NetworkDeviceEventArgs>  Removed;

        protected void      OnRemoved(NetworkDeviceEventArgs eventArgs)
            {
            if (Removed != null)
                Removed(this, eventArgs);
            }



        /// <summary>
        /// This event is triggered when a <see cref="NetworkDevice">network device</see>
        /// in the collection is edited (changed some properties).
        /// </summary>
        public event System.EventHandler<NetworkDeviceEventArgs>  Edited;

        protected void      OnEdited(NetworkDeviceEventArgs eventArgs)
            {
            if (Edited != null)
                Edited(this, eventArgs);
            }



        /// <summary>
        /// Adds a specific <paramref name="item"/> to the collection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(NetworkDevice item)
            {
            // Adding fires before the list changes, so handlers still see the old contents; an
            // exception thrown by a handler prevents the add.
            OnAdding(new NetworkDeviceEventArgs(item));

            items.Add(item);
            // Subscribes so that property edits are re-raised as the collection's Edited event; a
            // null item throws here after it has already been added to the list.
            item.Edited += new System.EventHandler<System.EventArgs>(item_Edited);

            OnAdded(new NetworkDeviceEventArgs(item));
            }


        private void item_Edited(object sender, System.EventArgs e)
            {
            // The device is re-raised as the sender; if the sender is not a NetworkDevice, the
            // event arguments carry null.
            OnEdited(new NetworkDeviceEventArgs(sender as NetworkDevice));
            }


        /// <summary>
        /// Removes all network devices from the collection.
        /// </summary>
        public void Clear()
            {
            OnClearing(System.EventArgs.Empty);

            // The Edited subscriptions on the removed devices are detached before the list is cleared.
            foreach (NetworkDevice device in items)
                if (device != null) device.Edited -= new System.EventHandler<System.EventArgs>(item_Edited);
            items.Clear();

            OnCleared(System.EventArgs.Empty);
            }


        /// <summary>
        /// Determines whether collection contains a specific
        /// <paramref name="item"/> to the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if item is found, false if not.</returns>
        public bool Contains(NetworkDevice item)
            {
            return items.Contains(item);
            }


        /// <summary>
        /// Copies the devices of the collection, starting at the specified
        /// <paramref name="arrayIndex"/> of the specified
        /// <paramref name="array"/>.
        /// </summary>
        /// <param name="array">The array to copy the collection to.</param>
        /// <param name="arrayIndex">The start index to copy the collection to
        /// of <paramref name="array"/>.</param>
        public void CopyTo(NetworkDevice[] array, int arrayIndex)
            {
            items.CopyTo(array,arrayIndex);
            }


        /// <summary>
        /// Gets the number of devices that are present in the collection.
        /// </summary>
        public int Count
            {
            get { return items.Count; }
            }


        /// <summary>
        /// Gets a boolean value indicating whether the collection is read
        /// only.
        /// </summary>
        /// <remarks>This collection is not read only.</remarks>
        public bool IsReadOnly
            {
            get { return false; }
            }


        /// <summary>
        /// Removes the specified <paramref name="item"/> from the collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True if the item was present in the collection, false
        /// otherwise</returns>
        public bool Remove(NetworkDevice item)
            {
            // Removing fires even when the item is not present; Removed fires only on an actual
            // removal.
            OnRemoving(new NetworkDeviceEventArgs(item));

            // Items are compared with List.Remove, that is, by reference, because NetworkDevice
            // does not override Equals.
            bool result = items.Remove(item);
            if (result && item != null) item.Edited -= new System.EventHandler<System.EventArgs>(item_Edited);
            
            if (result) OnRemoved(new NetworkDeviceEventArgs(item));

            return result;
            }

        /// <summary>
        /// Returns an enumerator that iterates through the
        /// <see cref="NetworkDeviceCollection"/>.
        /// </summary>
        /// <returns>An enumerator for this network device collection.</returns>
        public IEnumerator<NetworkDevice> GetEnumerator()
            {
            return items.GetEnumerator();
            }


        /// <summary>
        /// Returns an enumerator that iterates through the
        /// <see cref="NetworkDeviceCollection"/>.
        /// </summary>
        /// <returns>An enumerator for this network device collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return items.GetEnumerator();
            }


        /// <summary>the internal list of network devices</summary>
        private readonly List<NetworkDevice>    items;
        }
    }
