using System;
using System.Configuration;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Load instructions for transports.
    /// </summary>
    internal sealed class TransportElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// This is the tag used for each entry, as in &lt;load type="..." /&gt;.
        /// </summary>
        internal const string CollectionElementName = "load";
        /// <summary>
        /// A relative directory value is resolved by the manager against the application base.
        /// </summary>
        internal const string DirectoryPropertyName = "directory";

        /// <summary>
        /// Gets the type of the <see cref="T:System.Configuration.ConfigurationElementCollection"/>.
        /// </summary>
        /// <value></value>
        /// <returns>The <see cref="T:System.Configuration.ConfigurationElementCollectionType"/> of this collection.</returns>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means entries are written as plain load elements, without add, remove
                // or clear elements.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// Gets the name used to identify this collection of elements in the configuration file when overridden in a derived class.
        /// </summary>
        /// <value></value>
        /// <returns>The name of the collection; otherwise, an empty string. The default is an empty string.</returns>
        protected override string ElementName
        {
            get
            {
                return CollectionElementName;
            }
        }


        /// <summary>
        /// Gets the <see cref="TransportElement"/> with the specified index.
        /// </summary>
        /// <value></value>
        public new TransportElement this[int index]
        {
            get
            {
                    return (TransportElement)BaseGet(index);
            }
            set
            {
                // The setter replaces in place: any element already at the index is removed before
                // the new one is inserted there.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets the directory containing the plugins.
        /// </summary>
        /// <value>The directory.</value>
        [ConfigurationProperty(DirectoryPropertyName, DefaultValue = "Transports", IsRequired = false)]
        public string Directory
        {
            get
            {
                return (string)this[DirectoryPropertyName];
            }
        }

        /// <summary>
        /// Adds a new element into the element collection.
        /// </summary>
        /// <param name="element"></param>
        public void Add(TransportElement element)
        {
            base.BaseAdd(element);
        }

        /// <summary>
        /// Create a brand new element.
        /// </summary>
        /// <returns></returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new TransportElement();
        }

        /// <summary>
        /// Returns the key for an element. The key is what you use in the config file
        /// for that element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by type alone, so two entries with the same type collide even if
            // their names differ.
            return ((TransportElement)element).Type;
        }

        /// <summary>
        /// Removes the specified element form the collection.
        /// </summary>
        /// <param name="typeName"></param>
        public void Remove(string typeName)
        {
            // Removal is by type name, which matches the key.
            base.BaseRemove(typeName);
        }
    }
}
