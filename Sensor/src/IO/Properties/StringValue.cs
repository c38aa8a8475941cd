/*
 * Holds a non-null string as a property value whose payload is an Int32 byte count followed by the
 * UTF-8 bytes, with no terminator. Size and WriteData both encode the text through a BinaryWriter
 * on a MemoryStream, so the computed size and the bytes written agree. ReadData reverses this.
 * StringArrayValue reuses ReadData, WriteData and Size for each of its entries.
 */
using System;
using System.IO;
using System.Text;

namespace Sensor.IO.Properties
{
	public class StringValue : Value
	{
		public static readonly string DefaultValue = string.Empty;
		public static readonly byte StringTypeCode = 2;
		internal static readonly int StaticSize = 4;
		private string value;

		/// <summary>
		/// Builds a new instance on every access, so callers never share or alter a common empty
		/// value.
		/// </summary>
		public static StringValue Empty
		{
			get
			{
				return new StringValue(String.Empty);
			}
		}

		/// <summary>
		/// Encoding used to read and write strings.
		/// </summary>
		/// <remarks>The default encoding is UTF-8.</remarks>
		public static Encoding TextEncoding
		{
			get
			{
				return Encoding.UTF8;
			}
		}

		public static implicit operator string(StringValue value)
		{
			return value.Value;
		}

		public StringValue() : this(StringValue.DefaultValue)
		{}

		/// <summary>
		/// Create a new instance of a <c>StringValue</c> with an initial value.
		/// </summary>
		/// <param name="value">Intial string value.</param>
		public StringValue(string value) : base(StringTypeCode)
		{
			// Null becomes the empty string, so value is never null. Size, WriteData and IsEqualTo
			// depend on this.
			if(value == null)
            {
                value = DefaultValue;
            }

			this.value = value;
		}
	
		public string Value
		{
			get
			{
				return value;
			}
		}

		/// <summary>
		/// Returns the size of the string value with its prefix in bytes.
		/// </summary>
		public override int Size
		{
			get
			{
				// Prefix plus encoded bytes; "héllo" encodes to 6 UTF-8 bytes, giving 4 + 6 = 10.
				int result = StaticSize;

                using (MemoryStream stream = new MemoryStream())
				{
                    BinaryWriter w = new BinaryWriter(stream, TextEncoding);
                    w.Write(this.value.ToCharArray());
					result += (int)stream.Length; // length of data written				
				}
				return result;
			}
		}

		/// <summary>
		/// Reads the string value of the specified length.
		/// </summary>
		/// <param name="reader">Binary reader.</param>
		/// <param name="length">Total length to read including the value's prefix.</param>
		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if(reader==null)
            {
                throw new ArgumentNullException("reader");
            }

			if(length<4)
			{
				this.ThrowInvalidDataSize(length);
			}

			// The byte count comes from the data itself. The length argument is only checked to be
			// at least 4.
			int byteLength = reader.ReadInt32();
            if (byteLength < 0)
            {
                throw new InvalidDataException(Foundation.ResourceUtils.FormatString(this, "ErrorStringByteCountMustNotBeNegative", byteLength));
            }

            if ( byteLength == 0 )
            {
                this.value = string.Empty;
            }
            else
            {
                // ReadBytes returns fewer bytes when the stream ends early, and only those bytes
                // are then decoded.
                using (MemoryStream ms = new MemoryStream(reader.ReadBytes(byteLength)))
                {
                    ms.Position = 0;
                    BinaryReader r = new BinaryReader(ms, StringValue.TextEncoding);
                    StringBuilder s = new StringBuilder();
                    try
                    {
                        while ( ms.Position < ms.Length )
                        {
                            // Each character takes at least one byte, so asking for as many
                            // characters as there are bytes left never over-reads. The loop
                            // repeats until every byte is consumed.
                            s.Append(r.ReadChars((int)(ms.Length - ms.Position)));
                        }
                    }
                    finally
                    {
                        // Runs even when decoding throws, so value then holds whatever text was
                        // decoded before the failure.
                        this.value = s.ToString();
                    }
                }
            }
		}

		/// <summary>
		/// Writes the string value with its length prefix.
		/// </summary>
		/// <param name="writer"></param>
		protected internal override void WriteData(BinaryWriter writer)
		{
			if(writer==null)
            {
                throw new ArgumentNullException("writer");
            }

            // The text is encoded into a temporary stream first because the byte count must be
            // written before the bytes. "ab" writes a prefix of 2 followed by two bytes, six bytes
            // in all, matching Size.
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter w = new BinaryWriter(ms, StringValue.TextEncoding);
                w.Write(this.value.ToCharArray());

                writer.Write((int)ms.Length);
                if ( ms.Length > 0 )
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.WriteTo(writer.BaseStream);

                }
            }
		}

		public override string ToString()
		{
			return this.value;
		}

		public override bool IsEqualTo(Value other)
		{
			StringValue val = other as StringValue;
			// Ordinal, case-sensitive comparison; null and non-StringValue arguments give false.
			return val != null && this.value.Equals(val.value);
		}
	}

	public class StringValueBuilder : ValueBuilder
	{
		public StringValueBuilder() : base(StringValue.StringTypeCode)
		{}

		public override Value BuildDefaultValue()
		{
			return new StringValue(StringValue.DefaultValue);
		}
	}
}
