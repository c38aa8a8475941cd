using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Contains a bi-directional map between the property names and keys inside the domain.
    /// </summary>
    public class PropertyMap : ICollection<Property>
    {
        /// <summary>
        /// The two dictionaries must stay in step: every key maps to a name that is present in
        /// properties.
        /// </summary>
        private readonly IDictionary<short, string> keysToNames;
        private readonly IDictionary<string, Property> properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyMap"/> class.
        /// </summary>
        public PropertyMap()
        {
            keysToNames = new Dictionary<short, string>();
            properties = new Dictionary<string, Property>();
        }

        #region ICollection<Property> Members

        /// <summary>
        /// Gets the number of properties contained in this <see cref="PropertyMap"/>.
        /// </summary>
        public int Count
        {
            get { return properties.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only. PropertyMap is not read-only and this method
        /// always returns <c>false</c>.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the name of the property corresponding to the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The name.</returns>
        public string NameOf(short key)
        {
            return keysToNames[key];
        }

        /// <summary>
        /// Adds the specified property to this <see cref="PropertyMap"/>.
        /// </summary>
        /// <param name="item">The property.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.InvalidOperationException"/>
        public void Add(Property item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Both key and name must be unique; the key is checked first, so a clash on both is
            // reported as a key clash.
            if (ContainsKey(item.Key))
            {
                PropertyTrace.Source.TraceEvent(
                    TraceEventType.Critical, (int)PropertyTrace.SourceEvent.RedeclareProperty,
                    "Property already exists with key: {0}. Declared name: {1}, candidate name: {2}", item.Key,
                    properties[keysToNames[item.Key]].Name, item.Name);

                throw new InvalidOperationException(
                    string.Format(Resources.ErrorNonUniqueProperty, item.Name, item.Key));
            }

            if (ContainsName(item.Name))
            {
                PropertyTrace.Source.TraceEvent(
                    TraceEventType.Critical, (int)PropertyTrace.SourceEvent.RedeclareProperty,
                    "Property already exists with name: {0}. Declared key: {1}, candidate key: {2}", item.Name,
                    properties[item.Name].Key, item.Key);

                throw new InvalidOperationException(string.Format(Resources.ErrorNonUniqueProperty, item.Name, item.Key));
            }

            // Both maps are written only after both checks pass, so a rejected item leaves the map
            // unchanged.
            properties[item.Name] = item;
            keysToNames[item.Key] = item.Name;
        }

        /// <summary>
        /// Removes all the properties from this <see cref="PropertyMap"/>.
        /// </summary>
        public void Clear()
        {
            properties.Clear();
            keysToNames.Clear();
        }

        /// <summary>
        /// Determines whether this property map contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in this. The value cannot be a null reference.</param>
        /// <returns>
        /// true if item is found in PropertyMap; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool Contains(Property item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // This matches on name and on the same property instance as judged by the default
            // comparer, not on the name alone.
            return properties.Contains(new KeyValuePair<string, Property>(item.Name, item));
        }

        /// <summary>
        /// Determines whether this property map contains a property with a specific name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// true if the property exists in this property map; otherwise, false.
        /// </returns>
        public bool ContainsName(string propertyName)
        {
            return properties.ContainsKey(propertyName);
        }

        /// <summary>
        /// Determines whether this property map contains a property with a specific key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// true if the property exists in this property map; otherwise, false.
        /// </returns>
        public bool ContainsKey(short key)
        {
            return keysToNames.ContainsKey(key);
        }

        /// <summary>
        /// Copies the elements of this <see cref="PropertyMap"/> to an <see cref="Array"/>, starting at a
        /// particular <see cref="Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied
        /// from this <see cref="PropertyMap"/>. The <see cref="Array"/> must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <see cref="Array"/> at which copying begins</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        public void CopyTo(Property[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // For example, 3 properties copied from index 2 need an array of length at least 5.
            if (arrayIndex < 0 || arrayIndex + properties.Count > array.Length)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            int index = arrayIndex;

            foreach (Property property in properties.Values)
            {
                array[index++] = property;
            }
        }

        /// <summary>
        /// Removes the specified property from this <see cref="PropertyMap"/>.
        /// </summary>
        /// <param name="item">The property.</param>
        /// <returns>
        /// 	<c>true</c> if the property was removed; otherwise, <c>false</c>.
        /// </returns>
        public bool Remove(Property item)
        {
            if (item == null)
            {
                return false;
            }

            // Removal goes by the item's name and key, not by instance, so a different property
            // with the same name and key also removes the stored one.
            bool result = properties.Remove(item.Name);
            keysToNames.Remove(item.Key);

            return result;
        }

        #endregion

        #region IEnumerable<Property> Members

        /// <summary>
        /// Returns an enumerator that iterates through the properties.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Property> GetEnumerator()
        {
            return properties.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the properties.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)properties.Values).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="Property"/> with the specified property name.
        /// </summary>
        /// <value>The <see cref="Property"/>.</value>
        public Property this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        /// <summary>
        /// Gets the <see cref="Property"/> with the specified key.
        /// </summary>
        /// <value>The <see cref="Property"/>.</value>
        public Property this[short key]
        {
            // An unknown key throws KeyNotFoundException from the key-to-name lookup.
            get { return properties[keysToNames[key]]; }
        }

        /// <summary>
        /// Gets the keys of the properties in a PropertyMap.
        /// </summary>
        public ICollection<short> Keys
        {
            get { return keysToNames.Keys; }
        }

        /// <summary>
        /// Gets the names of the properties in a PropertyMap.
        /// </summary>
        public ICollection<string> Names
        {
            get { return properties.Keys; }
        }
    }
}
