using System;
using System.Net;
using System.Net.Sockets;
using Foundation.IO.Ports;
using Foundation.IO.Protocols;
using Foundation.Net;
using Xunit;

namespace Tests.Foundation
{
    /// <summary>
    /// 3964R over a TCP channel; the test plays the peer on the other end of the byte stream. The
    /// peer's bytes are written ahead, since the protocol reads each answer only after its own
    /// write.
    /// </summary>
    public class Protocol3964RTests : IDisposable
    {
        const byte STX = 0x02, ETX = 0x03, DLE = 0x10, NAK = 0x15;

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Device device;
        readonly TcpClient peer;
        readonly Protocol3964R protocol;

        public Protocol3964RTests()
        {
            listener.Start();
            device = new Device(new TcpClientTransport(), "plc", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            protocol = new Protocol3964R(device.Open(), 1000, 1000, 1, 2);
            peer = listener.AcceptTcpClient();
        }

        public void Dispose()
        {
            device.Close();
            peer.Close();
            listener.Stop();
        }

        void PeerWrites(params byte[] bytes)
        {
            peer.GetStream().Write(bytes, 0, bytes.Length);
        }

        void PeerReads(params byte[] expected)
        {
            byte[] bytes = new byte[expected.Length];
            NetTransportTests.ReadFully(peer.GetStream(), bytes);
            Assert.Equal(expected, bytes);
        }

        [Fact]
        public void BlocksGoBothWaysWithDoubledDleAndBlockCheck()
        {
            // Data 41 10 03 goes out as 41 10 10 03, then DLE ETX and the XOR of all of these.
            PeerWrites(DLE, DLE);
            protocol.Send(new byte[] { 0x41, DLE, ETX });
            PeerReads(STX, 0x41, DLE, DLE, ETX, DLE, ETX, 0x41 ^ DLE ^ DLE ^ ETX ^ DLE ^ ETX);

            PeerWrites(STX, 0x42, DLE, DLE, DLE, ETX, 0x42 ^ DLE ^ DLE ^ DLE ^ ETX);
            Assert.Equal(new byte[] { 0x42, DLE }, protocol.Receive());
            PeerReads(DLE, DLE);
        }

        [Fact]
        public void ABlockWithAWrongCheckIsRefusedWithNak()
        {
            PeerWrites(STX, 0x42, DLE, ETX, 0x00, NAK);

            Assert.Null(protocol.Receive());
            PeerReads(DLE, NAK);
        }

        [Fact]
        public void SendGivesUpWhenThePeerNeverAcknowledges()
        {
            // SAC 1 allows two STX; after both are refused the sender ends with NAK.
            PeerWrites(NAK, NAK);

            Assert.Throws<Exception>(() => protocol.Send(new byte[] { 0x41 }));
            PeerReads(STX, STX, NAK);
        }
    }
}
