/*
 * Carries a System.Drawing.Point as an 8-byte property value: X then Y as two 32-bit integers.
 * PointValueBuilder, declared first, produces a PointValue at the origin.
 */
using System;
using System.Drawing;
using System.IO;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Responsible for producing new <see cref="PointValue"/> objects.
	/// </summary>
	/// <seealso cref="PointValue"/>
	public class PointValueBuilder : ValueBuilder
	{
		public PointValueBuilder()
			: base(PointValue.PointTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new PointValue();
		}
	}

	/// <summary>
	/// Transports a <see cref="Point"/> struct.
	/// </summary>
	public class PointValue : Value
	{
		public static readonly byte PointTypeCode = 13;
		public static readonly Point DefaultValue = new Point(0, 0);
		/// <summary>
		///  x,y
		/// </summary>
		protected internal static readonly int DataSize = 8;

		public PointValue()
			: this(DefaultValue)
		{
		}

		public PointValue(Point value)
			: base(PointTypeCode)
		{
			this.value = value;
		}

		public Point Value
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

			// Only an exact length of 8 is accepted.
			if (length != DataSize)
				ThrowInvalidDataSize(length);

			// Point is a struct, so these assignments change only this instance's copy, never the
			// shared DefaultValue.
			value.X = reader.ReadInt32();
			value.Y = reader.ReadInt32();
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			// Writing X before Y keeps the layout ReadData expects.
			writer.Write(value.X);
			writer.Write(value.Y);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		private Point value;
	}
}
