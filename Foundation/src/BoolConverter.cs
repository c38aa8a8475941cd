using System;

namespace Foundation
{
	/// <summary>Provides static methods that convert <see cref="Boolean"/>
	/// values in different formats.</summary>
	public static class BoolConverter
	{
		/// <summary>Converts the specified <see cref="Boolean"/> value to a 32-bit signed integer value representing the same logical value.</summary>
		/// <returns>The value <c>1</c> if the <paramref name="value"/> parameter is <c>true</c>; otherwise, <c>0</c> if the <paramref name="value"/> parameter is <c>false</c>.</returns>
		/// <param name="value">The Boolean value to convert.</param>
		public static int ToInt32(bool value)
		{
			// The result is always exactly 0 or 1, so any consumer testing for equality with 1
			// sees every true value the same way.
			return value ? 1 : 0;
		}

		/// <summary>Converts the specified <see cref="Boolean"/> value to a 16-bit signed integer value representing the same logical value.</summary>
		/// <returns>The value <c>1</c> if the <paramref name="value"/> parameter is <c>true</c>; otherwise, <c>0</c> if the <paramref name="value"/> parameter is <c>false</c>.</returns>
		/// <param name="value">The Boolean value to convert.</param>
		public static short ToInt16(bool value)
		{
			return (short)(value ? 1 : 0);
		}

		/// <summary>Converts the specified 32-bit signed integer value to the same logical value as a <see cref="Boolean"/> value.</summary>
		/// <returns>The value <c>true</c> if the <paramref name="value"/> parameter is non-zero; otherwise, <c>false</c> if the <paramref name="value"/> parameter is zero.</returns>
		/// <param name="value">The 32-bit signed integer to convert.</param>
		public static bool ToBool(int value)
		{
			// Any non-zero value, negative ones included, reads as true; for example -1 and 2 both
			// give true.
			return (value != 0);
		}

		/// <summary>Converts the specified 16-bit signed integer value to the same logical value as a <see cref="Boolean"/> value.</summary>
		/// <returns>The value <c>true</c> if the <paramref name="value"/> parameter is non-zero; otherwise, <c>false</c> if the <paramref name="value"/> parameter is zero.</returns>
		/// <param name="value">The 16-bit signed integer to convert.</param>
		public static bool ToBool(short value)
		{
			// Same rule as the 32-bit overload: only zero maps to false.
			return (value != 0);
		}
	}
}
