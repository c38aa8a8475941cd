using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace Foundation
{
	/// <summary>Represents an asynchronous operation of a method to be invoked.</summary>
	/// <typeparam name="T">The type of the invoked method's return value.</typeparam>
	public class Operation<T> : IDisposable
	{
		#region Field

		private readonly object syncRoot;

		private ManualResetEvent completionEvent;

		private bool isCompleted;

		private readonly bool completedSynchronously;

		private readonly object asyncState;

		private T result;

		private OperationResult<T> asyncResult;

		private readonly AsyncCallback callback;

		private Exception error;

		private bool completeCalled;

		#endregion

		#region Property

		/// <summary>Gets or sets the operation error.</summary>
		public Exception Error
		{
			get { return error; }
			set { error = value; }
		}

		/// <summary>Gets or sets the invoked method's return value.</summary>
		public T Result
		{
			get { return result; }
			set { result = value; }
		}

		/// <summary>Gets a process of this instance, which indicates a status of the operation.</summary>
		public OperationResult<T> AsyncResult
		{
			get { return asyncResult; }
		}

		/// <summary>Gets a value that indicates whether the operation has completed.</summary>
		public bool IsCompleted
		{
			get { return isCompleted; }
		}

		/// <summary>Gets a <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.</summary>
		public WaitHandle AsyncWaitHandle
		{
			get
			{
				lock (syncRoot)
				{
					// The event is created lazily under the lock, starting already signalled if
					// the operation has completed, so waiters arriving late do not block.
					if (completionEvent == null) completionEvent = new ManualResetEvent(IsCompleted);
					return completionEvent;
				}
			}
		}

		/// <summary>Gets the delegate or user-provided object that distinguishes this <see cref="Operation{T}"/> instance.</summary>
		public object AsyncState
		{
			get { return asyncState; }
		}

		/// <summary>Gets a value that indicates whether the operation completed synchronously.</summary>
		public bool CompletedSynchronously
		{
			get { return completedSynchronously; }
		}

		/// <summary>Gets a object that can be used to synchronize access to the <see cref="Operation{T}"/> instance.</summary>
		public object SyncRoot
		{
			get { return syncRoot; }
		}

		#endregion

		#region APM Methods

		/// <summary>Sets that no more data will be written to this request.</summary>
		/// <param name="result">The invoked method's return value if available.</param>
		/// <param name="error">An <see cref="Exception"/> if an error occured while communicating, or <c>null</c> if no error occurred.</param>
		public virtual void Complete(T result, Exception error)
		{
			lock (syncRoot)
			{
                // Completing is allowed once; a second call throws with a localized message.
                if (completeCalled)
				{
					string message = ResourceUtils.GetString(this, "ErrorCanNotCompleteOperationMultipleTimes");
					throw new InvalidOperationException(message);
				}
				
				Result = result;
				Error = error;
				// isCompleted is set before signalling, so a waiter woken by the event sees the
				// result and the error already stored.
				isCompleted = true;
                completeCalled = true;
				signalComplete();
			}
		}

		/// <summary>Waits for the asynchronous operation to complete.</summary>
		/// <returns>The result of the operation.</returns>
		public virtual T End()
		{
			// If completion happens between this check and the wait, the lazily created event
			// starts signalled, so End still returns.
			if (!IsCompleted) AsyncWaitHandle.WaitOne();
			return Result;
		}

		#endregion

		#region Constructor

		/// <summary>Initializes a new instance of the <see cref="Operation{T}"/> class.</summary>
		/// <param name="userState">A user-provided object that distinguishes this <see cref="Operation{T}"/> instance from other operations.</param>
		/// <param name="callback">The <see cref="AsyncCallback"/> delegate.</param>
		public Operation(object userState, AsyncCallback callback) : this(userState, callback, false) {}

		/// <summary>Initializes a new instance of the <see cref="Operation{T}"/> class.</summary>
		/// <param name="userState">A user-provided object that distinguishes this <see cref="Operation{T}"/> instance from other operations.</param>
		/// <param name="callback">The <see cref="AsyncCallback"/> delegate.</param>
		/// <param name="isCompleted"><c>true</c> if the operation should be completed already; otherwise <c>false</c>.</param>
		public Operation(object userState, AsyncCallback callback, bool isCompleted)
		{
			this.asyncState = userState;
			this.callback = callback;
			this.isCompleted = isCompleted;
			this.completedSynchronously = isCompleted;
			this.syncRoot = new object();
			this.asyncResult = new OperationResult<T>(this);
            this.completeCalled = false;
		}

		#endregion

		#region Methods (IDisposable)

		/// <summary>Releases the unmanaged resources used by an <see cref="Operation{T}"/> instance, and optionally releases the managed resources.</summary>
		~Operation()
		{
			// The finalizer calls the public Dispose, so it takes the lock and closes the event as
			// well.
			Dispose();
		}

		/// <summary>Releases the unmanaged resources used by the <see cref="Operation{T}"/> instance and optionally releases the managed resources.</summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>Releases the unmanaged resources used by an <see cref="Operation{T}"/> instance, and optionally releases the managed resources.</summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; otherwise <c>false</c>.</param>
		protected virtual void Dispose(bool disposing)
		{
			lock (SyncRoot)
			{
				if (completionEvent != null) completionEvent.Close();
			}
		}

		#endregion

		#region Methods (Helper)

		private void signalComplete()
		{
			// The event is set only if someone has asked for the wait handle; otherwise
			// AsyncWaitHandle builds it already signalled.
			if (completionEvent != null) completionEvent.Set();

			// The callback runs on a thread-pool thread, never on the thread that called Complete,
			// and receives the OperationResult as its IAsyncResult.
			ThreadPool.QueueUserWorkItem(delegate(object state) { if (callback != null) callback(state as IAsyncResult); }, AsyncResult);
		}

		#endregion

		#region Method (redefine object members)

		/// <summary>Returns a string that represents the current <see cref="Operation{T}"/> instance.</summary>
		/// <returns>A <see cref="string"/> that represents the current <see cref="Operation{T}"/> instance.</returns>
		public override string ToString()
		{
			return string.Format("[{0}] IsCompleted = {1}, CompletedSynchronously = {2}, Error = {3}", GetType().FullName, isCompleted, completedSynchronously, error);
		}
		#endregion
	}
}
