/*
 * Carries an int array as a count-prefixed property value: a 32-bit element count followed by each
 * element as a 32-bit integer. Size, WriteData and ReadData all follow that layout. A null array
 * is written as count 0, so it reads back as an empty array. Int32ArrayValueBuilder supplies an
 * empty array as the default.
 */
using System;
using System.IO;
using Foundation;

namespace Sensor.IO.Properties
{
	public class Int32ArrayValue : Value
	{
		public static readonly byte Int32ArrayTypeCode = 3;

		/// <summary>
		/// Bytes per element in this type's representation.
		/// </summary>
		internal static readonly int ElementSize = 4;
		/// <summary>
		/// Explicit bytes for this class only, not including subclasses.
		/// </summary>
		internal static readonly int StaticSize = 4;

		public Int32ArrayValue(int[] value)
			: base(Int32ArrayTypeCode)
		{
			this.value = value;
		}

		public int[] Value
		{
			get { return value; }
		}

		public override int Size
		{
			get
			{
				// Four bytes for the count plus four per element; for {7, 8, 9} that is 4 + 3 * 4
				// = 16.
				int size = StaticSize;
				if (value != null)
				{
					size += value.Length * ElementSize;
				}
				return size;
			}
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if(length < StaticSize)
				ThrowInvalidDataSize( length );

			// The element count comes from the stream, not from length. A negative count is
			// rejected with InvalidDataException before the array is allocated.
			int numInts = reader.ReadInt32();
			if( numInts < 0 )
				throw new InvalidDataException(ResourceUtils.FormatString(this,
				                                                          "ErrorIntArrayCountCanNotBeNegative",
				                                                          numInts));
			value = new int[numInts];
			for( int index = 0; index < numInts; index++ )
			{
				value[index] = reader.ReadInt32();
			}
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			int numInts = 0;
			if( value != null )
				numInts = value.Length;
			writer.Write(numInts);
			if( value != null )
			{
				foreach( int x in value )
				{
					writer.Write(x);
				}
			}
		}

		/// <summary>
		/// Equal only to another Int32ArrayValue of the same length whose elements match position
		/// by position.
		/// </summary>
		public override bool IsEqualTo(Value other)
		{
			Int32ArrayValue intOther = other as Int32ArrayValue;
			if (intOther == null)
				return false;
			if (value.Length != intOther.value.Length)
				return false;
			for (int idx = 0; idx < value.Length; idx++)
				if (!value[idx].Equals(intOther.value[idx]))
					return false;
			return true;
		}

		public override string ToString()
		{
			if (value != null)
				return value.ToString();
			else
				return "null";
		}

		private int[] value;
	}

	/// <summary>
	/// Responsible for producing new <see cref="Int32ArrayValue"/> objects.
	/// </summary>
	/// <seealso cref="Int32ArrayValue"/>
	public class Int32ArrayValueBuilder : ValueBuilder
	{
		public Int32ArrayValueBuilder()
			: base(Int32ArrayValue.Int32ArrayTypeCode)
		{
		}

		public override Value BuildDefaultValue()
		{
			return new Int32ArrayValue(new int[0]);
		}
	}
}
