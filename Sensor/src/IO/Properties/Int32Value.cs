/*
 * Carries a signed 32-bit integer as a 4-byte property value. ReadData accepts only a length equal
 * to DataSize and reads one Int32. WriteData writes the Value property, and Int32ValueBuilder
 * supplies 0 as the default.
 */
using System;
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a signed 32-bit integer.
	/// </summary>
	public class Int32Value : Value
	{
		public static readonly byte Int32TypeCode = 1;
		protected internal static int DataSize = 4;
		public static readonly int DefaultValue = 0;

		public Int32Value(int intValue)
			: base(Int32TypeCode)
		{
			value = intValue;
		}

		public int Value
		{
			get { return value; }
		}

		public override int Size
		{
			get { return DataSize; }
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Only a length of exactly 4 is accepted, so a value framed as an 8-byte Int64 cannot
			// be read as an Int32.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			value = reader.ReadInt32();
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			writer.Write(Value);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		/// <summary>
		/// Equal only to another Int32Value holding the same number; an Int64Value of 5 does not
		/// match an Int32Value of 5.
		/// </summary>
		public override bool IsEqualTo(Value other)
		{
			Int32Value intValue = other as Int32Value;
			if (intValue != null)
				return value.Equals(intValue.value);
			return false;
		}

		private int value;
	}

	/// <summary>
	/// Responsible for producing new <see cref="Int32Value"/> objects.
	/// </summary>
	/// <seealso cref="Int32Value"/>
	public class Int32ValueBuilder : ValueBuilder
	{
		public Int32ValueBuilder()
			: base(Int32Value.Int32TypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new Int32Value(Int32Value.DefaultValue);
		}
	}
}
