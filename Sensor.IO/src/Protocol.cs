using System;
using System.IO;
using Foundation;
using Foundation.IO;
using Foundation.IO.Protocols;
using Sensor.Properties;
using Sensor.IO.Properties;

namespace Sensor.IO
{
	// Contains protocol-specific behaviors. 
	internal static class Protocol
	{
		[Flags]
		public enum BlockFlags : byte
		{
			None = 0x00,
			StartBlock = 0x01,
			BlockFollows = 0x02,
		}

		public static ByteOrder ByteOrder
		{
			get { return ByteOrder.BigEndian; }
		}

		public static BinaryWriter CreateBlockWriter(CaltatraBlock block)
		{
			return new ByteOrderingBinaryWriter(block, StringValue.TextEncoding, ByteOrder);
		}

		public static BinaryReader CreateBlockReader(CaltatraBlock block)
		{
			return new ByteOrderingBinaryReader(block, StringValue.TextEncoding, ByteOrder);
		}

		public static CaltatraBlock CreateBlock()
		{
			// Creates a new Caltatra extended escape command block. This is the only command block used.
            CaltatraBlock block = new CaltatraBlock(Protocol.caltatraEscapeCommandCode);

			// Resize to minimum size - for faster allocation. The final size of the block is determined at transmission time
			block.SetLength(minimumCaltatraBlockDataSize);
			
			// We need to write the Caltatra extended command code...
			BinaryWriter writer = Protocol.CreateBlockWriter(block);
            // Written as an Int32 in big-endian order, filling offsets 0 to 3 before the flags
            // byte at offset 4.
            writer.Write(Protocol.caltatraSensorEscapeCommandCode);

			// Write a dummy flags value to leave space.
			writer.Write((byte)0);

			return block;
		}

		public static void SetBlockFlags(CaltatraBlock block, BlockFlags flags)
		{
			if (block == null) {
				throw new ArgumentNullException("block");
			}
			// Shorter blocks have no flags byte at offset 4.
			if (block.Length < Protocol.minimumCaltatraBlockDataSize) {
				throw new ArgumentException("block");
			}

			BinaryWriter writer = CreateBlockWriter(block);

			// Seek the position of the flag data 
			long originalPosition = block.Position;
			block.Seek((int)CaltatraBlockOffset.BlockFlags, SeekOrigin.Begin);
			writer.Write((byte)flags);

			// Leave old position at stream.
			block.Seek(originalPosition, SeekOrigin.Begin);

		}

		public static BlockFlags GetBlockFlags(CaltatraBlock block)
		{
			if (block == null) {
				throw new ArgumentNullException("block");
			}
			if (block.Length < Protocol.minimumCaltatraBlockDataSize) {
				throw new ArgumentException("block");
			}

			BinaryReader reader = CreateBlockReader(block);

			// Seek to the flags position
			long originalPosition = block.Position;
			block.Seek((int)CaltatraBlockOffset.BlockFlags, SeekOrigin.Begin);
			byte value = reader.ReadByte();

			// Leave old position at stream.
			block.Seek(originalPosition, SeekOrigin.Begin);

			return (BlockFlags)value;
		}

		public static void SeekToStartOfUserData(CaltatraBlock block)
		{
			if (block == null) {
				throw new ArgumentNullException("block");
			}
			if (block.Length < Protocol.minimumCaltatraBlockDataSize) {
				throw new ArgumentException("block");
			}

			block.Seek((int)CaltatraBlockOffset.UserData, SeekOrigin.Begin);
		}

		public static int GetUserDataSize(CaltatraBlock block)
		{
			if (block == null) {
				throw new ArgumentNullException("block");
			}
			if (block.Length < Protocol.minimumCaltatraBlockDataSize) {
				throw new ArgumentException("block");
			}

			// For example a 105-byte block has 100 bytes of user data.
			return (int)block.Length - Protocol.minimumCaltatraBlockDataSize;
		}

		private enum CaltatraBlockOffset : int
		{
			ExtendedCaltatraCommandCode = 0,
			BlockFlags = 4,
			UserData = 5
		}

		// Defines the major XOI command defintions
		private static byte caltatraEscapeCommandCode = 0x30;
		private static int caltatraSensorEscapeCommandCode = 0x00010000;

		// What is always needed: Code, BlockFlags = 5 Byte
		private static int minimumCaltatraBlockDataSize = sizeof(Int32) + sizeof(Byte);
	}
}
