/*
 * Writes a short, an int and a float big-endian, checks the exact bytes, and reads them back with
 * the matching reader.
 */
using System.IO;
using Foundation;
using Foundation.IO;
using Xunit;

namespace Tests.Foundation
{
    public class ByteOrderingTests
    {
        [Fact]
        public void BigEndianValuesRoundTripInNetworkOrder()
        {
            MemoryStream stream = new MemoryStream();
            ByteOrderingBinaryWriter writer = new ByteOrderingBinaryWriter(stream, ByteOrder.BigEndian);
            writer.Write((short)0x1234);
            writer.Write(0x01020304);
            writer.Write(1.5f);
            // Flush makes sure the writer's bytes are in the stream before ToArray copies it.
            writer.Flush();

            byte[] bytes = stream.ToArray();
            // 0x1234 gives 12 34 and 0x01020304 gives 1 2 3 4. 1.5f is IEEE 754 single 0x3FC00000,
            // giving 3F C0 0 0, most significant byte first.
            Assert.Equal(new byte[] { 0x12, 0x34, 1, 2, 3, 4, 0x3F, 0xC0, 0, 0 }, bytes);

            ByteOrderingBinaryReader reader = new ByteOrderingBinaryReader(new MemoryStream(bytes), ByteOrder.BigEndian);
            Assert.Equal((short)0x1234, reader.ReadInt16());
            Assert.Equal(0x01020304, reader.ReadInt32());
            Assert.Equal(1.5f, reader.ReadSingle());
        }
    }
}
