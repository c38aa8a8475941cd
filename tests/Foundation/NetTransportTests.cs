using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Foundation;
using Foundation.IO;
using Foundation.IO.Ports;
using Foundation.IO.Protocols;
using Foundation.Net;
using Xunit;

namespace Tests.Foundation
{
    /// <summary>
    /// The TCP and UDP transports and the discovery, against peers on this machine's loopback.
    /// </summary>
    public class NetTransportTests
    {
        internal static void ReadFully(Stream stream, byte[] buffer)
        {
            for (int done = 0; done < buffer.Length; )
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                Assert.True(n > 0, "the peer closed the connection");
                done += n;
            }
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void TcpChannelTalksToAListener()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Device device = new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                bool closed = false;
                device.Closed += delegate { closed = true; };
                Channel channel = device.Open();
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    NetworkStream peerStream = peer.GetStream();
                    byte[] buffer = new byte[3];

                    channel.Write(new byte[] { 0, 1, 2, 3 }, 1, 3);
                    ReadFully(peerStream, buffer);
                    Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

                    peerStream.Write(new byte[] { 9, 8, 7 }, 0, 3);
                    ReadFully(channel, buffer);
                    Assert.Equal(new byte[] { 9, 8, 7 }, buffer);
                    Assert.Equal(3, channel.WrittenBytesCount);
                    Assert.Equal(3, channel.ReadBytesCount);

                    device.Close();
                    Assert.True(closed);
                    Assert.False(device.IsOpen);
                    Assert.Equal(0, peerStream.Read(buffer, 0, 3));
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AnOpenDeviceIsNotOpenedTwiceAndAClosedChannelIsNotUsed()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                TcpClientTransport transport = new TcpClientTransport();
                Device device = new Device(transport, "sensor", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                Channel channel = device.Open();

                Assert.Throws<InvalidOperationException>(() => device.Open());
                Assert.Throws<InvalidOperationException>(() => transport.CreateChannelTo(device));

                channel.Close();
                Assert.False(device.IsOpen);
                Assert.Throws<ObjectDisposedException>(() => channel.Write(new byte[1], 0, 1));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ARefusedConnectionLeavesTheDeviceClosed()
        {
            Device device = new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + FreePort());

            Assert.Throws<SocketException>(() => device.Open());
            Assert.False(device.IsOpen);
        }

        [Fact]
        public void UdpChannelGathersDatagramsIntoTheBytesAsked()
        {
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                peer.Client.ReceiveTimeout = 5000;
                Device device = new Device(new UdpClientTransport(), "sensor", "127.0.0.1:" + ((IPEndPoint)peer.Client.LocalEndPoint).Port);
                Channel channel = device.Open();
                channel.ReadTimeout = 5000;

                channel.Write(new byte[] { 0, 1, 2, 3 }, 1, 2);
                IPEndPoint from = null;
                Assert.Equal(new byte[] { 1, 2 }, peer.Receive(ref from));

                peer.Send(new byte[] { 5, 6 }, 2, from);
                peer.Send(new byte[] { 7, 8, 9 }, 3, from);
                byte[] buffer = new byte[4];
                Assert.Equal(4, channel.Read(buffer, 0, 4));
                Assert.Equal(new byte[] { 5, 6, 7, 8 }, buffer);
                Assert.Equal(9, channel.ReadByte());

                device.Close();
                Assert.False(device.IsOpen);
            }
        }

        [Fact]
        public void UdpReadTimesOutWhenNoDatagramComes()
        {
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Device device = new Device(new UdpClientTransport(), "sensor", "127.0.0.1:" + ((IPEndPoint)peer.Client.LocalEndPoint).Port);
                Channel channel = device.Open();
                channel.ReadTimeout = 100;

                Assert.Throws<TimeoutException>(() => channel.Read(new byte[1], 0, 1));
                device.Close();
                Assert.Throws<ObjectDisposedException>(() => channel.Read(new byte[1], 0, 1));
            }
        }

        [Fact]
        public void UdpChannelToTheBroadcastAddressReachesAListenerOnItsPort()
        {
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                peer.Client.ReceiveTimeout = 5000;
                Device device = new Device(new UdpClientTransport(), "all", "255.255.255.255:" + ((IPEndPoint)peer.Client.LocalEndPoint).Port);
                Channel channel = device.Open();

                channel.Write(new byte[] { 0x30, 0x31 }, 0, 2);
                IPEndPoint from = null;
                Assert.Equal(new byte[] { 0x30, 0x31 }, peer.Receive(ref from));
                device.Close();
            }
        }

        /// <summary>
        /// A discovery reply as the notes' layout gives it: big-endian fields, the name in UTF-8,
        /// and the XOR of all bytes before it last.
        /// </summary>
        internal static byte[] DiscoveryReply(long guid, int userLevel, bool guiConnected, string name)
        {
            byte[] text = Encoding.UTF8.GetBytes(name);
            MemoryStream stream = new MemoryStream();
            ByteOrderingBinaryWriter writer = new ByteOrderingBinaryWriter(stream, ByteOrder.BigEndian);
            writer.Write((short)(63 + text.Length));
            writer.Write(new byte[] { 0x30, 0, 1, 0, 0, 1, 5 });
            writer.Write(guid);
            writer.Write(new byte[] { 0, 0, 0, 2, 0, 3, 0, 0x61, 0, 0, 1, 0, 0, 0, 4 });
            writer.Write(userLevel);
            writer.Write(new byte[] { 0, 0x62, 0, 0, 1, 0, 0, 0, 4 });
            writer.Write(guiConnected ? 1 : 0);
            writer.Write(new byte[] { 0x50, 0x30, 0, 0, 2 });
            writer.Write(text.Length + 4);
            writer.Write(text.Length);
            writer.Write(text);
            writer.Write((byte)0);
            byte[] reply = stream.ToArray();
            reply[reply.Length - 1] = Checksum.xor(reply);
            return reply;
        }

        /// <summary>
        /// Answers the discovery broadcast on UDP 57005 with the given replies, then refreshes the
        /// transport until a device with the last reply's GUID is listed.
        /// </summary>
        static Device Discover(TcpClientTransport transport, long guid, params byte[][] replies)
        {
            using (UdpClient sensor = new UdpClient(new IPEndPoint(IPAddress.Any, 0xDEAD)))
            {
                sensor.Client.ReceiveTimeout = 5000;
                transport.RefreshDevices();

                IPEndPoint from = null;
                byte[] request = sensor.Receive(ref from);
                Assert.Equal(32, request.Length);
                Assert.Equal(request[31], Checksum.xor(request));
                foreach (byte[] reply in replies)
                    sensor.Send(reply, reply.Length, from);

                for (int i = 0; i < 50; i++)
                {
                    transport.RefreshDevices();
                    Device device = transport.Devices.FirstOrDefault(d => d.GUID == guid);
                    if (device != null)
                        return device;
                    Thread.Sleep(100);
                }
                return null;
            }
        }

        [Fact]
        public void DiscoveryFindsADeviceThatAnswersOnThisMachine()
        {
            TcpClientTransport transport = new TcpClientTransport();

            Device device = Discover(transport, 0x0102030405060708, DiscoveryReply(0x0102030405060708, 3, true, "Sensor-ä"));

            Assert.NotNull(device);
            Assert.Equal(Device.DeviceType.dynamic, device.Type);
            Assert.Equal(Device.StatusType.online, device.Status);
            Assert.Equal("Sensor-ä", device.Name);
            Assert.Equal(3, device.NoAuthUserLevel);
            Assert.True(device.GuiConnected);
            Assert.Equal(new ClientConfiguration(device.ConnectionParameters).Port, 0xDEAD);
        }

        [Fact]
        public void DiscoveryMarksAManualDeviceThatAnswersAsFound()
        {
            TcpClientTransport transport = new TcpClientTransport();
            Device manual = new Device(transport, "bench", "127.0.0.1:57005", "Bench", Device.DeviceType.manual);
            transport.Devices.Add(manual);

            Assert.Same(manual, Discover(transport, 42, DiscoveryReply(42, 1, false, "Bench")));
            Assert.Equal(Device.DeviceType.hybrid, manual.Type);
            Assert.Equal(Device.StatusType.online, manual.Status);
            Assert.Equal(1, transport.Devices.Count);
        }

        [Fact]
        public void TheCheckOfAManualDeviceClosesItsSocket()
        {
            using (UdpClient sensor = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)sensor.Client.LocalEndPoint).Port;
                TcpClientTransport transport = new TcpClientTransport();
                Device manual = new Device(transport, "bench", "127.0.0.1:" + port, "Bench", Device.DeviceType.manual);
                transport.Devices.Add(manual);
                sensor.Client.ReceiveTimeout = 5000;
                transport.RefreshDevices();

                IPEndPoint from = null;
                sensor.Receive(ref from);
                byte[] reply = DiscoveryReply(7, 0, false, "Bench");
                sensor.Send(reply, reply.Length, from);
                for (int i = 0; i < 50 && manual.Flag; i++)
                    Thread.Sleep(100);

                Assert.Equal(Device.StatusType.online, manual.Status);
                // A socket still connected to the device stands in the table with the device's port as its remote one.
                Assert.DoesNotContain(File.ReadAllLines("/proc/net/udp"), line => line.Contains("0100007F:" + port.ToString("X4") + " 01"));
            }
        }

        [Fact]
        public void DiscoveryIgnoresRepliesThatBreakTheLayout()
        {
            TcpClientTransport transport = new TcpClientTransport();
            byte[] wrongHeader = DiscoveryReply(1, 0, false, "a");
            wrongHeader[3] = 1;
            wrongHeader[wrongHeader.Length - 1] = Checksum.xor(wrongHeader);
            byte[] wrongChecksum = DiscoveryReply(2, 0, false, "b");
            wrongChecksum[wrongChecksum.Length - 1] ^= 0xFF;

            Assert.NotNull(Discover(transport, 3, wrongHeader, wrongChecksum, DiscoveryReply(3, 0, false, "c")));
            Assert.Equal(new long[] { 3 }, transport.Devices.Select(d => d.GUID).ToArray());
        }
    }
}
