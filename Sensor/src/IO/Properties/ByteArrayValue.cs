/*
 * Carries a raw byte array as a property value with no length prefix of its own. Size is simply
 * the array length, WriteData emits the bytes unchanged, and ReadData takes its byte count from
 * the length the caller passes in. ByteArrayValueBuilder pairs type code 0 with an empty-array
 * default.
 */
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports byte arrays.
	/// </summary>
	public class ByteArrayValue : Value
	{
		public static readonly byte ByteArrayTypeCode = (byte)0;

		/// <param name="value">If null array will be treated as if it is 0 bytes</param>
		public ByteArrayValue(byte []value)
			: this(value, ByteArrayTypeCode)
		{
		}

		/// <param name="value">If null array will be treated as if it is 0 bytes</param>
		protected ByteArrayValue(byte []value, byte typeCode)
			: base(typeCode)
		{
			this.value = value;
		}

		public byte[] Value
		{
			get { return value; }
		}

		public override int Size
		{
			get
			{
				int size = 0;
				if (value != null)
				{
					size = value.Length;
				}
				return size;
			}
		}

		#region Private

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (length < 0)
				ThrowInvalidDataSize(length);

			value = reader.ReadBytes(length);
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			// A null array writes nothing and reports Size 0, so it reads back as an empty array
			// rather than null.
			if (value != null)
				writer.Write(value);
		}

		public override string ToString()
		{
			if (value != null)
				return value.ToString();
			else
				return "null";
		}

		#endregion

		#region Fields

		private byte[] value;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="ByteArrayValue"/> objects.
	/// </summary>
	/// <seealso cref="ByteArrayValue"/>
	public class ByteArrayValueBuilder : ValueBuilder
	{
		public ByteArrayValueBuilder()
			: base(ByteArrayValue.ByteArrayTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new ByteArrayValue(new byte[0]);
		}
	}
}
