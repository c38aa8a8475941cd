using System;
using System.Linq;
using System.Text;

namespace Foundation
{
	/// <summary>Converts base data types to an array of bytes with a specialized byte order and an array of bytes to base data types with a specialized byte order.</summary>
	public class ByteOrderingBitConverter
	{
		#region Methods (Conversion)

		/// <summary>
		/// Chosen once per byte order in the DataByteOrder setter, so conversions never test the
		/// order on every call.
		/// </summary>
		private delegate byte[] ConversionHandler(byte[] data, int offset, uint length);
		private ConversionHandler Conversion;
		
		private byte[] CopyBytes(byte[] data, int offset, uint length)
		{
			if (data == null) throw new ArgumentNullException("data must not be null.");
			// data.Length - length is computed in 64 bits because length is unsigned, so a length
			// larger than the array makes the bound negative and every offset fails; for example,
			// length 8 on a 4-byte array gives -4.
			if (offset < 0 || offset > (data.Length - length)) throw new ArgumentOutOfRangeException("offset");
			byte[] resultData = new byte[length];
			// Always returns a new array, so callers may change the result without affecting the
			// input.
			Array.Copy(data, offset, resultData, 0, length);
			return resultData;
		}

		private byte[] SwapBytes(byte[] data, int offset, uint length)
		{
			if (data == null) throw new ArgumentNullException("data");
			// Same bounds rule as CopyBytes: offset + length must not exceed data.Length.
			if (offset < 0 || offset > (data.Length - length)) throw new ArgumentOutOfRangeException("offset");
			byte[] resultData = new byte[length];
			Array.Copy(data, offset, resultData, 0, length);
			// Reversing the copied slice turns host order into the other order; for a 4-byte int,
			// bytes 01 02 03 04 become 04 03 02 01.
			Array.Reverse(resultData);
			return resultData;
		}

		#endregion

		#region Property

		private ByteOrder dataByteOrder;
		
		/// <summary>Gets or sets the byte order of the converter.</summary>
		public ByteOrder DataByteOrder
		{
			get { return dataByteOrder; }
			set
			{
				dataByteOrder = value;
				// If the requested order equals the host order, bytes are copied as they are;
				// otherwise they are reversed. This must run on every assignment so Conversion
				// never stays stale.
				if (dataByteOrder.Equals(ByteOrder.Host)) Conversion = CopyBytes; else Conversion = SwapBytes;
			}
		}

		/// <summary>Gets a value indicating whether the byte order of the converter is little endian or not.</summary>
		public bool IsLittleEndian
		{
			get { return (DataByteOrder.Equals(ByteOrder.LittleEndian)); }
		}

		#endregion

		#region Constructor

		/// <summary>Initializes a new instance of the <see cref="ByteOrderingBitConverter"/> class that has byte order of the host.</summary>
		public ByteOrderingBitConverter() : this(ByteOrder.Host)
		{

		}

		/// <summary>Initializes a new instance of the <see cref="ByteOrderingBitConverter"/> class that has the specified <paramref name="order"/>.</summary>
		/// <param name="order">A <see cref="ByteOrder"/> that the new instance has.</param>
		public ByteOrderingBitConverter(ByteOrder order)
		{
			// Assigning through the property rather than the field is needed so that Conversion is
			// set before any conversion runs.
			this.DataByteOrder = order;
		}

		#endregion

		#region Methods (GetBytes)

		/// <summary>Returns the specified <see cref="Boolean"/> value as an array of bytes.</summary>
		/// <param name="value">A <see cref="Boolean"/> value.</param>
		/// <returns>An array of bytes with a length of one.</returns>
		public byte[] GetBytes(bool value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			// BitConverter.GetBytes produces host order; Conversion then rearranges it into
			// DataByteOrder. A one-byte value comes back unchanged whichever order is set.
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified <see cref="Char"/> value as an array of bytes.</summary>
		/// <param name="value">A <see cref="Char"/> value.</param>
		/// <returns>An array of bytes with a length of two.</returns>
		public byte[] GetBytes(char value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified double-precision floating point value as an array of bytes.</summary>
		/// <param name="value">A double-precision floating point number.</param>
		/// <returns>An array of bytes with a length of eight.</returns>
		public byte[] GetBytes(double value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 16-bit signed integer as an array of bytes.</summary>
		/// <param name="value">A 16-bit signed integer.</param>
		/// <returns>An array of bytes with a length of two.</returns>
		public byte[] GetBytes(short value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 32-bit signed integer as an array of bytes.</summary>
		/// <param name="value">A 32-bit signed integer.</param>
		/// <returns>An array of bytes with a length of four.</returns>
		public byte[] GetBytes(int value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 64-bit signed integer as an array of bytes.</summary>
		/// <param name="value">A 64-bit signed integer.</param>
		/// <returns>An array of bytes with a length of eight.</returns>
		public byte[] GetBytes(long value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified single-precision floating point value as an array of bytes.</summary>
		/// <param name="value">A single-precision floating point number.</param>
		/// <returns>An array of bytes with a length of four.</returns>
		public byte[] GetBytes(float value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 16-bit unsigned integer value as an array of bytes.</summary>
		/// <param name="value">A 16-bit unsigned integer.</param>
		/// <returns>An array of bytes with a length of two.</returns>
		[CLSCompliant(false)]
		public byte[] GetBytes(ushort value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 32-bit unsigned integer value as an array of bytes.</summary>
		/// <param name="value">A 32-bit unsigned integer.</param>
		/// <returns>An array of bytes with a length of four.</returns>
		[CLSCompliant(false)]
		public byte[] GetBytes(uint value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		/// <summary>Returns the specified 64-bit unsigned integer value as an array of bytes.</summary>
		/// <param name="value">A 64-bit unsigned integer.</param>
		/// <returns>An array of bytes with a length of eight.</returns>
		[CLSCompliant(false)]
		public byte[] GetBytes(ulong value)
		{
			byte[] returnData = BitConverter.GetBytes(value);
			return Conversion(returnData, 0, (uint)returnData.Length);
		}

		#endregion

		#region Methods (ToXxx)

		/// <summary>Returns a <see cref="Boolean"/> value converted from one byte at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>true if the byte at startIndex in value is non-zero; otherwise, false.</returns>
		public bool ToBoolean(byte[] data, int startIndex)
		{
			// The slice is first moved into host order so BitConverter, which always reads host
			// order, can decode it from index 0.
			byte[] returnData = Conversion(data, startIndex, sizeof(bool));
			return BitConverter.ToBoolean(returnData, 0);
		}

		/// <summary>Returns a Unicode character converted from two bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A character formed by two bytes beginning at startIndex.</returns>
		public char ToChar(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(char));
			return BitConverter.ToChar(returnData, 0);
		}

		/// <summary>Returns a double-precision floating point number converted from eight bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A double precision floating point number formed by eight bytes beginning at startIndex.</returns>
		public double ToDouble(byte[] data, int startIndex)
		{
			// Out-of-range startIndex surfaces as ArgumentOutOfRangeException from Conversion,
			// before BitConverter is reached.
			byte[] returnData = Conversion(data, startIndex, sizeof(double));
			return BitConverter.ToDouble(returnData, 0);
		}

		/// <summary>Returns a 16-bit signed integer converted from two bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 16-bit signed integer formed by two bytes beginning at startIndex.</returns>
		public short ToInt16(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(short));
			return BitConverter.ToInt16(returnData, 0);
		}

		/// <summary>Returns a 32-bit signed integer converted from four bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 32-bit signed integer formed by four bytes beginning at startIndex.</returns>
		public int ToInt32(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(int));
			return BitConverter.ToInt32(returnData, 0);
		}

		/// <summary>Returns a 64-bit signed integer converted from eight bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 64-bit signed integer formed by the eight bytes beginning at startIndex.</returns>
		public long ToInt64(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(long));
			return BitConverter.ToInt64(returnData, 0);
		}

		/// <summary>Returns a single-precision floating point number converted from four bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A single-precision floating point number formed by four bytes beginning at startIndex.</returns>
		public float ToSingle(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(float));
			return BitConverter.ToSingle(returnData, 0);
		}

		/// <summary>Returns a 16-bit unsigned integer converted from two bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 16-bit unsigned integer formed by two bytes beginning at startIndex.</returns>
		[CLSCompliant(false)]
		public ushort ToUInt16(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(ushort));
			return BitConverter.ToUInt16(returnData, 0);
		}

		/// <summary>Returns a 32-bit unsigned integer converted from four bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 32-bit unsigned integer formed by four bytes beginning at startIndex.</returns>
		[CLSCompliant(false)]
		public uint ToUInt32(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(uint));
			return BitConverter.ToUInt32(returnData, 0);
		}

		/// <summary>Returns a 64-bit unsigned integer converted from eight bytes at a specified position in a byte array.</summary>
		/// <param name="data">An array of bytes.</param>
		/// <param name="startIndex">The starting position within value.</param>
		/// <returns>A 64-bit unsigned integer formed by the eight bytes beginning at startIndex.</returns>
		[CLSCompliant(false)]
		public ulong ToUInt64(byte[] data, int startIndex)
		{
			byte[] returnData = Conversion(data, startIndex, sizeof(ulong));
			return BitConverter.ToUInt64(returnData, 0);
		}

		#endregion
	}
}
