using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Foundation.IO.Ports;
using Foundation.IO.Protocols;
using Foundation.Net;
using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;
using Xunit;

namespace Tests.SensorIO
{
    /// <summary>
    /// The block and packet layers without a sensor: PacketIO talks to a loopback socket that
    /// echoes every byte, so each packet sent comes back as the next input packet.
    /// </summary>
    public class PacketTests
    {
        static PacketTests()
        {
            ValueFactory.LoadAvailableTypes();
        }

        [Fact]
        public void PacketOfSeveralBlocksComesBackWholeAndCloseIsNoError()
        {
            using (EchoPeer peer = new EchoPeer())
            {
                PacketIO io = peer.Open();
                List<Exception> errors = new List<Exception>();
                io.IOError += delegate(object sender, IOErrorEventArgs args) { errors.Add(args.Reason); };

                byte[] sent = new byte[150000];
                new Random(1).NextBytes(sent);
                Packet output = io.OpenOutputPacket(PacketType.Request);
                output.DataStream.Write(sent, 0, sent.Length);
                io.ClosePacket(output);

                Packet input = io.OpenInputPacket();
                Assert.Equal((byte)PacketType.Request, (byte)input.Type);
                Assert.Equal(sent, input.Reader.ReadBytes(sent.Length));
                Assert.Throws<EndOfStreamException>(() => input.DataStream.ReadByte());
                io.ClosePacket(input);

                io.Close();
                Thread.Sleep(200);
                Assert.Empty(errors);
            }
        }

        [Fact]
        public void ABlockSeeksBackFromItsEndAsStreamsDo()
        {
            CaltatraBlock block = new CaltatraBlock(1);
            block.Write(new byte[] { 1, 2, 3, 4 }, 0, 4);

            Assert.Equal(1, block.Seek(-3, SeekOrigin.End));
            Assert.Equal(2, block.ReadByte());
        }

        [Fact]
        public void EachValueDeclaresTheLengthItWritesAndReadsBackTheSame()
        {
            Value[] values =
            {
                new ByteArrayValue(new byte[] { 1, 2, 3 }), new Int32Value(-7), new StringValue("Grüße"),
                new Int32ArrayValue(new[] { 1, 2 }), new StringArrayValue(new[] { "a", "bc" }),
                new PictureValue(new System.Drawing.Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format8bppIndexed)), new PositionValue(new Position(1, 2, 3)),
                new GeometryElementValue(new AngleElement()), new GeometryElementValue(new LocateCornerElement()),
                new GeometryElementValue(new MeasureCircleRingSegmentElement { Direction = ArrowDirection.outsideToInside }), new GeometryElementValue(new RotationElement()),
                new GeometryElementValue(new RectangleElement()), new FloatValue(1.5f), new DoubleValue(2.5),
                new Int64Value(1L << 40), new PointValue(new System.Drawing.Point(4, 5)), new LineValue(new Position(6, 7, 8)),
                new CircleValue(new Circle(9, 10, 11)), new Int32TupleArrayValue(new[,] { { 1, 2 }, { 3, 4 } }),
                new UserListValue(new List<UserEntry> { new UserEntry(1, 100, "root", new byte[] { 5, 6 }, true, 9 + 4 + 2) }),
            };

            foreach (Value value in values)
            {
                byte[] bytes = Write(value);
                int declared = (bytes[1] << 24) | (bytes[2] << 16) | (bytes[3] << 8) | bytes[4];
                Assert.True(declared == bytes.Length - 5, value.GetType().Name + " declares " + declared + " of " + (bytes.Length - 5));

                Value read = Value.ReadThrough(new PacketReader(new MemoryStream(bytes)));
                Assert.Equal(bytes, Write(read));
            }
        }

        private static byte[] Write(Value value)
        {
            MemoryStream stream = new MemoryStream();
            value.WriteThrough(new PacketWriter(stream));
            return stream.ToArray();
        }

        /// <summary>
        /// A loopback listener whose accepted socket returns every byte it receives.
        /// </summary>
        private class EchoPeer : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public Socket Accepted;
            private PacketIO io;

            public PacketIO Open()
            {
                listener.Start();
                Device device = new Device(new TcpClientTransport(), "echo", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                io = new PacketIO();
                io.Target = device;
                io.Open();
                Accepted = listener.AcceptSocket();
                new Thread(echo) { IsBackground = true }.Start();
                return io;
            }

            private void echo()
            {
                byte[] buffer = new byte[65536];
                try
                {
                    int count;
                    while ((count = Accepted.Receive(buffer)) > 0)
                    {
                        Accepted.Send(buffer, count, SocketFlags.None);
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                ((IDisposable)io).Dispose();
                Accepted.Close();
                listener.Stop();
            }
        }
    }
}
