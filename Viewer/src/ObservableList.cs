using System.Collections.Generic;
using System;

namespace Viewer.Services
{

    // Implements IList<T> interface
    public class ObservableList<T> : List<T>
    {
        public ObservableList() { }

        // List<T> doesn't have virtual methods, so we can't override modification methods - will have to create new ones

        // Adding event is invoked before T is added
        public event EventHandler Adding;
        protected void OnAdding(ObservableEventArgs eventArgs) { if (Adding != null) Adding(this, eventArgs); }
        // Added event is invoked after T is added
        public event EventHandler<ObservableEventArgs> Added;
        protected void OnAdded(ObservableEventArgs eventArgs) { if (Added != null) Added(this, eventArgs); }

        // Removing event is invoked just before the element is removed
        public event EventHandler<ObservableEventArgs> Removing;
        protected void OnRemoving(ObservableEventArgs eventArgs) { if (Removing != null) Removing(this, eventArgs); }
        // Removed event is invoked just after the element is removed
        public event EventHandler<ObservableEventArgs> Removed;
        protected void OnRemoved(ObservableEventArgs eventArgs) { if (Removed != null) Removed(this, eventArgs); }





        /// <summary>
        /// These methods hide the List&lt;T&gt; ones. Events fire only when the call goes through
        /// an ObservableList&lt;T&gt; reference. Calls through List&lt;T&gt; or IList&lt;T&gt;
        /// change the list silently.
        /// </summary>
        public new void Add(T item)
        {
            ObservableEventArgs eventArgs = new ObservableEventArgs(item);
            OnAdding(eventArgs);
            base.Add(item);
            OnAdded(eventArgs);
        }
        public new void Insert(int i, T item)
        {
            ObservableEventArgs eventArgs = new ObservableEventArgs(item);
            // Adding is raised before the base call checks the index, so an out-of-range index
            // raises Adding, throws, and never raises Added.
            OnAdding(eventArgs);
            base.Insert(i, item);
            OnAdded(eventArgs);
        }

        public new bool Remove(T item)
        {
            ObservableEventArgs eventArgs = new ObservableEventArgs(item);
            // Removing is raised even when the item is absent. Removed follows only if base.Remove
            // found and removed it.
            OnRemoving(eventArgs);
            bool success = base.Remove(item);
            if (success) OnRemoved(eventArgs);
            return success;
        }
        public new void RemoveAt(int i)
        {
            // Reading this[i] first makes an invalid index throw before any event fires.
            ObservableEventArgs eventArgs = new ObservableEventArgs(this[i]);
            OnRemoving(eventArgs);
            base.RemoveAt(i);
            OnRemoved(eventArgs);
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            ObservableEventArgs eventArgs;
            foreach (var item in collection)
            {
                eventArgs = new ObservableEventArgs(item);
                OnAdding(eventArgs);
                base.Add(item);
                OnAdded(eventArgs);
            }
        }

        public new void Clear()
        {
            // Walks a snapshot because each removal changes this list. Every item gets its own
            // Removing and Removed pair.
            List<T> copy = new List<T>(this);
            copy.ForEach(ActionRemove);
        }


        // Moves an element to the front of the list (while preserving events)
        public void MoveToFront(T item)
        {
            // Uses base calls only, so no events fire. The first reference-equal match moves to
            // the end, and no match leaves the list unchanged.
            for (int i = 0; i < Count; i++)
            {
                if (object.ReferenceEquals(this[i], item))
                {
                    base.RemoveAt(i);
                    base.Insert(Count, item); //insert at the back
                    return;
                }
            }
        }

        // Moves an element to the back (front) of the list (while preserving events)
        public void MoveToBack(T item)
        {
            // Scans from the end and moves the last reference-equal match to index 0, also without
            // events.
            for (int i = Count - 1; 0 <= i; i--)
            {
                if (object.ReferenceEquals(this[i], item))
                {
                    base.RemoveAt(i);
                    base.Insert(0, item); //insert at the front
                    return;
                }
            }
        }

        public override bool Equals(object o)
        {
            ObservableList<T> o2 = o as ObservableList<T>;

            if (null == o2) return false;
            if (this.Count != o2.Count) return false;

            for (int i = 0; i < this.Count; i++)
                if (!this[i].Equals(o2[i])) return false;
            return true;
        }

        public override int GetHashCode() { return base.GetHashCode(); }




        // Anonymous methods can't overwrite events (that is why this is not in a lambda expression)
        protected void ActionRemove(T item)
        {
            ObservableEventArgs eventArgs = new ObservableEventArgs(item);
            OnRemoving(eventArgs);
            base.Remove(item);
            OnRemoved(eventArgs);
        }

        #region Event args

        public class ObservableEventArgs : EventArgs
        {
            private T _item;

            public ObservableEventArgs() { }
            public ObservableEventArgs(T item) { _item = item; }

            public T Item { get { return _item; } }
            public static new ObservableEventArgs Empty { get { return new ObservableEventArgs(); } }
        }

        #endregion
    }
}
