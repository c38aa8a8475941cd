/*
 * Wraps a ParameterizedThreadStart so the new thread installs CustomizedThread's synchronization
 * context, if it has none, before running the wrapped function with its argument.
 */
using System.Threading;

namespace Foundation.Threading
{
	internal class ParameterizedThreadStartDelegator
	{
		private ParameterizedThreadStart threadFunction;

		/// <summary>
		/// This conversion lets an instance be passed to the Thread constructor; it binds
		/// RunThread.
		/// </summary>
		public static implicit operator ParameterizedThreadStart(ParameterizedThreadStartDelegator delegator)
		{
			return new ParameterizedThreadStart(delegator.RunThread);
		}

		public ParameterizedThreadStartDelegator(ParameterizedThreadStart threadFunction)
		{
			this.threadFunction = threadFunction;
		}

		public ParameterizedThreadStart ThreadFunction
		{
			get
			{
				return threadFunction;
			}
		}

		public void RunThread(object argument)
		{
			CustomizedThread.ApplySynchronizationContext();

			if(ThreadFunction != null)
				ThreadFunction(argument);
		}
	}
}
