/*
 * Keeps requests in first-in, first-out order behind a lock, with a manual-reset event that is set
 * while the queue holds items, so a consumer can wait on RequestReadyWaitHandle and then call
 * Dequeue. Enqueue sets the event, while Dequeue and Clear reset it when the queue empties.
 * Dispose closes the event and nulls the field, and CheckDisposed treats that null as the disposed
 * state. Peek, Contains and Count read the queue without the lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sensor.Properties;

namespace Sensor.IO
{
	// Encapsulates a non-blocking unbound async request queue that is ready to use for AsyncRequestSources. 
	// Also provides a mechanism for waiting for the arrival of new requests. 
	// It can be used to handler asynchronous requests that arrive at irregular intervals.
	internal class RequestQueue : IDisposable
	{
		/// <summary>
		/// Only the starting capacity; the queue grows past it.
		/// </summary>
		public static readonly int DefaultCapacity = 8;

		public RequestQueue()
			: this(DefaultCapacity)
		{
		}

		public RequestQueue(int capacity)
		{
			requestReadyWaitHandle = new ManualResetEvent(false);
			queue = new Queue<AsyncRequestOperation>(capacity);
			syncRoot = new object();
		}

		public WaitHandle RequestReadyWaitHandle
		{
			get { return this.requestReadyWaitHandle; }
		}

		public int Count
		{
			get { return this.queue.Count; }
		}

		protected object SyncRoot
		{
			get { return this.syncRoot; }
		}

		public void Enqueue(AsyncRequestOperation request)
		{
			if (request == null) {
				throw new ArgumentNullException("request");
			}

			CheckDisposed();

			lock (SyncRoot) {
				this.queue.Enqueue(request);
				ControlTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Information, (int)ControlTrace.SourceEvent.RequestQueueEnqueueRequest, "Enqueued request: {0}", request.Request);

				// The event is set under the same lock as the enqueue, so a waiter released by it
				// finds the item unless another consumer takes it first.
				requestReadyWaitHandle.Set();
				ControlTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Information, (int)ControlTrace.SourceEvent.RequestQueueRequestsReady, "Requests ready: {0}", queue.Count);
			}
		}

		public AsyncRequestOperation Dequeue()
		{
			CheckDisposed();

			AsyncRequestOperation request;
			lock (this.SyncRoot) {
				// Queue<T>.Dequeue throws InvalidOperationException when empty, so callers wait on
				// the handle or check Count first.
				request = queue.Dequeue();

				ControlTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Information, (int)ControlTrace.SourceEvent.RequestQueueDequeueRequest, "Dequeued request: {0}", request.Request);

				// Resetting only when the last item leaves keeps the event signalled while any
				// request remains, so waiters keep waking until the queue is drained.
				if (queue.Count == 0) {
					ControlTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Verbose, (int)ControlTrace.SourceEvent.RequestQueueRequestsReady, "No more requests available.");
					// Mark as free
					requestReadyWaitHandle.Reset();
				}
				else {
					ControlTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Information, (int)ControlTrace.SourceEvent.RequestQueueRequestsReady, "Requests ready: {0}", queue.Count);
				}
			}
			return request;
		}

		public AsyncRequestOperation Peek()
		{
			CheckDisposed();
			// Peek and Contains do not take SyncRoot.
			return this.queue.Peek();
		}

		public bool Contains(AsyncRequestOperation item)
		{
			CheckDisposed();
			return this.queue.Contains(item);
		}

		public void Clear()
		{
			CheckDisposed();
			lock (SyncRoot) {
				this.queue.Clear();
				requestReadyWaitHandle.Reset();
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// A second Dispose finds both fields already null and skips both steps.
			lock (SyncRoot) {
				if (requestReadyWaitHandle != null) {
					requestReadyWaitHandle.Close();
					requestReadyWaitHandle = null;
				}
				if (disposing && queue != null) {
					queue.Clear();
					queue = null;
				}
			}
		}

		protected void CheckDisposed()
		{
			// The event field is the disposed marker because every Dispose path nulls it, while
			// the queue is kept when disposing is false.
			if (requestReadyWaitHandle == null) {
				throw new ObjectDisposedException(this.ToString());
			}
		}

		private ManualResetEvent requestReadyWaitHandle;
		private Queue<AsyncRequestOperation> queue;
		private object syncRoot;
	}
}
