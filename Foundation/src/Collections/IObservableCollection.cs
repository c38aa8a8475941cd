using System.ComponentModel;
using System.Collections.Generic;

namespace Foundation.Collections
    {
    /// <summary>
    /// Describes a collection that can be observed for changes.
    /// </summary>
    /// <typeparam name="T">The type of objects in the collection</typeparam>
    public interface IObservableCollection<T> : ICollection<T>
        {
        /// <summary>
        /// Occurs when the collection list has changed.
        /// </summary>
        event CollectionChangeEventHandler CollectionChange;
        }
    }
