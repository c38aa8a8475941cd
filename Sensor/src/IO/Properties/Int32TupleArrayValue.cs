/*
 * Carries an array of integer pairs, held as an int[n, 2], as a count-prefixed property value: a
 * 32-bit pair count followed by each pair as two 32-bit integers. The count written is Length / 2,
 * because Length of a two-dimensional array counts every cell. A null array is written as count 0.
 * Int32TupleArrayValueBuilder supplies an empty int[0, 2] as the default.
 */
using System;
using System.IO;
using Foundation;

namespace Sensor.IO.Properties
{
	public class Int32TupleArrayValue : Value
	{
		public static readonly byte Int32TupleArrayTypeCode = 17;

		/// <summary>
		/// Bytes per element in this type's representation.
		/// </summary>
		internal static readonly int ElementSize = 4;
		/// <summary>
		/// Explicit bytes for this class only, not including subclasses.
		/// </summary>
		internal static readonly int StaticSize = 4;

		public Int32TupleArrayValue(int[,] value)
			: base(Int32TupleArrayTypeCode)
		{
			this.value = value;
		}

		public int[,] Value
		{
			get { return value; }
		}

		public override int Size
		{
			get
			{
				int size = StaticSize;
				if (value != null)
				{
					// Length counts both columns, so n pairs take 4 + 2n * 4 bytes; three pairs
					// take 4 + 24 = 28.
					size += value.Length * ElementSize;
				}
				return size;
			}
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if(length < StaticSize)
				ThrowInvalidDataSize( length );

			// This is a pair count, not an int count: numInts = 3 reads six integers into three
			// rows. A negative count is rejected.
			int numInts = reader.ReadInt32();
			if( numInts < 0 )
				throw new InvalidDataException(ResourceUtils.FormatString(this,
				                                                          "ErrorIntArrayCountCanNotBeNegative",
				                                                          numInts));
			
			value = new int[numInts, 2];
			for( int index = 0; index < numInts; index++ )
			{
				value[index, 0] = reader.ReadInt32();
				value[index, 1] = reader.ReadInt32();
			}
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			int numPairs = 0;
			if( value != null )
				numPairs = value.Length / 2;
			writer.Write(numPairs);
			if( value != null )
			{
				for( int index = 0; index < numPairs; index++ )
				{
					writer.Write(value[index, 0]);
					writer.Write(value[index, 1]);
				}
			}
		}

		/// <summary>
		/// Equal only to another Int32TupleArrayValue with the same cell count whose pairs match
		/// row by row.
		/// </summary>
		public override bool IsEqualTo(Value other)
		{
			Int32TupleArrayValue intOther = other as Int32TupleArrayValue;
			if (intOther == null)
				return false;
			if (value.Length != intOther.value.Length)
				return false;
			
			// Length / 2 is the number of rows, so each iteration checks both cells of one pair.
			for (int idx = 0; idx < value.Length / 2; idx++)
			{
				if (!value[idx, 0].Equals(intOther.value[idx, 0]))
					return false;
				if (!value[idx, 1].Equals(intOther.value[idx, 1]))
					return false;
			}

			return true;
		}

		public override string ToString()
		{
			if (value != null)
				return value.ToString();
			else
				return "null";
		}

		private int[,] value;
	}

	/// <summary>
	/// Responsible for producing new <see cref="Int32TupleArrayValue"/> objects.
	/// </summary>
	/// <seealso cref="Int32TupleArrayValue"/>
	public class Int32TupleArrayValueBuilder : ValueBuilder
	{
		public Int32TupleArrayValueBuilder()
			: base(Int32TupleArrayValue.Int32TupleArrayTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new Int32TupleArrayValue(new int[0,2]);
		}
	}
}
