using System;
using System.Linq;

namespace Foundation
{
	/// <summary>Represents byte order.</summary>
	public struct ByteOrder
	{
		#region Value

		/// <summary>
		/// The numeric values feed GetHashCode directly, so renumbering them changes every hash
		/// code produced for a byte order.
		/// </summary>
		private enum Value
		{
			LittleEndian = 0,
			BigEndian = 1,
		}

		#endregion

		#region Field

		private readonly Value value;

		#endregion

		#region Singleton

		/// <summary>Gets the singleton byte order instance that represents big endian.</summary>
		public static readonly ByteOrder BigEndian = new ByteOrder(Value.BigEndian);

		/// <summary>Gets the singleton byte order instance that represents little endian.</summary>
		public static readonly ByteOrder LittleEndian = new ByteOrder(Value.LittleEndian);

		#endregion

		#region Property

		/// <summary>Gets byte order of the current host.</summary>
		public static ByteOrder Host
		{
			// Decided at each call from BitConverter.IsLittleEndian, so the answer always matches
			// the running process.
			get { return (BitConverter.IsLittleEndian) ? ByteOrder.LittleEndian : ByteOrder.BigEndian; }
		}

		/// <summary>Gets byte order of a network.</summary>
		public static ByteOrder Network
		{
			// Network order is fixed as big endian regardless of the host.
			get { return ByteOrder.BigEndian; }
		}

		#endregion

		#region Operator

		#region Comparison Operator

		/// <summary>Determines whether two specified <see cref="ByteOrder"/> instances are the same.</summary>
		/// <param name="leftOrder">A byte order instance to compare.</param>
		/// <param name="rightOrder">A byte order instance to compare.</param>
		/// <returns><c>true</c> if <paramref name="leftOrder"/> is the same as <paramref name="rightOrder"/>; otherwise, <c>false</c>.</returns>
		public static bool operator ==(ByteOrder leftOrder, ByteOrder rightOrder)
		{
			return leftOrder.Equals(rightOrder);
		}

		/// <summary>Determines whether two specified <see cref="ByteOrder"/> instances are different.</summary>
		/// <param name="leftOrder">A byte order instance to compare.</param>
		/// <param name="rightOrder">A byte order instance to compare.</param>
		/// <returns><c>true</c> if <paramref name="leftOrder"/> is different from <paramref name="rightOrder"/>; otherwise, <c>false</c>.</returns>
		public static bool operator !=(ByteOrder leftOrder, ByteOrder rightOrder)
		{
			// This goes through the boxing Equals path rather than the == operator, so both
			// operators agree on results.
			return (Equals(leftOrder, rightOrder) == false);
		}

		#endregion

		#endregion

		#region Constructor

		// only used to create a singletone object
		private ByteOrder(Value value)
		{
			this.value = value;
		}

		#endregion
		

		#region Method (redefine object members)

		/// <summary>Determines whether a specified instance of <see cref="ByteOrder"/> is equal to another specified <see cref="ByteOrder"/>.</summary>
		/// <param name="obj">A byte order to compare.</param>
		/// <returns><c>true</c> if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			bool isEqual = false;
			if (obj != null)
			{
				// An exact type match is required; a boxed value of any other type is never equal,
				// even if it has the same underlying number.
				if (obj.GetType().Equals(GetType()))
				{
					ByteOrder order = (ByteOrder)obj;
					if (order.value.Equals(value)) isEqual = true;
				}
			}
			return isEqual;
		}

		/// <summary>Returns the hash code for this instance.</summary>
		/// <returns>A 32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// Little endian hashes to 0 and big endian to 1, following the enum values.
			return (int)value;
		}

		#endregion
	}
}
