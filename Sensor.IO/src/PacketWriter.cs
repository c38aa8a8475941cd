using System.IO;
using Foundation.IO;
using Foundation.IO.Protocols;
using Sensor.IO.Properties;

namespace Sensor.IO
{
	// Binary writer for primitive types that writes in big endian.
	public class PacketWriter : ByteOrderingBinaryWriter
	{
		/// <summary>
		/// Encoding and byte order come from Protocol so written packets match blocks read with
		/// CreateBlockReader.
		/// </summary>
		public PacketWriter(Stream baseStream)
			: base(baseStream, StringValue.TextEncoding, Protocol.ByteOrder)
		{

		}
	}
}
