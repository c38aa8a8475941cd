/*
 * Carries a float as a 4-byte property value, read with ReadSingle and written through
 * BinaryWriter. ReadData accepts only a length equal to DataSize, and FloatValueBuilder supplies 0
 * as the default.
 */
using System;
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a float value.
	/// </summary>
	public class FloatValue : Value
	{
		public static readonly byte FloatTypeCode = 10;
		protected internal static int DataSize = 4;
		public static readonly float DefaultValue = 0f;

		public FloatValue(float floatValue)
			: base(FloatTypeCode)
		{
			value = floatValue;
		}

		public float Value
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

			// Only an exact length of 4 is accepted, so a double-sized length of 8 is rejected as
			// well.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			value = reader.ReadSingle();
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
		/// Equal only to another FloatValue, compared with float.Equals. NaN therefore matches NaN,
		/// but a DoubleValue holding the same number never matches.
		/// </summary>
		public override bool IsEqualTo(Sensor.IO.Properties.Value other)
		{
			FloatValue floatValue = other as FloatValue;
			if (floatValue != null)
				return value.Equals(floatValue.value);
			return false;
		}

		#region Private

		#endregion

		#region Fields

		private float value;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="FloatValue"/> objects.
	/// </summary>
	/// <seealso cref="FloatValue"/>
	public class FloatValueBuilder : ValueBuilder
	{
		public FloatValueBuilder()
			: base(FloatValue.FloatTypeCode)
		{
		}

		public override Sensor.IO.Properties.Value BuildDefaultValue()
		{
			return new FloatValue(FloatValue.DefaultValue);
		}
	}
}
