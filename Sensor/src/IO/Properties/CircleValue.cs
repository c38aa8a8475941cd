/*
 * Carries a Circle as a fixed 12-byte property value: X, Y and Radius, each written and read as a
 * 32-bit integer in that order. ReadData accepts only a length of exactly DataSize, and
 * CircleValueBuilder supplies a zero circle as the default.
 */
using System;
using System.IO;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports a Circle (center point + radius)
	/// </summary>
	public class CircleValue : Value
	{
		public static readonly byte CircleTypeCode = 16;
		public static readonly Circle DefaultValue = new Circle(0,0,0);
		/// <summary>
		///  x,y,radius
		/// </summary>
		protected internal static readonly int DataSize = 12;

		public CircleValue()
			: this(DefaultValue)
		{
		}

		public CircleValue(Circle value)
			: base(CircleTypeCode)
		{
			this.value = value;
		}

		public Circle Value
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

			if (length != DataSize)
				ThrowInvalidDataSize(length);

			// The order X, Y, Radius must match WriteData. For example, a circle at (5, 7) with
			// radius 3 travels as the 12 bytes of 5, 7 and 3, each a little-endian Int32.
			value.X = reader.ReadInt32();
			value.Y = reader.ReadInt32();
			value.Radius = reader.ReadInt32();
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			writer.Write(value.X);
			writer.Write(value.Y);
			writer.Write(value.Radius);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		private Circle value;
	}

	/// <summary>
	/// Responsible for producing new <see cref="CircleValue"/> objects.
	/// </summary>
	/// <seealso cref="CircleValue"/>
	internal class CircleValueBuilder : ValueBuilder
	{
		public CircleValueBuilder()
			: base(CircleValue.CircleTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new CircleValue(CircleValue.DefaultValue);
		}
	}
}
