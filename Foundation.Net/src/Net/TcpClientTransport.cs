using System;
using System.Collections.Generic;
using System.Text;
using Foundation.IO.Ports;
using Foundation.IO.Protocols;
using Foundation.Threading;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.ComponentModel;

namespace Foundation.Net
{
    /// <summary>
    /// Finds devices by UDP broadcast on every local IPv4 address and checks manually entered
    /// devices with a unicast request. RefreshDevices is meant to be called repeatedly; a broadcast
    /// goes out at most once every BroadcastDelay seconds.
    /// </summary>
    public class TcpClientTransport : Transport
    {
        private DateTime lastRefresh;

        /// <summary>
        /// Minimum interval in seconds between two broadcasts and between two checks of manual
        /// devices.
        /// </summary>
        public double BroadcastDelay
        {
            get { return broadcastDelay; }
            set { broadcastDelay = value; }
        }
        private double broadcastDelay = 5;

        public TcpClientTransport() : base(Foundation.Properties.Resources.TransportName, "")
        {
        }

        public override Channel CreateChannelTo(Device deviceToOpen)
        {
            // Only one channel may exist per device.
            if (deviceToOpen.IsOpen)
                throw new InvalidOperationException();

            return new TcpSocketChannel(deviceToOpen);
        }

        private List<UdpClient> broadcastClients = new List<UdpClient>();
        private ByteOrderingBitConverter bitconverter = new ByteOrderingBitConverter(ByteOrder.Network);
        /// <summary>
        /// One entry per local IPv4 address, holding { network address, mask } in network byte
        /// order, as built by getNetworkInfomations.
        /// </summary>
        private List<uint[]> networkAddresses = new List<uint[]>();

        // Protocol request
        private byte[] request = new byte[] {   0x00, 0x20, 0x30, 0x00,   // Length: 32 Bytes
                                                0x01, 0x00, 0x00, 0x01,
                                        
                                                0x04,   // Network priority

                                                   // 1
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID low)
                                        
                                                    // 2                                                
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID low)
                                        
                                                    // 3                                                
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID high)
                                                    0xff, //   (ID low)
                                        
                                                    0x00, 0x02, 0x00, 0x03,

                                                    0x00,   // Property number: 97
                                                    0x61,
                                                    
                                                    0x00,   // Property number: 98
                                                    0x62,
                                                    
                                                    0x50,  // Property number: 80
                                                    0x30,
                                                    
                                                    0x76};     // Checksum

        /// <summary>
        /// Runs on a BackgroundWorker for one manual device. It sends the discovery request
        /// straight to the device's host:port and sets Status from the answer. Flag is set by
        /// testOnlineStatusOfManualyDevices so the same device isn't checked twice at once, and
        /// every exit path is meant to clear it again.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);

            Device d = e.Argument as Device;
            if (d == null)
            {
                d.Flag = false;
                return;
            }

            int port;
            try {
                // ConnectionParameters has the form "host:port". A missing port or a port that
                // isn't a number ends the check without changing Status.
                port = int.Parse(d.ConnectionParameters.Split(':')[1]);
            }
            catch {
                d.Flag = false;
                return;
            }

            // get all the IPv4 and Ipv6 ips
            string connectionParameter = d.ConnectionParameters;
            IAsyncResult asyncResult = Dns.BeginGetHostAddresses(connectionParameter.Split(':')[0], delegate(IAsyncResult ar) { }, null);
            // Waits up to 10 s for name resolution. If it isn't finished by then,
            // EndGetHostAddresses blocks until it is done.
            asyncResult.AsyncWaitHandle.WaitOne(10000);

            IPAddress[] ipAddresses;
            try {
                ipAddresses = Dns.EndGetHostAddresses(asyncResult);
            } catch {
                // Host name could not be resolved
                d.Status = Device.StatusType.Offline;
                d.DynamicName = "";
                d.DynamicConnectionParameters = "";
                d.NoAuthUserLevel = 0;
                d.GuiConnected = false;
                d.Flag = false;
                return;
            }

            // use the first resolved ip
            UdpClient client = new UdpClient(ipAddresses[0].ToString(), port);

            Transport.TraceWrite(request, 0, request.Length);

            try {
                client.Send(request, request.Length);
            }
            catch {
            }

            // Polls about once a second for at most 10 s. The deadline is based on TickCount, so
            // it still holds when the 32-bit counter wraps because the subtraction wraps too.
            int stop = Environment.TickCount + 10000;
            int howMuchMs = 10000;
            while ((client.Available == 0) && (howMuchMs > 0))
            {
                Thread.Sleep(Math.Min(1000, howMuchMs));
                howMuchMs = stop - Environment.TickCount;
            }

            bool success = false;
            if (client.Available != 0)
            {
                IPEndPoint from = null;

                long guid = 0;
                string deviceName = "";
                int noAuthUserLevel = 0;
                bool guiConnected = false;

                byte[] receivedData;
                try {
                    receivedData = client.Receive(ref from);
                }
                catch {
                    client.Close();
                    d.Flag = false;
                    return;
                }

                Transport.TraceRead(receivedData, 0, receivedData.Length);

                if (readResponse(receivedData, ref guid, ref deviceName, ref noAuthUserLevel, ref guiConnected))
                {
                    // The user may have edited the device while this check was running. In that
                    // case the result belongs to the old address and is thrown away.
                    if (d.ConnectionParameters != connectionParameter)
                    {
                        client.Close();
                        d.Flag = false;
                        return;
                    }

                    d.DynamicName = deviceName;
                    d.DynamicConnectionParameters = from.ToString();
                    d.NoAuthUserLevel = noAuthUserLevel;
                    d.GuiConnected = guiConnected;
                }

                // Any reply counts as online, even one that readResponse rejects. In that case
                // only the dynamic fields stay as they were.
                success = true;
            }
            client.Close();

            if (success)
            {
                d.Status = Device.StatusType.Online;
            }
            else
            {
                d.Status = Device.StatusType.Offline;
                d.DynamicName = "";
                d.DynamicConnectionParameters = "";
                d.NoAuthUserLevel = 0;
                d.GuiConnected = false;
            }

            d.Flag = false;
        }

        // get all the network addresses and masks
        private List<uint[]> getNetworkInfomations()
        {
            List<uint[]> infos = new List<uint[]>();
            foreach (NetworkInterface netInterface in NetworkInterface.GetAllNetworkInterfaces()) {
                IPInterfaceProperties networkAdressInformations = netInterface.GetIPProperties();
                foreach (UnicastIPAddressInformation info in networkAdressInformations.UnicastAddresses) {
                    if (info.IPv4Mask != null && info.Address.AddressFamily == AddressFamily.InterNetwork) {
                        uint ip = bitconverter.ToUInt32(info.Address.GetAddressBytes(), 0);
                        uint mask = bitconverter.ToUInt32(info.IPv4Mask.GetAddressBytes(), 0);
                        infos.Add(new uint[] { ip & mask, mask });
                    }
                }
            }
            return infos;
        }

        private void sendBroadcast()
        {
            Transport.TraceWrite(request, 0, request.Length);

            foreach (UdpClient broadcastClient in broadcastClients) {
                try {
                    // Every socket sends to the limited broadcast address from its own local
                    // address, so each interface receives the request. A failure on one interface
                    // does not stop the others.
                    broadcastClient.Send(request, request.Length, new IPEndPoint(IPAddress.Broadcast, 0xDEAD));
                }
                catch {
                    continue;
                }
            }
        }

        private void receiveDevices()
        {
            // Drains all replies that are queued right now without waiting. Replies arriving later
            // are picked up on the next refresh.
            foreach (UdpClient broadcastClient in broadcastClients) {
                while (broadcastClient.Available > 0) {
                    IPEndPoint from = null;

                    long guid = 0;
                    string deviceName = "";
                    int noAuthUserLevel = 0;
                    bool guiConnected = false;

                    byte[] receivedData;
                    try {
                        receivedData = broadcastClient.Receive(ref from);
                    }
                    catch {
                        continue;
                    }

                    Transport.TraceRead(receivedData, 0, receivedData.Length);

                    if (readResponse(receivedData, ref guid, ref deviceName, ref noAuthUserLevel, ref guiConnected))
                    {
                        // if a device with one ip from the same network sends a broadcast answer print it as online
                        bool sameNetwork = false;
                        uint devIp = bitconverter.ToUInt32(from.Address.GetAddressBytes(), 0);
                        IPEndPoint localEndpoint = broadcastClient.Client.LocalEndPoint as IPEndPoint;
                        uint localIp = 0;
                        if (localEndpoint != null) {
                            // Ipv6 endpoints are not supported, for these addresses the localendpoint is null
                            localIp = bitconverter.ToUInt32(localEndpoint.Address.GetAddressBytes(), 0);
                            foreach (uint[] netAddressInformation in networkAddresses) {
                                // If the network address and the host part of the addresses are the same, they are in the same network
                                if (netAddressInformation[0] == (localIp & netAddressInformation[1]) && netAddressInformation[0] == (devIp & netAddressInformation[1])) {
                                    sameNetwork = true;
                                    break;
                                }
                            }
                        }

                        bool found = false;

                        // if the device already exists, edit it
                        foreach (Device d in Devices)
                        {
                            // A device is matched by the GUID taken from the reply.
                            if (d.GUID == guid)
                            {
                                // if it was a manual device, that now has another ip and another name, make it manual again
                                if ((d.Type == Device.DeviceType.Bothmatch)
                                    && (d.ManualName != deviceName)
                                    && (d.ManualConnectionParameters != from.ToString()))
                                {
                                    d.Type = Device.DeviceType.Manual;
                                    d.DynamicName = "";
                                    d.DynamicConnectionParameters = "";
                                    // Resets the GUID so the device can be matched again later by
                                    // its manual name or address.
                                    d.GUID = Device.BroadcastGUID;
                                    d.InterfaceAddress = null;
                                    continue;
                                }

                                found = true;

                                d.LastSeen = DateTime.Now;

                                if (d.DynamicName != deviceName)
                                    d.DynamicName = deviceName;

                                if (d.DynamicConnectionParameters != from.ToString())
                                    d.DynamicConnectionParameters = from.ToString();

                                if (sameNetwork) {
                                    if (d.Status != Device.StatusType.Online) d.Status = Device.StatusType.Online;
                                }
                                else if (d.Status != Device.StatusType.OtherInterface) d.Status = Device.StatusType.OtherInterface;

                                if (d.NoAuthUserLevel != noAuthUserLevel)
                                    d.NoAuthUserLevel = noAuthUserLevel;
                                if (d.GuiConnected != guiConnected)
                                    d.GuiConnected = guiConnected;

                                // Assumes InterfaceAddress and localEndpoint are both set for any
                                // device that was matched by GUID.
                                if (!d.InterfaceAddress.Equals(localEndpoint.Address))
                                    d.InterfaceAddress = localEndpoint.Address;
                            }
                            // if a manual device is already there but not yet detected as manual
                            else if (d.Type == Device.DeviceType.Manual)
                            {
                                // A manual device that isn't matched yet is accepted if its name
                                // matches and isn't empty, or if its host:port matches the reply's
                                // sender.
                                if (((d.ManualName == deviceName) && (deviceName != ""))
                                    || (d.ManualConnectionParameters == from.ToString()))
                                {
                                    if ((d.ManualName != deviceName) || (deviceName == "")
                                        || (d.ManualConnectionParameters == from.ToString())
                                        || (d.ManualConnectionParameters.Split(':')[0] == d.ManualName))
                                    {
                                        found = true;

                                        d.LastSeen = DateTime.Now;

                                        // mark it as detected
                                        d.Type = Device.DeviceType.Bothmatch;

                                        d.DynamicName = deviceName;

                                        d.DynamicConnectionParameters = from.ToString();

                                        d.GUID = guid;

                                        if (sameNetwork) d.Status = Device.StatusType.Online;
                                        else d.Status = Device.StatusType.OtherInterface;

                                        d.NoAuthUserLevel = noAuthUserLevel;

                                        d.GuiConnected = guiConnected;

                                        d.InterfaceAddress = localEndpoint.Address;
                                    }
                                }
                            }
                        }

                        // if the device is not there, add it
                        if (!found)
                        {
                            // Only a GUID that isn't known yet leads to a new Nonmanual device. A
                            // later reply with the same GUID updates that device.
                            if (sameNetwork) {
                                if (localEndpoint == null)
                                    Devices.Add(new Device(this, guid.ToString(), from.ToString(), deviceName, Device.DeviceType.Nonmanual, guid, DateTime.Now, Device.StatusType.Online, noAuthUserLevel, guiConnected));
                                else
                                    Devices.Add(new Device(this, guid.ToString(), from.ToString(), deviceName, Device.DeviceType.Nonmanual, guid, DateTime.Now, Device.StatusType.Online, noAuthUserLevel, guiConnected, "", localEndpoint.Address));
                            }
                            else {
                                if (localEndpoint == null)
                                    Devices.Add(new Device(this, guid.ToString(), from.ToString(), deviceName, Device.DeviceType.Nonmanual, guid, DateTime.Now, Device.StatusType.OtherInterface, noAuthUserLevel, guiConnected));
                                else
                                    Devices.Add(new Device(this, guid.ToString(), from.ToString(), deviceName, Device.DeviceType.Nonmanual, guid, DateTime.Now, Device.StatusType.OtherInterface, noAuthUserLevel, guiConnected, "", localEndpoint.Address));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. First the broadcast sockets are brought in line with the current local
        /// addresses, then the broadcast and the manual checks may run, then queued replies are
        /// read, and finally devices that have gone quiet are removed.
        /// </summary>
        public override void RefreshDevices()
        {
            IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());

            // close unneeded UdpClients
            for (int i = broadcastClients.Count - 1; i >= 0; i--) {
                UdpClient broadcastClient = broadcastClients[i];
                IPEndPoint interfaceIp = broadcastClient.Client.LocalEndPoint as IPEndPoint;
                if (interfaceIp != null) {
                    bool found = false;
                    foreach (IPAddress ip in ipEntry.AddressList) {
                        if (interfaceIp.Address.Equals(ip)) {
                            found = true;
                            break;
                        }
                    }

                    // if the interface doesn't exist anymore
                    if (!found) {
                        try {
                            broadcastClient.Close();
                        } catch {}
                        broadcastClients.Remove(broadcastClient);
                    }
                }
            }

            foreach (IPAddress ip in ipEntry.AddressList) {
                // ipv6 is not working for broadcast
                if (ip.AddressFamily == AddressFamily.InterNetwork) {
                    bool found = false;
                    // look if there is already a ip
                    foreach (UdpClient broadcastClient in broadcastClients) {
                        IPEndPoint interfaceIp = broadcastClient.Client.LocalEndPoint as IPEndPoint;
                        if (interfaceIp != null) {
                            if (interfaceIp.Address.Equals(ip)) {
                                found = true;
                                break;
                            }
                        }
                    }

                    // if the interface doesnt exists
                    if (!found) {
                        try {
                            // Port 0 lets the system pick a free port. Replies come back to this
                            // socket, which is what tells which interface a device answered on. An
                            // address that can't be bound is skipped and tried again on the next
                            // refresh.
                            UdpClient broadcastClient = new UdpClient(new IPEndPoint(ip, 0));

                            // grant the permisson to send broadcast
                            broadcastClient.EnableBroadcast = true;

                            broadcastClients.Add(broadcastClient);
                        } catch { }
                    }
                }
            }

            // lastRefresh starts at DateTime.MinValue, so the first refresh always broadcasts.
            if ((DateTime.Now - lastRefresh).TotalSeconds > broadcastDelay) {
                sendBroadcast();
                lastRefresh = DateTime.Now;
                // Updated after sending; replies read during this refresh are checked against the
                // new subnet list.
                networkAddresses = getNetworkInfomations();

                testOnlineStatusOfManualyDevices();
            }

            receiveDevices();

            // remove devices which wasn't detected anymore
            RemoveDevices(new TimeSpan(0, 0, 10));
        }

        private void testOnlineStatusOfManualyDevices()
        {
            foreach (Device d in Devices) {
                // Flag stays set until the worker for this device has finished.
                if ((d.Type == Device.DeviceType.Manual) && (!d.Flag)) {
                    d.Flag = true;

                    // create new thread
                    BackgroundWorker workerThread = new BackgroundWorker();
                    workerThread.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                    workerThread.RunWorkerAsync(d);
                }
            }
        }

        /// <summary>
        /// Parses a discovery reply. It checks that the declared length equals the packet size,
        /// reads the GUID at 9, the unauthenticated user level as a 32-bit value at 32, the GUI
        /// flag at 45, and the name as a length-prefixed UTF-8 string from 62 on. The last byte is
        /// the XOR checksum. It returns false and traces the reason for any reply that doesn't
        /// match.
        /// </summary>
        private bool readResponse(byte[] bytes, ref long GUID, ref string deviceName, ref int noAuthUserLevel, ref bool guiConnected)
        {
            // 62 bytes of fixed fields plus the checksum byte. An empty name gives exactly 63
            // bytes.
            if (bytes.Length < 62) {
                Transport.TraceReadFailed (new Exception ("PACKET TOO SHORT"));
                return false;
            }

            // The first two bytes hold the total length, high byte first. For example 0x00 0x40
            // means 64 bytes.
            if ((bytes[0] * 256) + bytes[1] != bytes.Length) {
                Transport.TraceReadFailed (new Exception ("WRONG PACKET LENGTH"));
                return false;
            }

            if ((bytes[2] != 0x30) || (bytes[3] != 0x00) || (bytes[4] != 0x01) ||
                (bytes[5] != 0x00) || (bytes[6] != 0x00)) {
                Transport.TraceReadFailed (new Exception ("NO SENSOR PACKET (not 0x30, 0x00, 0x01, 0x00, 0x00)"));
                return false;
            }

            if (bytes[7] != 0x01) {
                Transport.TraceReadFailed (new Exception ("WRONG FLAG"));
                return false;
            }

            if (bytes[8] != 0x05) {
                Transport.TraceReadFailed (new Exception ("NO BROADCAST RESPONSE"));
                return false;
            }

            GUID = bitconverter.ToInt64(bytes, 9);

            if ((bytes[17] != 0x00) || (bytes[18] != 0x00)) {
                Transport.TraceReadFailed (new Exception ("RESPONSE ERROR CODE NOT 0"));
                return false;
            }

            if ((bytes[19] != 0x00) || (bytes[20] != 0x02)) {
                Transport.TraceReadFailed (new Exception ("NO GET PROPERTY"));
                return false;
            }

            if ((bytes[21] != 0x00) || (bytes[22] != 0x03)) {
                Transport.TraceReadFailed (new Exception ("NOT 3 PROPERTIES"));
                return false;
            }

            if ((bytes[23] != 0x00) || (bytes[24] != 0x61)) {
                Transport.TraceReadFailed (new Exception ("WRONG PROPERTY NUMBER"));
                return false;
            }

            if ((bytes[25] != 0x00) || (bytes[26] != 0x00)) {
                Transport.TraceReadFailed (new Exception ("PROPERTY ERROR CODE NOT 0"));
                return false;
            }

            if (bytes[27] != 0x01) {
                Transport.TraceReadFailed (new Exception ("NO INT32"));
                return false;
            }

            if ((bytes[28] != 0x00) || (bytes[29] != 0x00) || (bytes[30] != 0x00) || (bytes[31] != 0x04)) {
                Transport.TraceReadFailed (new Exception ("WRONG LENGTH FOR INT32"));
                return false;
            }

            noAuthUserLevel = bitconverter.ToInt32(bytes, 32);

            if ((bytes[36] != 0x00) || (bytes[37] != 0x62)) {
                Transport.TraceReadFailed (new Exception ("WRONG PROPERTY NUMBER"));
                return false;
            }

            if ((bytes[38] != 0x00) || (bytes[39] != 0x00)) {
                Transport.TraceReadFailed (new Exception ("PROPERTY ERROR CODE NOT 0"));
                return false;
            }

            if (bytes[40] != 0x01) {
                Transport.TraceReadFailed (new Exception ("NO INT32"));
                return false;
            }

            if ((bytes[41] != 0x00) || (bytes[42] != 0x00) || (bytes[43] != 0x00) || (bytes[44] != 0x04)) {
                Transport.TraceReadFailed (new Exception ("WRONG LENGTH FOR INT32"));
                return false;
            }

            guiConnected = BoolConverter.ToBool(bitconverter.ToInt32(bytes, 45));

            if ((bytes[49] != 0x50) || (bytes[50] != 0x30)) {
                Transport.TraceReadFailed (new Exception ("WRONG PROPERTY NUMBER"));
                return false;
            }

            if ((bytes[51] != 0x00) || (bytes[52] != 0x00)) {
                Transport.TraceReadFailed (new Exception ("PROPERTY ERROR CODE NOT 0"));
                return false;
            }

            if (bytes[53] != 0x02) {
                Transport.TraceReadFailed (new Exception ("NO STRING"));
                return false;
            }

            int totalLength = bitconverter.ToInt32(bytes, 54);
            int stringLength = bitconverter.ToInt32(bytes, 58);

            // The name has to fit between offset 62 and the checksum byte, so it can be at most
            // Length - 63 bytes. The total length is 4 larger because it also counts its own
            // length field.
            if ((stringLength < 0) || (stringLength > bytes.Length - 63) || (totalLength != (stringLength + 4))) {
                Transport.TraceReadFailed (new Exception ("LENGTH PROBLEM"));
                return false;
            }

            using (MemoryStream stream = new MemoryStream(bytes))
            {
                stream.Position = 62;
                BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
                StringBuilder temp = new StringBuilder();
                try
                {
                    // Stops once 62 + stringLength bytes have been read. A multi-byte UTF-8
                    // character that crosses this limit is still read whole.
                    while (stream.Position < (62 + stringLength))
                    {
                        temp.Append(reader.ReadChar());
                    }
                }
                catch (EndOfStreamException)
                {
                    Transport.TraceReadFailed (new Exception ("LENGTH PROBLEM"));
                    return false;
                }
                catch (ArgumentException)
                {
                    Transport.TraceReadFailed (new Exception ("LENGTH PROBLEM"));
                    return false;
                }
                finally
                {
                    // Whatever was read so far is stored, even when parsing fails.
                    deviceName = temp.ToString();
                }
            }

            // Checksum.xor runs over the whole packet, and the result is compared with the last
            // byte.
            if (Checksum.xor(bytes) != bytes[bytes.Length - 1]) {
                Transport.TraceReadFailed (new Exception ("WRONG CHECKSUM"));
                return false;
            }

            return true;
        }
    }
}
