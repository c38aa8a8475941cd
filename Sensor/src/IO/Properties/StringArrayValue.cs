/*
 * Holds a list of strings as a property value. It is serialized as an Int32 count followed by one
 * StringValue payload (length prefix plus UTF-8 bytes) per entry. Null entries are allowed in the
 * list but are sized and written as empty strings, so they read back as empty. Size mirrors
 * WriteData by adding the StringValue sizes to the 4-byte count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Sensor.IO.Properties
{
	public class StringArrayValue : Value
	{
		public static readonly byte StringArrayTypeCode = 4;
		internal static readonly int StaticSize = 4;
		private IList<string> value;

		public StringArrayValue():this(new List<string>())
		{}

		/// <summary>
		/// Creates a new instance of a <c>StringArrayValue</c> with
		/// an initial list of string values.
		/// </summary>
		/// <param name="value">Initializer list</param>
		public StringArrayValue(string[] value) : this(new List<string>())
		{
			// Copies the array's elements into a new list; a null array leaves the list empty.
			if(value != null) 
			{
				foreach(string s in value) 
				{
					this.value.Add(s);
				}
			}
		}

		/// <summary>
		/// Keeps the caller's list itself rather than a copy, so later changes to that list show up
		/// in this value. A null argument is replaced by an empty list.
		/// </summary>
		public StringArrayValue(IList<string> value) : base(StringArrayValue.StringArrayTypeCode)
		{
			this.value = value;
			if (value == null) 
			{
				this.value = new List<string>();
			}
		}
				
		public string[] Value
		{
			// Both Value and ValueList return copies; editing them leaves the stored list
			// unchanged.
			get { 
				string[] result = new string[this.value.Count];
				int i = 0;
				foreach (string s in this.value) 
				{
					result[i++] = s;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the string values as IList
		/// </summary>
		public IList<string> ValueList
		{
			get 
            { 
                return new List<string>(this.value);
            }
		}

		public override int Size
		{
			get 
			{ 
				// Example: ["ab", null] gives 4 + (4 + 2) + 4 = 14 bytes, with the null entry
				// counted as an empty string.
				int result = StaticSize;
				foreach (string s in value) 
				{
					if (s != null) 
					{
						result += new StringValue(s).Size;
					} 
					else 
					{
						result += StringValue.Empty.Size;
					}
				}
				return result;
			}
		}

		protected internal override void ReadData(System.IO.BinaryReader reader, int length)
		{
			if(length<StaticSize)
            {
                this.ThrowInvalidDataSize(length);
            }

			// Entries are appended to the current list, which is not cleared first. A negative
			// count throws before any entry is read.
			int count = reader.ReadInt32();
			if(count<0)
            {
                throw new InvalidDataException(Foundation.ResourceUtils.GetString(this, "ErrorElementCountCanNotBeNegative"));
            }

			// read Values
			for (int loop = 0; loop<count; loop++) 
			{
				StringValue val = new StringValue();
				// StringValue.StaticSize only satisfies the element's minimum-length check; each
				// element's real byte count comes from its own prefix.
				val.ReadData(reader, StringValue.StaticSize);
				value.Add(val.Value);
			}
		}
		
		protected internal override void WriteData(System.IO.BinaryWriter writer)
		{
			// Write invalid as zero string
			
			writer.Write(value.Count);

			foreach (string s in value) 
			{
				if (s != null) 
				{
					new StringValue(s).WriteData(writer);
				} 
				else 
				{
					StringValue.Empty.WriteData(writer);
				}
			}
		}

		public override string ToString()
		{
			return this.value.ToString();
		}
	}

	public class StringArrayValueBuilder : ValueBuilder
	{
		public StringArrayValueBuilder() : base(StringArrayValue.StringArrayTypeCode)
		{}
		public override Value BuildDefaultValue()
		{
			return new StringArrayValue();
		}
	}
}
