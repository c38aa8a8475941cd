/*
 * Carries a double as an 8-byte property value, read with BinaryReader.ReadDouble and written
 * through BinaryWriter.Write. ReadData insists the incoming length equals DataSize, and
 * DoubleValueBuilder supplies 0.0 as the default.
 */
using System;
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a double value.
	/// </summary>
	public class DoubleValue : Value
	{
		public static readonly byte DoubleTypeCode = 11;
		protected internal static int DataSize = 8;
		public static readonly double DefaultValue = 0.0;

		public DoubleValue(double doubleValue)
			: base(DoubleTypeCode)
		{
			value = doubleValue;
		}

		public double Value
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

			// Only an exact length of 8 is accepted; a length of 4 or 12 goes to
			// ThrowInvalidDataSize.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			value = reader.ReadDouble();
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
		/// Equal only to another DoubleValue. double.Equals treats NaN as equal to NaN, unlike ==,
		/// so two NaN values compare equal here.
		/// </summary>
		public override bool IsEqualTo(Sensor.IO.Properties.Value other)
		{
			DoubleValue doubleValue = other as DoubleValue;
			if (doubleValue != null)
				return value.Equals(doubleValue.value);
			return false;
		}

		#region Fields

		private double value;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="DoubleValue"/> objects.
	/// </summary>
	/// <seealso cref="DoubleValue"/>
	internal class DoubleValueBuilder : ValueBuilder
	{
		public DoubleValueBuilder()
			: base(DoubleValue.DoubleTypeCode)
		{
		}

		public override Sensor.IO.Properties.Value BuildDefaultValue()
		{
			return new DoubleValue(DoubleValue.DefaultValue);
		}
	}
}
