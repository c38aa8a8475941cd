using System;
using System.Collections.Generic;

namespace Foundation.Collections
    {
    /// <summary>
    /// Creates a read-only wrapper around a specific collection.
    /// </summary>
    /// <typeparam name="T">The type of objects contained in the collection.</typeparam>
    public class ReadOnlyCollection<T> : ICollection<T>
        {
        /// <summary>
        /// Initializes an instance of ReadOnlyCollection.
        /// </summary>
        /// <param name="baseCollection">
        /// An <see cref="ICollection{T}">ICollection of&lt;T&gt;</see> that
        /// serves as the basis for this ReadOnlyCollection.
        /// </param>
        public ReadOnlyCollection(ICollection<T> baseCollection)
            {
            // A live view, not a snapshot: later changes to baseCollection show through, and a
            // null base fails only on first use.
            this.baseCollection = baseCollection;
            }

        /// <summary>
        /// Gets the base <see cref="ICollection{T}">ICollection of&lt;T&gt;</see>
        /// that serves as the basis for this ReadOnlyCollection.
        /// </summary>
        protected ICollection<T> BaseCollection
            {
            get { return baseCollection; }
            }


        /// <summary>
        /// Gets the number of items contained in this ReadOnlyCollection.
        /// </summary>
        public int Count
            {
            get { return BaseCollection.Count; }
            }

        /// <summary>
        /// Gets a value indicating whether this ReadOnlyCollection is read-only or not.
        /// </summary>
        /// <value>
        /// This property always returns true as this class represents a
        /// read-only collection.
        /// </value>
        public bool IsReadOnly
            {
            // Always true, even when the base collection is writable, because mutation is blocked
            // here.
            get { return true; }
            }

        /// <summary>
        /// 'Throws' a NotSupportedException as this collection is read-only.
        /// </summary>
        /// <param name="item">The item to add to this collection.</param>
        /// <exception cref="System.NotSupportedException">Always.</exception>
        public void Add(T item)
            {
            throw new System.NotSupportedException();
            }

        /// <summary>
        /// 'Throws' a NotSupportedException as this collection is read-only.
        /// </summary>
        /// <exception cref="System.NotSupportedException">Always.</exception>
        public void Clear()
            {
            throw new System.NotSupportedException();
            }

        /// <summary>
        /// Returns a value indicating whether the base collection contains a
        /// specific <paramref name="item">item</paramref>.
        /// </summary>
        /// <param name="item">The item to look for.</param>
        /// <returns>True if the item was found, false if not.</returns>
        public bool Contains(T item)
            {
            return BaseCollection.Contains(item);
            }

        /// <summary>
        /// Copies the contents of this collection to a specified <paramref
        /// name="array">array</paramref> at a certain <paramref
        /// name="arrayIndex">array index</paramref>.
        /// </summary>
        /// <param name="array">
        /// The array 'in which' we want to store the contents of this
        /// read-only collection.
        /// </param>
        /// <param name="arrayIndex">
        /// The index at which we want to start storing items into the specified
        /// <paramref name="array">array</paramref>.
        /// </param>
        public void CopyTo(T[] array, int arrayIndex)
            {
            BaseCollection.CopyTo(array, arrayIndex);
            }

        /// <summary>
        /// 'Throws' a NotSupportedException as this list is read-only.
        /// </summary>
        /// <param name="item">The item to remove from this collection.</param>
        /// <returns>Nothing, as always an exception is thrown.</returns>
        /// <exception cref="System.NotSupportedException">Always</exception>
        public bool Remove(T item)
            {
            throw new System.NotSupportedException();
            }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through this read-only collection.
        /// </summary>
        /// <returns>An enumerator of this read-only collection.</returns>
        public IEnumerator<T> GetEnumerator()
            {
            // Enumerating hands out the base enumerator, so modifying the base during enumeration
            // makes it throw as the base collection does.
            return BaseCollection.GetEnumerator();
            }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through this read-only collection.
        /// </summary>
        /// <returns>An enumerator of this read-only collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return ((System.Collections.IEnumerable)BaseCollection).GetEnumerator();
            }

        /// <summary>Holds the value of the Base Collection property.</summary>
        private ICollection<T> baseCollection;
        };
    }
