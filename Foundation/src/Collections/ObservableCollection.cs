using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Foundation.Collections
    {
    /// <summary>
    /// Provides a convenient way to access a collection (object)
    /// that can (or must) be observered for changes.
    /// </summary>
    /// <typeparam name="T">The type of objects in the collection</typeparam>
    public class ObservableCollection<T> : IObservableCollection<T>
        {
        /// <summary>
        /// Occurs when the collection has changed.
        /// </summary>
        public event CollectionChangeEventHandler CollectionChange;


        /// <summary>
        /// Initializes a new instance of ObservableCollection.
        /// </summary>
        /// <param name="baseCollection">The base collection that is
        /// 'observed'.</param>
        public ObservableCollection(ICollection<T> baseCollection)
            {
            // The collection is wrapped, not copied; changes made directly to baseCollection raise
            // no event. A null base fails only on first use.
            this.baseCollection = baseCollection;
            }


        /// <summary>
        /// Gets this collection's baseCollection that is actually 'observed'.
        /// </summary>
        protected ICollection<T> BaseCollection
            {
            get { return baseCollection; }
            }


        /// <summary>
        /// Gets the number of elements contained in the list.
        /// </summary>
        public virtual int Count
            {
            get { return BaseCollection.Count; }
            }


        /// <summary>
        /// Returns a boolean value indicating whether the collection is
        /// read-only.
        /// </summary>
        public virtual bool IsReadOnly
            {
            get { return BaseCollection.IsReadOnly; }
            }


        /// <summary>
        /// Adds an item to this collection.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public virtual void Add(T item)
            {
            BaseCollection.Add(item);
            // The event fires after the change, so handlers see the new contents; if the base
            // throws, no event is raised.
            OnCollectionChange( new CollectionChangeEventArgs(CollectionChangeAction.Add, item) );
            }


        /// <summary>
        /// Clears this collection.
        /// </summary>
        public virtual void Clear()
            {
            BaseCollection.Clear();
            // Clear is reported as Refresh with a null element, because the removed items are not
            // tracked.
            OnCollectionChange( new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null) );
            }


        /// <summary>
        /// Returns a boolean value indicating whether this collection contains
        /// a specific <paramref name="item">item</paramref>.
        /// </summary>
        /// <param name="item">The item to look for.</param>
        /// <returns>True if <paramref name="item"/> was found, false if
        /// not.</returns>
        public virtual bool Contains(T item)
            {
            return BaseCollection.Contains(item);
            }


        /// <summary>
        /// Copies this collection of items to a specific array.
        /// </summary>
        /// <param name="array">The array to copy to.</param>
        /// <param name="arrayIndex">The index in the array at which we start
        /// copying.</param>
        public virtual void CopyTo(T[] array, int arrayIndex)
            {
            BaseCollection.CopyTo(array, arrayIndex);
            }


        /// <summary>
        /// Removes an item from this collection.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True if the item was removed, false if it wasn't present in
        /// this collection.</returns>
        public virtual bool Remove(T item)
            {
            bool result = BaseCollection.Remove(item);
            // A remove that finds nothing raises no event.
            if (result)
                {
                OnCollectionChange( new CollectionChangeEventArgs(CollectionChangeAction.Remove, item) );
                }
            return result;
            }


        /// <summary>
        /// Gets an enumerator that iterates through this collection.
        /// </summary>
        /// <returns>An enumerator that iterates through this collection.</returns>
        public virtual IEnumerator<T> GetEnumerator()
            {
            return BaseCollection.GetEnumerator();
            }


        /// <summary>
        /// Gets an enumerator that iterates through this collection.
        /// </summary>
        /// <returns>An enumerator that iterates through this collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return ((System.Collections.IEnumerable)BaseCollection).GetEnumerator();
            }


        /// <summary>
        /// Called when the collection changes, raises the
        /// <see cref="CollectionChange">appropriate event</see>.
        /// </summary>
        protected virtual void OnCollectionChange(CollectionChangeEventArgs args)
            {
            // The null check and the invocation read the field twice, so they are not atomic
            // against concurrent unsubscription.
            if (CollectionChange != null)
                CollectionChange(this, args); 
            }


        /// <summary>
        /// Base, internal collection on which we can perform operations.
        /// </summary>
        private ICollection<T> baseCollection;
        };
    }
