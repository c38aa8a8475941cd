/*
 * Wraps a handler of delegate type T so that, raised from any thread, the current Target runs on
 * the owner control's thread through Control.Invoke. The implicit conversion lets an invoker be
 * subscribed wherever a T is expected.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace Foundation.Forms
{
	public class EventInvoker<T> where T : class
	{
		private T target;
		private Control owner;
		private Delegate handler;

		public static implicit operator T(EventInvoker<T> invoker)
		{
			return invoker.ToEventHandler();
		}

		public EventInvoker(Control owner) : this(owner, null)
		{
		}

		public EventInvoker(Control owner, T target)
		{
			this.target = target;
			this.owner = owner;

			MethodInfo methodInfo = this.GetType().GetMethod("invokeControl", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic);
			// T must be a delegate type that invokeControl's signature binds to, or CreateDelegate
			// throws.
			handler = Delegate.CreateDelegate(typeof(T), this, methodInfo);
		}

		public T Target
		{
			get { return target; }
			set { target = value; }
		}

		public T ToEventHandler()
		{
			return handler as T;

		}
		private void invokeControl(object sender, EventArgs args)
		{
			if (Target != null)
			{
				this.owner.Invoke(Target as Delegate, new object[] { sender, args });
			}
		}
	}
}
