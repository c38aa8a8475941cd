using System;
using System.Threading;

namespace Foundation
{
	/// <summary>Represents the status of an asynchronous operation.</summary>
	/// <typeparam name="T">The type of the operation object's property that is relaed to the result.</typeparam>
	public class OperationResult<T> : IAsyncResult
	{
		#region Field

		private readonly Operation<T> operation;

		#endregion

		#region Property

		/// <summary>Gets a value that indicates whether the operation has completed.</summary>
		public bool IsCompleted
		{
			// Every property forwards to the wrapped operation, so values reflect its current
			// state rather than a snapshot.
			get { return operation.IsCompleted; }
		}

		/// <summary>Gets a <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.</summary>
		public WaitHandle AsyncWaitHandle
		{
			get { return this.Operation.AsyncWaitHandle; }
		}

		/// <summary>Gets the user-provided object that distinguishes this <see cref="OperationResult{T}"/> instance.</summary>
		public object AsyncState
		{
			get { return this.Operation.AsyncState; }
		}

		/// <summary>Gets a value that indicates whether the operation completed synchronously.</summary>
		public bool CompletedSynchronously
		{
			get { return this.Operation.CompletedSynchronously; }
		}

		/// <summary>Gets an <see cref="Exception"/> that has occured while processing the operation.</summary>
		public Exception Error
		{
			get { return this.Operation.Error; }
		}

		/// <summary>Gets a value that is related to the process result of the operation.</summary>
		public T ActualResult
		{
			get { return this.Operation.Result; }
		}

		/// <summary>Gets an <see cref="Operation{T}"/> object that this <see cref="OperationResult{T}"/> instance represents.</summary>
		public Operation<T> Operation
		{
			get { return operation; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Only the operation class in this assembly creates results, one per operation, in its
		/// constructor.
		/// </summary>
		internal OperationResult(Operation<T> representedOperation)
		{
			operation = representedOperation;
		}

		#endregion
	}
}
