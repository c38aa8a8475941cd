/*
 * Wraps a Position as a property value whose payload is always exactly DataSize bytes (12): X, Y
 * and Rotation in that order. ReadData rejects any other length before reading, and WriteData
 * writes the same three fields in the same order. PositionValueBuilder registers type code 8 and
 * yields a value holding DefaultValue (0, 0, 0).
 */
using System;
using System.IO;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Summary description for PositionValue.
	/// </summary>
	public class PositionValue : Value
	{
		public static readonly Position DefaultValue = new Position(0,0,0);
		public static readonly byte PositionTypeCode = 8;
		private Position value;

		public PositionValue() : this(PositionValue.DefaultValue)
		{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value"></param>
		public PositionValue(Position value) : base(PositionValue.PositionTypeCode)
		{
			this.value = value;
		}
	
		public Position Value
		{
			get
			{
				return value;
			}
		}

		public override int Size
		{
			// Constant, independent of the stored coordinates, which keeps the header written by
			// WriteThrough consistent with ReadData's exact-length check.
			get { return DataSize; }
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (reader==null)
            {
                throw new ArgumentNullException("reader");
            }

			// Requires an exact match, so a length of 11 or 13 both throw before anything is
			// consumed.
			if (length!=PositionValue.DataSize)
            {
                this.ThrowInvalidDataSize(length);
            }
			this.value.X = reader.ReadInt32();
			this.value.Y = reader.ReadInt32();
			this.value.Rotation = reader.ReadInt32();
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			writer.Write(this.value.X);
			writer.Write(this.value.Y);
			writer.Write(this.value.Rotation);
		}
		
		public override string ToString()
		{
			return this.value.ToString();
		}

		protected internal static readonly int DataSize = 3*4; // 3 x sizeof(Int 32)
	}

	public class PositionValueBuilder : ValueBuilder
	{
		public PositionValueBuilder() : base(PositionValue.PositionTypeCode)
		{}

		public override Value BuildDefaultValue()
		{
			return new PositionValue();
		}
	}
}
