/*
 * Wraps a ThreadStart so the new thread installs CustomizedThread's synchronization context before
 * calling the wrapped function.
 */
using System.Threading;

namespace Foundation.Threading
{
	internal class ThreadStartDelegator
	{
		private ThreadStart threadFunction;

		public static implicit operator ThreadStart(ThreadStartDelegator delegator)
		{
			return new ThreadStart(delegator.RunThread);
		}

		public ThreadStartDelegator(ThreadStart threadFunction)
		{
			this.threadFunction = threadFunction;
		}

		public ThreadStart ThreadFunction
		{
			get
			{
				return threadFunction;
			}
		}

		public void RunThread()
		{
			CustomizedThread.ApplySynchronizationContext();

			// A null wrapped function leaves only the context setup.
			if(ThreadFunction != null)
				ThreadFunction();
		}
	}
}
