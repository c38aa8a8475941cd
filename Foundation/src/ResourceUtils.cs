using System;
using System.Text;
using System.Resources;
using System.Collections;
using System.Globalization;

namespace Foundation
{
	public static class ResourceUtils
	{
		#region Fields

		private static int managerTableInitialCapacity = 100;
		private static float managerTableLoadFactor = 1.0f;
		/// <summary>
		/// This is a cache of one ResourceManager for each Type. Hashtable allows many readers
		/// alongside a single writer; two threads missing at once may each create a manager, and
		/// the last one written is kept.
		/// </summary>
		private static Hashtable managers = new Hashtable(managerTableInitialCapacity, managerTableLoadFactor);

		#endregion

		#region Methods

		/// <summary>Gets a <see cref="ResourceManager"/> specified by <see cref="Type"/>.</summary>
		/// <param name="selectedType">A <see cref="Type"/> object.</param>
		/// <returns>A <see cref="ResourceManager"/> object specified by <paramref name="selectedType"/>.</returns>
		public static ResourceManager Get (Type selectedType)
		{
			if (selectedType == null) throw new ArgumentNullException("selectedType");

			// A missing key reads as null, which triggers creation below.
			ResourceManager manager = (ResourceManager)managers[selectedType];
			if (manager == null) 
			{
				manager = new ResourceManager(selectedType);
				lock (managers.SyncRoot) managers[selectedType] = manager;
			}
			return manager;
		}

		/// <summary>Gets a <see cref="ResourceManager"/> specified by a object's <see cref="Type"/>.</summary>
		/// <param name="selector">A selector to find a resource.</param>
		/// <returns>A <see cref="ResourceManager"/> object specified by <paramref name="selector"/>.</returns>
		/// <note type="caution">It is impossible to use <see cref="Get(Type)"/> again, and there is a certain operating cost, so please pay attention to it when you use this method a lot.</note>
		public static ResourceManager Get(object selector)
		{
			if (selector == null) throw new ArgumentNullException("selector");
			
			// The runtime type is used, so a derived instance looks up the derived type's
			// resources, not the declaring type's.
			return ResourceUtils.Get(selector.GetType());
		}

		/// <summary>Gets a localized string resource specified by a key and a object's <see cref="Type"/>.</summary>
		/// <param name="selector">A selector to find a string.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <returns>A localized string resource specified by a <paramref name="key"/> parameter and a <paramref name="selector"/> parameter.</returns>
		/// <note type="caution">It is impossible to use <see cref="GetString(Type, String)"/> again, and there is a certain operating cost, so please pay attention to it when you use this method a lot.</note>
		public static string GetString(object selector, string key)
		{
			if (selector == null) throw new ArgumentNullException("selector"); 
			if (key == null) throw new ArgumentNullException("key");
			
			return GetString(selector.GetType(), key);
		}

		/// <summary>Gets a localized string resource specified by a key and a <see cref="Type"/>.</summary>
		/// <param name="selectedType">A type to find a string.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <returns>A localized string resource specified by a <paramref name="key"/> parameter and a <paramref name="selectedType"/> parameter.</returns>
		public static string GetString(Type selectedType, string key)
		{
			if (selectedType == null) throw new ArgumentNullException("selectedType");
			if (key == null) throw new ArgumentNullException("key");

			string value = null;
			try
			{
				// A missing resource file is treated like a missing key rather than an error.
				value = Get(selectedType).GetString(key);
			}
			catch (MissingManifestResourceException) { }

			// When no resource is found, the key itself is returned, so callers always get a
			// non-null string.
			if (value == null) value = key;
			return value;
		}

		/// <summary>Gets a localized formatting string resource specified by a key and a object's <see cref="Type"/>.</summary>
		/// <param name="selector">A selector to find a string.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <param name="arguments">An object array containing zero or more objects to format.</param>
		/// <returns>A localized formatting string resource specified by a <paramref name="key"/> parameter, a <paramref name="selector"/> parameter, and a <paramref name="arguments"/> parameter.</returns>
		/// <note type="caution">It is impossible to use <see cref="FormatString(Type, IFormatProvider, String, Object[])"/> again, and there is a certain operating cost, so please pay attention to it when you use this method a lot.</note>
		public static string FormatString(object selector, string key, params object[] arguments)
		{
			if (selector == null) throw new ArgumentNullException("selector");
			if (key == null) throw new ArgumentNullException("key");
			
			return FormatString(selector.GetType(), null, key, arguments);
		}

		/// <summary>Gets a localized formatting string resource specified by a key and a <see cref="Type"/>.</summary>
		/// <param name="selectedType">A type to find a string.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <param name="arguments">An object array containing zero or more objects to format.</param>
		/// <returns>A localized formatting string resource specified by a <paramref name="key"/> parameter, a <paramref name="selectedType"/> parameter, and a <paramref name="arguments"/> parameter.</returns>
		public static string FormatString(Type selectedType, string key, params object[] arguments)
		{
			if (selectedType == null) throw new ArgumentNullException("selectedType");
			if (key == null) throw new ArgumentNullException("key");
			
			return FormatString(selectedType, null, key, arguments);
		}

		/// <summary>Gets a localized formatting string resource specified by a key, a <see cref="IFormatProvider"/>, and a object's <see cref="Type"/>.</summary>
		/// <param name="selector">A selector to find a string.</param>
		/// <param name="provider">A <see cref="IFormatProvider"/> object that provides culture-specific formatting information.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <param name="arguments">An object array containing zero or more objects to format.</param>
		/// <returns>A localized formatting string resource specified by a <paramref name="key"/> parameter, a <paramref name="selector"/> parameter, and a <paramref name="arguments"/> parameter.</returns>
		/// <note type="caution">It is impossible to use <see cref="FormatString(Type, IFormatProvider, String, Object[])"/> again, and there is a certain operating cost, so please pay attention to it when you use this method a lot.</note>
		public static string FormatString(object selector, IFormatProvider provider, string key, params object[] arguments)
		{
			if (selector == null) throw new ArgumentNullException("selector");
			if (key == null) throw new ArgumentNullException("key");
			
			return FormatString(selector.GetType(), provider, key, arguments);
		}

		/// <summary>Gets a localized formatting string resource specified by a key, a <see cref="IFormatProvider"/>, and a <see cref="Type"/>.</summary>
		/// <param name="selectedType">A type to find a string.</param>
		/// <param name="provider">A <see cref="IFormatProvider"/> object that provides culture-specific formatting information.</param>
		/// <param name="key">A key defined in the string resource related to the object.</param>
		/// <param name="arguments">An object array containing zero or more objects to format.</param>
		/// <returns>A localized formatting string resource specified by a <paramref name="key"/> parameter, a <paramref name="selectedType"/> parameter, and a <paramref name="arguments"/> parameter.</returns>
		public static string FormatString(Type selectedType, IFormatProvider provider, string key, params object[] arguments)
		{
			if (selectedType == null) throw new ArgumentNullException("selectedType");
			if (key == null) throw new ArgumentNullException("key");
			
			// A null provider falls back to the calling thread's current culture at the time of
			// the call.
			if (provider == null) provider = CultureInfo.CurrentCulture;
			string formattingString = GetString(selectedType, key);
			// If the key was not found, the key itself is used as the format string, so braces in
			// the key are still parsed.
			return string.Format(provider, formattingString, arguments);
		}

		#endregion
	}
}
