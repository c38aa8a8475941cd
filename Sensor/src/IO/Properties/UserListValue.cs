/*
 * Holds a list of UserEntry objects as a property value whose payload is an Int32 count followed
 * by each entry as read by UserEntry.ReadThrough. Size adds each entry's own Size to the 4-byte
 * count. Value exposes the stored list itself, not a copy, so edits through it change what Size
 * and IsEqualTo see.
 */
using System;
using System.IO;
using Sensor.Core;
using System.Collections.Generic;

namespace Sensor.IO.Properties
{
    /// <summary>
    /// Lists of User Entries
    /// </summary>
    public partial class UserListValue : Value
    {
		public static readonly byte UserListTypeCode = 18;
		internal static readonly int StaticSize = 4;
        private List<UserEntry> value;

        public UserListValue()
            : base(UserListValue.UserListTypeCode)
        {
            this.value = new List<UserEntry>();
        }

        /// <summary>
        /// Stores the given list reference as is, without copying and without replacing null.
        /// ToString reports "null" in that case.
        /// </summary>
        public UserListValue(List<UserEntry> value)
            : base(UserListValue.UserListTypeCode)
        {
            this.value = value;
        }

        /// <summary>
        /// Accessor for the list of user entries.
        /// </summary>
        public List<UserEntry> Value
        {
            get { return value; }
        }

		public override int Size
		{
			get 
			{ 
				int result = StaticSize;
				foreach (UserEntry entry in value)
				{
					result += entry.Size;
				}
				return result;
			}
		}

		protected internal override void ReadData(System.IO.BinaryReader reader, int length)
		{
			if(length < StaticSize)
            {
                this.ThrowInvalidDataSize(length);
            }

			// A negative count throws before anything is read. Otherwise count entries are
			// appended to the current list, which is not cleared first.
			int count = reader.ReadInt32();
            if (count < 0)
            {
                throw new InvalidDataException(Foundation.ResourceUtils.FormatString(this, "ErrorUserCountCanNotBeNegative", count));
            }

			// read Values
			for (int loop = 0; loop<count; loop++) 
			{
				value.Add(UserEntry.ReadThrough(reader));
			}
		}

        public override bool IsEqualTo(Value other)
        {
            UserListValue byteArr = other as UserListValue;
            if ( byteArr == null || this.value.Count != byteArr.Value.Count )
            {
                return false;
            }

            // Order-sensitive: the lists are equal only when entries at the same position are
            // equal under UserEntry.Equals.
            for ( int i = 0; i < this.value.Count; i++ )
            {
                if ( !this.value[i].Equals(byteArr.Value[i]) )
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            if (this.value != null)
            {
                return "UserList - count: " + this.value.Count.ToString();
            }
            else
            {
                return "null";
            }
        }

    }//end class UserListValue

    public class UserListValueBuilder : ValueBuilder
    {
        public UserListValueBuilder() : 
            base(UserListValue.UserListTypeCode) 
        {

        }
        public override Value BuildDefaultValue()
        {
            return new UserListValue();
        }

    }

} 
