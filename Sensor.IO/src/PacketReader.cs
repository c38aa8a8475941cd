/*
 * A binary reader for packet data that uses the protocol's text encoding and byte order.
 */
using System.IO;

using Sensor.Properties;
using Foundation.IO;

namespace Sensor.IO 
{
    public class PacketReader : ByteOrderingBinaryReader 
	{
		public PacketReader(Stream baseStream) : base(baseStream, Sensor.IO.Properties.StringValue.TextEncoding, Sensor.IO.Protocol.ByteOrder)
		{
		}

	}// class
}// namespace
