/*
 * Carries a Position as a fixed 12-byte property value under type code 14: X, Y and Rotation as
 * three 32-bit integers, in that order on both read and write. LineValueBuilder, declared first,
 * produces a LineValue at the all-zero default position.
 */
using System;
using System.IO;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	public class LineValueBuilder : ValueBuilder
	{
		public LineValueBuilder() : base(LineValue.LineTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new LineValue();
		}
	}

	public class LineValue : Value
	{
		public static readonly byte LineTypeCode = 14;
		public static readonly Position DefaultValue = new Position(0, 0, 0);
		/// <summary>
		///  x,y,rotation
		/// </summary>
		protected internal static readonly int DataSize = 12;

		public LineValue()
			: this(DefaultValue)
		{
		}

		public LineValue(Position value)
			: base(LineTypeCode)
		{
			this.value = value;
		}

		public Position Value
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

			// Only an exact length of 12 is accepted, matching the three Int32 fields.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			// The field order must stay X, Y, Rotation to match WriteData.
			value.X = reader.ReadInt32();
			value.Y = reader.ReadInt32();
			value.Rotation = reader.ReadInt32();
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			writer.Write(value.X);
			writer.Write(value.Y);
			writer.Write(value.Rotation);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		private Position value;
	}
}
