/*
 * Wraps a single byte as a packet type, with named constants for the values 0 to 5 and implicit
 * conversions both ways, so a PacketType and a raw byte can stand in for each other.
 */
using System;

namespace Sensor.IO
{
	public struct PacketType
	{
		public static readonly PacketType Token = new PacketType(0);
		public static readonly PacketType Request = new PacketType(1);
		public static readonly PacketType Response = new PacketType(2);
		public static readonly PacketType KeepAlive = new PacketType(3);
		public static readonly PacketType UdpRequest = new PacketType(4);
		public static readonly PacketType UdpResponse = new PacketType(5);

		private Byte value;

		public PacketType(Byte value)
		{
			this.value = value;
		}

		public override int GetHashCode()
		{
			// The byte widens to int, so distinct values never share a hash; Response hashes to 2.
			return value;
		}

		public override bool Equals(object obj)
		{
			bool result = false;

			if (obj != null) {
				if (obj is PacketType) {
					if (this.value.Equals(((PacketType)obj).value)) {
						result = true;
					}
				}
				else if (obj is byte) {
					// Only a boxed byte reaches this test; a boxed int 2 fails both type checks
					// and compares unequal to Response.
					if (this.value.Equals(obj)) {
						result = true;
					}
				}
			}

			return result;
		}

		public static implicit operator PacketType(byte b)
		{
			return new PacketType(b);
		}

		public static implicit operator byte(PacketType t)
		{
			return t.value;
		}
	}
}
