/*
 * Keeps the child domains of one owning Domain. It enforces that each child names that owner as
 * its parent and that keys are unique among siblings. Every lookup and mutation first calls
 * Owner.CheckInitialized. Add additionally calls Owner.CheckNotDisposed and requires
 * Owner.CanAddChildren. Find scans linearly by key and backs ContainsKey, which Add uses for its
 * duplicate check. Remove disposes any child it actually removed, so once a child is added the
 * collection governs its lifetime.
 */
using System;
using System.Collections.Generic;
using Sensor.Core;
using System.Diagnostics;
using Foundation.Collections;
using Sensor.Properties;

namespace Sensor.Core
{
	/// <summary>
	/// A collection of <see cref="Domain">domains</see> with a unique key.
	/// </summary>
	public class ChildDomainCollection : ObservableCollection<Domain>
	{
		/// <summary>
		/// Set once by the constructor with no setter, so every ownership and parent check compares
		/// against the same domain.
		/// </summary>
		private Domain owner;

		/// <summary>
		/// Backed by a new List, so the collection starts empty and shares its storage with no
		/// other object.
		/// </summary>
		internal ChildDomainCollection(Domain parent) : base(new List<Domain>())
		{
			owner = parent;
		}

		/// <summary>
		/// Domain that holds the child domains.
		/// </summary>
		public Domain Owner
		{
			get
			{
				return owner;
			}
		}

		/// <summary>
		/// Determines whether this collection contains a domain with the specified key.
		/// </summary>
		/// <param name="key">Domain key to locate.</param>
		/// <returns>True if there is a child with that key, otherwise false.</returns>
		public bool ContainsKey(short key)
		{
			return this.Find(key) != null;
		}

		/// <summary>
		/// Returns a child domain identified by its key.
		/// </summary>
		/// <param name="key">Domain key to locate.</param>
		/// <returns>Child domain if found or null.</returns>
		public virtual Domain Find(short key)
		{
			// Linear scan that returns the first child whose Key matches, or null when none does.
			// Because of this, ContainsKey costs one full pass over the children.
			Owner.CheckInitialized();
			Domain owner = null;

			foreach (Domain child in this)
			{
				if (child.Key == key)
				{
					owner = child;
					break;
				}
			}

			return owner;
		}

		#region ObservableList overrides

		/// <summary>
		/// Adds an object to the end of the collection
		/// </summary>
		/// <param name="child"><c>T</c> The child to be added to the end of the collection.</param>
		/// <exception cref="ArgumentNullException">The child is null.</exception>
		/// <exception cref="InvalidOperationException">Owner object was not initialized or has been committed,
		/// meaning that the collection cannot changed.</exception>
		/// <exception cref="ArgumentException">The child has a different parent or its domain key 
		/// is already used in sibling domains.</exception>
		public override void Add(Domain child)
		{
			// Owner state is checked before the argument. An uninitialized or disposed owner
			// therefore fails first, even when child is null.
			Owner.CheckInitialized();
			Owner.CheckNotDisposed();

			if ( child == null )
			{
				throw new ArgumentNullException("child");
			}

			if (!Owner.CanAddChildren)
			{
				throw new InvalidOperationException(Resources.ErrorCanNotAddChildren);
			}

			// The child's Parent must already point at this Owner before Add is called; Add never
			// assigns it.
			if ( child.Parent != Owner )
			{
				throw new ArgumentException(string.Format(Resources.ErrorChildHasDifferentParent, child.Key), "child");
			}

			// Adding the same instance twice is silently ignored, with no trace and no exception.
			// A different instance whose key is already used throws ArgumentException.
			if ( !this.Contains(child) )
			{
				if ( this.ContainsKey(child.Key) )
				{
					throw new ArgumentException(string.Format(Resources.ErrorDuplicateChildKey, child.Key), "child");
				}

				PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyTraceCode.AddingDomainChild, "Adding child: {0}", child);
				base.Add(child);
			}
		}

		/// <summary>
		/// Removes the specified object from the collection.
		/// </summary>
		/// <param name="child"><c>T</c> The child to be removed from the collection.</param>
		/// <returns>True if child removed without error, otherwise false.</returns>
		/// <exception cref="ArgumentNullException">The child is null.</exception>
		/// <exception cref="InvalidOperationException">Owner object was not initialized or has been committed,
		/// meaning that the collection cannot changed.</exception>
		public override bool Remove(Domain child)
		{
			Owner.CheckInitialized();

			if ( child == null )
			{
				throw new ArgumentNullException("child");
			}

			// The trace is written before the removal is attempted, so it appears even when the
			// child turns out to be absent.
			PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyTraceCode.RemovingDomainChild, "Removing child: {0}", child);
			bool success = base.Remove(child);
			// Only a child that was actually removed is disposed, and callers must not use it
			// afterwards. A miss only logs a warning and returns false.
			if ( success )
			{
				((IDisposable)child).Dispose();
			}
			else
			{
				PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyTraceCode.DomainChildNotFound, "Tried to remove not existing child: {0}", child);
			}

			return success;
		}

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		/// <param name="item"><c>T</c> The object to locate in the collection.
		/// The value can be null.</param>
		/// <returns>True if the specified object is found in the collection, otherwise false.</returns>
		/// <exception cref="InvalidOperationException">Owner object was not initialized or has been committed,
		/// meaning that the collection cannot changed.</exception>
		public override bool Contains(Domain item)
		{
			// Contains also requires an initialized owner. Add calls it, so Add's initialization
			// requirement holds on this path as well.
			Owner.CheckInitialized();

			return base.Contains(item);
		} 
		#endregion
	}
}
