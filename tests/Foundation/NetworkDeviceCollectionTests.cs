/*
 * Checks NetworkDeviceCollection's settings string: how it parses entries, how it writes them back
 * and what it skips. It also checks the Edited and Removed events.
 */
using System.Linq;
using System.Net;
using Foundation.IO;
using Xunit;

namespace Tests.Foundation
{
    public class NetworkDeviceCollectionTests
    {
        [Fact]
        public void DeviceListIsReadFromAndWrittenToItsSettingsString()
        {
            // Entries are separated by commas, and each is address:port with an optional
            // |hostname.
            NetworkDeviceCollection list = NetworkDeviceCollection.ReadDeviceString("192.168.0.5:57005|Line 1,10.0.0.7:80");

            NetworkDevice first = list.First();
            Assert.Equal(2, list.Count);
            Assert.Equal(IPAddress.Parse("192.168.0.5"), first.IpAddress);
            Assert.Equal(57005, first.Port);
            Assert.Equal("Line 1", first.Hostname);
            // An entry without a | part gets an empty hostname.
            Assert.Equal("", list.Last().Hostname);

            list.Add(new NetworkDevice(IPAddress.Loopback, 57005, "Bench"));
            // DeviceString writes the entries back in order and leaves out the | when the hostname
            // is empty.
            Assert.Equal("192.168.0.5:57005|Line 1,10.0.0.7:80,127.0.0.1:57005|Bench", list.DeviceString);
        }

        [Fact]
        public void EntriesWithoutAnAddressAreSkippedAndBadPortsBecomeZero()
        {
            NetworkDeviceCollection list = NetworkDeviceCollection.ReadDeviceString("no.address:1|a,,10.0.0.1:99999|b,10.0.0.2:x");

            // "no.address" is not an IP address and the empty entry has none, so both are dropped.
            // The out-of-range port 99999 and the non-numeric "x" both become 0.
            Assert.Equal(new[] { "10.0.0.1:0|b", "10.0.0.2:0" }, list.Select(d => d.ToString()).ToArray());
        }

        [Fact]
        public void EditsAndRemovalsOfListedDevicesAreReported()
        {
            NetworkDeviceCollection list = NetworkDeviceCollection.ReadDeviceString("10.0.0.1:57005|a");
            NetworkDevice device = list.First();
            NetworkDevice edited = null, removed = null;
            list.Edited += (s, e) => edited = e.NetworkDevice;
            list.Removed += (s, e) => removed = e.NetworkDevice;

            device.Hostname = "b";
            Assert.Same(device, edited);

            // Removing a device that is not in the list returns false and raises no Removed event.
            Assert.False(list.Remove(new NetworkDevice(IPAddress.Loopback, 1, "")));
            Assert.Null(removed);
            Assert.True(list.Remove(device));
            Assert.Same(device, removed);
            // An empty list writes an empty string.
            Assert.Equal("", list.DeviceString);
        }
    }
}
