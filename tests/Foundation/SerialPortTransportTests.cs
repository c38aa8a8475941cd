using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Foundation.IO.Ports;
using Xunit;

namespace Tests.Foundation
{
    /// <summary>
    /// The serial transport as far as it runs without a real port: the port list, the parameter
    /// check and a refused open. Reading and writing need a real port (see the README).
    /// </summary>
    public class SerialPortTransportTests
    {
        [Fact]
        public void RefreshListsEachPortOfThisMachineOnce()
        {
            SerialPortTransport transport = new SerialPortTransport();

            transport.RefreshDevices();
            transport.RefreshDevices();

            Assert.Equal(SerialPort.GetPortNames().OrderBy(n => n), transport.Devices.Select(d => d.DeviceID).OrderBy(n => n));
            Assert.All(transport.Devices, d => Assert.Equal("115200,8,N,1,N", d.ConnectionParameters));
        }

        [Fact]
        public void ParametersAreCheckedBeforeThePortIsOpened()
        {
            SerialPortTransport transport = new SerialPortTransport();

            Assert.Throws<ArgumentException>(() => new Device(transport, "/dev/ttyNone0", "9600,9,N,1,N").Open());
            Assert.Throws<ArgumentException>(() => new Device(transport, "/dev/ttyNone0", "9600,8,n,1,N").Open());
            Assert.Throws<OverflowException>(() => new Device(transport, "/dev/ttyNone0", "99999999999,8,N,1,N").Open());
        }

        [Fact]
        public void AMissingPortIsRefusedAndTheDeviceStaysClosed()
        {
            Device device = new Device(new SerialPortTransport(), "/dev/ttyNone0", "9600,7,E,1.5,X");

            Assert.Throws<IOException>(() => device.Open());
            Assert.False(device.IsOpen);
        }
    }
}
