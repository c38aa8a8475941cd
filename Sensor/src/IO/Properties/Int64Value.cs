/*
 * Carries a signed 64-bit integer as an 8-byte property value under type code 12. It is read with
 * ReadInt64 and written through the Value property. Int64ValueBuilder supplies 0 as the default.
 */
using System;
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a signed 64-bit integer.
	/// </summary>
	public class Int64Value : Value
	{
		public static readonly byte Int64TypeCode = 12;
		protected internal static int DataSize = 8;
		public static readonly long DefaultValue = 0;

		public Int64Value(long longValue)
			: base(Int64TypeCode)
		{
			value = longValue;
		}

		public long Value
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

			// Only a length of exactly 8 is accepted.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			value = reader.ReadInt64();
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
		/// Matches only another Int64Value holding the same long. The type test means an Int32Value
		/// and an Int64Value are never equal to each other.
		/// </summary>
		public override bool IsEqualTo(Value other)
		{
			Int64Value intValue = other as Int64Value;
			if (intValue != null)
				return value.Equals(intValue.value);
			return false;
		}

		#region Fields

		private long value;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="Int64Value"/> objects.
	/// </summary>
	/// <seealso cref="Int64Value"/>
	internal class Int64ValueBuilder : ValueBuilder
	{
		public Int64ValueBuilder()
			: base(Int64Value.Int64TypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new Int64Value(Int64Value.DefaultValue);
		}
	}
}
