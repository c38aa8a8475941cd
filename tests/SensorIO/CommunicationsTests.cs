/*
 * Tests CommunicationsController and UnconnectedCommunicationsController against a StandInSensor
 * listening on a port the system picks. xUnit builds a new instance for every test, so the
 * constructor starts the sensor, points the controller at it over TCP and records every IOError.
 * Dispose closes both afterwards. The tests cover opening and closing, round trips of typed
 * property values, requests started by the sensor, the master lock, a dropped link, refused
 * connections, and UDP requests without a session. The get helper reads properties through the
 * open controller, and bytes serializes a Value so that written and read values are compared by
 * their wire bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Foundation.IO.Ports;
using Foundation.Net;
using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;
using SensorStandIn;
using Xunit;

namespace Tests.SensorIO
{
    /// <summary>
    /// The program's communications controllers against the sensor stand-in on a free loopback port.
    /// </summary>
    public class CommunicationsTests : IDisposable
    {
        private readonly CommunicationsController controller = new CommunicationsController();
        private readonly StandInSensor sensor = new StandInSensor(Path.GetTempPath());
        /// <summary>
        /// ioErrors keeps every reason for later assertions, while ioError is set on the first one
        /// so a test can wait with a time-out instead of polling.
        /// </summary>
        private readonly List<Exception> ioErrors = new List<Exception>();
        private readonly ManualResetEvent ioError = new ManualResetEvent(false);

        public CommunicationsTests()
        {
            // Port 0 lets the system choose a free port; sensor.Port then gives the one actually
            // bound, which the address below uses.
            sensor.Start(0);
            controller.Target = new Device(new TcpClientTransport(), "stand-in", "127.0.0.1:" + sensor.Port);
            // Tests that expect no failure assert that ioErrors is empty; the link-drop test
            // expects exactly one entry.
            controller.IOError += delegate(object sender, IOErrorEventArgs args)
            {
                ioErrors.Add(args.Reason);
                ioError.Set();
            };
        }

        /// <summary>
        /// The controller is disposed before the sensor, so its side of the link is closed first.
        /// </summary>
        public void Dispose()
        {
            controller.Dispose();
            sensor.Dispose();
        }

        [Fact]
        public void OpenConnectsAndCloseDisconnectsWithoutIOError()
        {
            controller.Open();
            Assert.True(controller.IsOpen);
            Assert.True(sensor.IsConnected);

            controller.Close();

            Assert.False(controller.IsOpen);
            // The sensor notices the close on its own, so its state is polled for up to 2 s; the
            // extra 100 ms gives a late IOError time to arrive before the list is checked.
            Assert.True(SpinWait.SpinUntil(() => !sensor.IsConnected, 2000));
            Thread.Sleep(100);
            Assert.Empty(ioErrors);
        }

        [Fact]
        public void SetPropertiesThenGetPropertiesGivesTheValuesBack()
        {
            controller.Open();
            // Reads root key 0x100 as a program number, which the program domains below are built
            // from.
            short program = (short)((Int32Value)get(DomainID.Root, 0x100)[0]).Value;
            GeometryElement area = new RectangleElement();
            area.Location = new Position(100, 80, 4500);
            area.Size = new System.Drawing.Size(60, 40);
            // Each entry is a domain, a key and a value; together they cover string, integer,
            // double, array, position and geometry types in the root domain and in two program
            // domains.
            var written = new[]
            {
                // A name of 100 000 bytes needs several blocks in each direction.
                Tuple.Create(DomainID.Root, (short)0x5030, (Value)new StringValue(new string('n', 100000))),
                Tuple.Create(DomainID.Root, (short)0x4010, (Value)new Int32Value(0)),
                Tuple.Create(DomainID.Root, (short)0x5043, (Value)new DoubleValue(0.125)),
                Tuple.Create(DomainID.Root, (short)0x5070, (Value)new StringArrayValue(new[] { "a", "b" })),
                Tuple.Create(new DomainID(new[] { program, (short)-1 }), (short)0x5031, (Value)new Int32ArrayValue(new[] { 3, 4 })),
                Tuple.Create(new DomainID(new[] { program, (short)-1 }), (short)0x5040, (Value)new PositionValue(new Position(1, 2, 3))),
                Tuple.Create(new DomainID(new[] { program, (short)-1 }), (short)0x5070, (Value)new Int32TupleArrayValue(new[,] { { 1, 2 } })),
                Tuple.Create(new DomainID(new[] { program, (short)0 }), (short)0x5010, (Value)new GeometryElementValue(area)),
            };

            // For each property, one value is set, its result code must be 0, and then it is read
            // back; comparing serialized bytes makes any field that changes in the round trip fail
            // the test.
            foreach (var property in written)
            {
                SetPropertiesRequest set = new SetPropertiesRequest(property.Item1);
                set.PropertyValues.Add(new KeyValuePair<short, Value>(property.Item2, property.Item3));
                SetPropertiesResponse response = (SetPropertiesResponse)controller.Execute(set);
                // Single requires exactly one result for the one value sent.
                Assert.Equal(0, response.Results.Single().Value);

                Assert.Equal(bytes(property.Item3), bytes(get(property.Item1, property.Item2)[0]));
            }
        }

        [Fact]
        public void RequestOfTheSensorIsAnsweredAndTheTokenComesBack()
        {
            List<Request> received = new List<Request>();
            // The handler answers whatever the sensor sends with result 0 for key 0x4021 and
            // records the request, so both directions can be checked.
            controller.RemoteRequest += delegate(object sender, RequestEventArgs args)
            {
                received.Add(args.Request);
                SetPropertiesResponse answer = new SetPropertiesResponse(0);
                answer.Results.Add(new KeyValuePair<short, short>(0x4021, 0));
                args.Response = answer;
            };
            controller.Open();

            SetPropertiesRequest push = new SetPropertiesRequest(DomainID.Root);
            push.PropertyValues.Add(new KeyValuePair<short, Value>(0x4021, new Int32Value(2)));
            // The sensor sends the request itself and waits up to 5000 ms for the controller's
            // answer.
            Response response = sensor.PushRemoteRequest(push, 5000);

            Assert.Equal(0x4021, ((SetPropertiesResponse)response).Results.Single().Key);
            Assert.Equal(2, ((Int32Value)((SetPropertiesRequest)received.Single()).PropertyValues.Single().Value).Value);
            // A get after answering shows the controller can still send its own request.
            Assert.True(get(DomainID.Root, 0)[0] is StringValue);
        }

        [Fact]
        public void MasterLockKeepsTheTokenUntilUnlocked()
        {
            ManualResetEvent handled = new ManualResetEvent(false);
            controller.RemoteRequest += delegate(object sender, RequestEventArgs args)
            {
                args.Response = new SetPropertiesResponse(0);
                handled.Set();
            };
            // The lock is set before Open, so it holds from the first exchange on.
            controller.MasterLock = true;
            controller.Open();

            // With the lock set, the sensor's request gets no answer within 500 ms (null) and the
            // controller stays in master mode.
            Assert.Null(sensor.PushRemoteRequest(new SetPropertiesRequest(DomainID.Root), 500));
            Assert.Equal(CommunicationsMode.Master, controller.Mode);

            controller.MasterLock = false;
            // Clearing the lock lets the held request through, and the handler must run within 2
            // s.
            Assert.True(handled.WaitOne(2000));
        }

        [Fact]
        public void LinkDroppedBySensorRaisesIOErrorAndCloses()
        {
            controller.Open();

            sensor.DropConnection();

            // A dropped link raises exactly one IOError and leaves the controller closed; after
            // that, Execute throws InvalidOperationException, and Close must still succeed.
            Assert.True(ioError.WaitOne(5000));
            Assert.Single(ioErrors);
            Assert.False(controller.IsOpen);
            Assert.Throws<InvalidOperationException>(() => controller.Execute(GetPropertiesRequest.ForProperties(DomainID.Root, 0)));
            controller.Close();
        }

        [Fact]
        public void OpenFailsWhenTheSensorRefusesTheConnection()
        {
            // With a maximum below the minimum, no protocol version fits, so the sensor refuses
            // the connect. The value is static, so the finally block restores it for the other
            // tests.
            int maximum = ConnectRequest.MaximumProtocolVersion;
            ConnectRequest.MaximumProtocolVersion = ConnectRequest.MinimumProtocolVersion - 1;
            try
            {
                Assert.Throws<IOException>(() => controller.Open());
                Assert.False(controller.IsOpen);
            }
            finally
            {
                ConnectRequest.MaximumProtocolVersion = maximum;
            }

            // A second program while the first holds the session.
            controller.Open();
            // A second controller to the same port is refused while the first holds the session,
            // and the refusal raises no IOError on the first.
            using (CommunicationsController second = new CommunicationsController())
            {
                second.Target = new Device(new TcpClientTransport(), "stand-in", "127.0.0.1:" + sensor.Port);
                Assert.Throws<IOException>(() => second.Open());
            }
            Assert.Empty(ioErrors);
        }

        [Fact]
        public void UnconnectedRequestIsAnsweredOverUdpWithinItsTimeout()
        {
            // The UDP controller sends single requests without a session, each waiting up to its
            // ResponseTimeout.
            using (UnconnectedCommunicationsController unconnected = new UnconnectedCommunicationsController())
            {
                unconnected.Target = new Device(new UdpClientTransport(), "stand-in", "127.0.0.1:" + sensor.Port);
                unconnected.Open();
                GetPropertiesRequest request = GetPropertiesRequest.ForProperties(DomainID.Root, 0x61, 0x62, 0x5030);
                // SendGUID makes the response carry the sensor's GUID, which must differ from the
                // broadcast GUID.
                request.SendGUID = true;
                request.ResponseTimeout = 5000;

                GetPropertiesResponse response = (GetPropertiesResponse)unconnected.Execute(request);

                Assert.NotEqual(Device.BroadcastGUID, response.GUID);
                // PropertyResultValues come back in request order, so index 2 holds the third key.
                Assert.Equal("Sensor stand-in", ((StringValue)response.PropertyResultValues[2].Value.Value).Value);
                unconnected.Close();

                // After Stop nothing answers, so a 300 ms time-out ends in TimeoutException.
                sensor.Stop();
                unconnected.Open();
                request.ResponseTimeout = 300;
                Assert.Throws<TimeoutException>(() => unconnected.Execute(request));
                unconnected.Close();
            }
        }

        /// <summary>
        /// Sends one GetPropertiesRequest for the given keys and returns the values in the order of
        /// the results; any other response type fails the cast.
        /// </summary>
        private Value[] get(DomainID domain, params short[] keys)
        {
            GetPropertiesResponse response = (GetPropertiesResponse)controller.Execute(GetPropertiesRequest.ForProperties(domain, keys));
            return response.PropertyResultValues.Select(result => result.Value.Value).ToArray();
        }

        /// <summary>
        /// Writes the value through a PacketWriter into memory and returns the bytes as they would
        /// go on the wire.
        /// </summary>
        private static byte[] bytes(Value value)
        {
            MemoryStream stream = new MemoryStream();
            value.WriteThrough(new PacketWriter(stream));
            return stream.ToArray();
        }
    }
}
