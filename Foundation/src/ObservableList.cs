using System;
using System.Collections.Generic;
using System.Linq;

namespace Foundation
{
	/// <summary>
	/// <para>Represents a strongly typed list of objects that can be changed.</para>
	/// <note type="caution"><para>Only 19 members to redefine:</para>
	/// <list type="bullet">
	/// <item><description><see cref="Add"/>, <see cref="AddRange"/>,</description></item>
	/// <item><description><see cref="Clear"/>,</description></item>
	/// <item><description><see cref="Insert"/>, <see cref="InsertRange"/>,</description></item>
	/// <item><description><see cref="Remove"/>, <see cref="RemoveAll"/>, <see cref="RemoveAt"/>, <see cref="RemoveRange"/>,</description></item>
	/// <item><description><see cref="MoveToEnd"/>, <see cref="MoveToBegin"/>,</description></item>
	/// <item><description><see cref="Equals"/>, <see cref="GetHashCode"/>,</description></item>
	/// <item><description><see cref="OnAdding"/>, <see cref="OnAdded"/>,</description></item>
	/// <item><description><see cref="OnRemoving"/>, <see cref="OnRemoved"/>,</description></item>
	/// <item><description><see cref="OnCountChanging"/>, <see cref="OnCountChanged"/>.</description></item>
	/// </list></note></summary>
	public class ObservableList<T> : List<T>
	{
		#region Event

		/// <summary>Occurs when an object is being added to the <see cref="ObservableList{T}"/>.</summary>
		public event EventHandler Adding;

		/// <summary>Raises the <see cref="Adding"/> event.</summary>
		/// <param name="eventArgs">A <see cref="ObservableList{T}.ObservableEventArgs"/> object containing the event data.</param>
		protected void OnAdding(ObservableEventArgs eventArgs)
		{
			// The Adding event is declared as a plain EventHandler, so handlers receive the args
			// as EventArgs and must cast to reach Item.
			if (Adding != null) Adding(this, eventArgs);
		}

		/// <summary>Occurs when an object has been added to the <see cref="ObservableList{T}"/>.</summary>
		public event EventHandler<ObservableEventArgs> Added;

		/// <summary>Raises the <see cref="Added"/> event.</summary>
		/// <param name="eventArgs">A <see cref="ObservableList{T}.ObservableEventArgs"/> object containing the event data.</param>
		protected void OnAdded(ObservableEventArgs eventArgs)
		{
			if (Added != null) Added(this, eventArgs);
		}

		/// <summary>Occurs when an object is being removed from the <see cref="ObservableList{T}"/>.</summary>
		public event EventHandler<ObservableEventArgs> Removing;

		/// <summary>Raises the <see cref="Removing"/> event.</summary>
		/// <param name="eventArgs">A <see cref="ObservableList{T}.ObservableEventArgs"/> object containing the event data.</param>
		protected void OnRemoving(ObservableEventArgs eventArgs)
		{
			if (Removing != null) Removing(this, eventArgs);
		}

		/// <summary>Occurs when an object has been removed from the <see cref="ObservableList{T}"/>.</summary>
		public event EventHandler<ObservableEventArgs> Removed;

		/// <summary>Raises the <see cref="Removed"/> event.</summary>
		/// <param name="eventArgs">A <see cref="ObservableList{T}.ObservableEventArgs"/> object containing the event data.</param>
		protected void OnRemoved(ObservableEventArgs eventArgs)
		{
			if (Removed != null) Removed(this, eventArgs);
		}

		/// <summary>Occurs when the <see cref="ObservableList{T}.Count"/> is being modified.</summary>
		public event EventHandler<EventArgs> CountChanging;

		/// <summary>Raises the <see cref="CountChanging"/> event.</summary>
		protected void OnCountChanging()
		{
			if (CountChanging != null) CountChanging(this, EventArgs.Empty);
		}

		/// <summary>Occurs when the <see cref="ObservableList{T}.Count"/> has been modified.</summary>
		public event EventHandler<EventArgs> CountChanged;

		/// <summary>Raises the <see cref="CountChanged"/> event.</summary>
		protected void OnCountChanged()
		{
			if (CountChanged != null) CountChanged(this, EventArgs.Empty);
		}

		#endregion

		#region ObservableEventArgs

		/// <summary>Provides data for the changing of <see cref="ObservableList{T}"/>.</summary>
		public class ObservableEventArgs : EventArgs
		{
			private T _item;

			/// <summary>Gets an empty <see cref="ObservableEventArgs"/>, and it indicates that either the contents of the <see cref="ObservableList{T}"/> or the order of the <see cref="ObservableList{T}"/> items changed.</summary>
			public static ObservableEventArgs Empty
			{
				get { return new ObservableEventArgs(); }
			}

			/// <summary>Gets the item affected by the change.</summary>
			public T Item
			{
				get { return _item; }
			}


			/// <summary>Initializes a new instance of the <see cref="ObservableEventArgs"/> class.</summary>
			public ObservableEventArgs() { }

			/// <summary>Initializes a new instance of the <see cref="ObservableEventArgs"/> class.</summary>
			/// <param name="item">The item affected by the change.</param>
			public ObservableEventArgs(T item) { _item = item; }
		}

		#endregion

		#region Constructor

		/// <summary>Initializes a new instance of the <see cref="ObservableList{T}"/> class.</summary>
		public ObservableList() : base() { }

		#endregion

		#region Method (redefine)

		/// <summary>Adds an object to the end of the <see cref="ObservableList{T}"/>.</summary>
		/// <param name="item">The object to be added to the end of the <see cref="ObservableList{T}"/>. The value can be null for reference types.</param>
		public new void Add(T item)
		{
			// The same args object goes to both Adding and Added, so both handlers see the same
			// item instance.
			ObservableEventArgs eventArgs = new ObservableEventArgs(item);
			// CountChanging is raised before Adding, and CountChanged after Added; handlers may
			// depend on this nesting.
			OnCountChanging();
			
			OnAdding(eventArgs);
			base.Add(item);
			OnAdded(eventArgs);

			OnCountChanged();
		}

		/// <summary>Adds the elements of the specified collection to the end of the <see cref="ObservableList{T}"/>.</summary>
		/// <param name="collection">The collection whose elements should be added to the end of the <see cref="ObservableList{T}"/>. The collection itself cannot be null, but it can contain elements that are null, if type <typeparamref name="T"/> is a reference type.</param>
		public new void AddRange(IEnumerable<T> collection)
		{
			// CountChanging and CountChanged each fire once around the whole range, while Adding
			// and Added fire once for each element. An empty collection still raises both count
			// events.
			OnCountChanging();
			
			ObservableEventArgs eventArgs;
			foreach (T item in collection)
			{
				eventArgs = new ObservableEventArgs(item);
				OnAdding(eventArgs);
				base.Add(item);
				OnAdded(eventArgs);
			}

			OnCountChanged();
		}

		/// <summary>Removes all items from the <see cref="ObservableList{T}"/>.</summary>
		public new void Clear()
		{
			OnCountChanging();

			while (Count > 0) ActionRemove(this[0]);

			OnCountChanged();
		}

		/// <summary>Inserts an item to the <see cref="ObservableList{T}"/> at the specified index.</summary>
		/// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
		/// <param name="item">The object to insert. The value can be null for reference types.</param>
		public new void Insert(int index, T item)
		{
			ObservableEventArgs eventArgs = new ObservableEventArgs(item);
			OnCountChanging();
			
			OnAdding(eventArgs);
			base.Insert(index, item);
			OnAdded(eventArgs);

			OnCountChanged();
		}

		/// <summary>Inserts the elements of a collection into the <see cref="ObservableList{T}"/> at the specified index.</summary>
		/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
		/// <param name="collection">The collection whose elements should be inserted into the <see cref="ObservableList{T}"/>. The collection itself cannot be null, but it can contain elements that are null, if type <typeparamref name="T"/> is a reference type.</param>
		public new void InsertRange(int index, IEnumerable<T> collection)
		{
			ObservableEventArgs eventArgs;
			int offset = 0;

			OnCountChanging();
			
			foreach (T item in collection)
			{
				eventArgs = new ObservableEventArgs(item);
				
				OnAdding(eventArgs);
				// The offset keeps the inserted elements in their source order; for index 2 with
				// items a and b, a lands at 2 and b at 3.
				base.Insert(index + offset, item);
				OnAdded(eventArgs);
				
				offset++;
			}

			OnCountChanged();
		}

		/// <summary>Removes the first occurrence of a specific object from the <see cref="ObservableList{T}"/>.</summary>
		/// <param name="item">The object to remove from the <see cref="ObservableList{T}"/>. The value can be null for reference types.</param>
		/// <returns><c>true</c> if <paramref name="item"/> is successfully removed; otherwise, <c>false</c>. This method also returns <c>false</c> if <paramref name="item"/> was not found in the <see cref="ObservableList{T}"/>.</returns>
		public new bool Remove(T item)
		{
			ObservableEventArgs eventArgs = new ObservableEventArgs(item);
			// CountChanging is raised even when the item turns out to be absent, but CountChanged
			// fires only after a real removal, so the two events are not always paired.
			OnCountChanging();

			OnRemoving(eventArgs);
			bool isRemoved = base.Remove(item);
			if (isRemoved)
			{
				OnRemoved(eventArgs);
				OnCountChanged();
			}
			
			return isRemoved;
		}

		/// <summary>Removes all the items that match the conditions defined by the specified predicate.</summary>
		/// <param name="match">The <see cref="Predicate{T}"/> delegate that defines the conditions of the items to remove.</param>
		/// <returns>The number of items removed from the <see cref="ObservableList{T}"/>.</returns>
		public new int RemoveAll(Predicate<T> match)
		{
			// Here only the count events fire; no Removing or Removed event is raised for each
			// matched item.
			OnCountChanging();
			int count = base.RemoveAll(match);
			OnCountChanged();

			return count;
		}

		/// <summary>Removes the item at the specified index of the <see cref="ObservableList{T}"/>.</summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public new void RemoveAt(int index)
		{
			// The item is read before anything is raised, so an invalid index throws before any
			// event fires.
			ObservableEventArgs eventArgs = new ObservableEventArgs(this[index]);
			OnCountChanging();

			OnRemoving(eventArgs);
			base.RemoveAt(index);
			OnRemoved(eventArgs);

			OnCountChanged();
		}

		/// <summary>Removes a range of items from the <see cref="ObservableList{T}"/>.</summary>
		/// <param name="index">The zero-based starting index of the range of items to remove.</param>
		/// <param name="count">The number of items to remove.</param>
		public new void RemoveRange(int index, int count)
		{
			// As with RemoveAll, no events are raised for each item in the removed range.
			OnCountChanging();
			base.RemoveRange(index, count);
			OnCountChanged();
		}

		/// <summary>Removes the specified object from the list and then inserts it at the end of the list.</summary>
		/// <param name="item">The object to be moved to the end.</param>
		public void MoveToEnd(T item)
		{
			// The scan runs from the front using reference identity, not Equals, so only the first
			// occurrence of this exact instance moves. If it is absent nothing happens, and no
			// events are raised either way.
			for (int index = 0; index < Count; index++)
			{
				if (ReferenceEquals(this[index], item))
				{
					base.RemoveAt(index);
					// After RemoveAt, Count already excludes the moved item, so inserting at Count
					// appends it.
					base.Insert(Count, item);  // insert at last
					return;
				}
			}
		}

		/// <summary>Removes the specified object from the list and then inserts it at the beginning of the list.</summary>
		/// <param name="item">The object to be moved to the beginning.</param>
		public void MoveToBegin(T item)
		{
			// The scan runs from the back, so with duplicate references the last occurrence is the
			// one moved to the front.
			for (int index = Count - 1; index >= 0; index--)
			{
				if (ReferenceEquals(this[index], item))
				{
					base.RemoveAt(index);
					base.Insert(0, item); // insert at first
					return;
				}
			}
		}

		/// <summary>Determines whether the specified <see cref="object"/> is equal to the current <see cref="Object"/>.</summary>
		/// <param name="o">The object to compare with the current object.</param>
		/// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
		public override bool Equals(object o)
		{
			ObservableList<T> comparedList = o as ObservableList<T>;
			if (comparedList == null) return false;
			if (Count != comparedList.Count) return false;
			
			for (int index = 0; index < Count; index++)
			{
				// Elements are compared with object.Equals in order, so equal contents in a
				// different order are not equal.
				if (!object.Equals(this[index], comparedList[index])) return false;
			}

			return true;
		}

		/// <summary>Serves as a hash function for a particular type.</summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		/// <note type="caution">This method indicates that two <see cref="ObservableList{T}"/> variables are equal to the same reference.</note>
		public override int GetHashCode()
		{
			// Hashing stays on the reference while Equals compares contents, so two equal lists
			// can have different hash codes.
			return base.GetHashCode();
		}

		#endregion

		#region Helper

		// This method does not check whether the item is in the list, so this method must only be used after item is checked, Otherwise, if the item is not in the list, it will throw an exception.
		// This method is specially for Clear method
		protected void ActionRemove(T item)
		{
			ObservableEventArgs eventArgs = new ObservableEventArgs(item);

			OnRemoving(eventArgs);
			// Relies on base.Remove matching by Equals; when the item is absent, Removing and
			// Removed are still raised without any removal happening.
			base.Remove(item);
			OnRemoved(eventArgs);
		}

		#endregion
	}
}
