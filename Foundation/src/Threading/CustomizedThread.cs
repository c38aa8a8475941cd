using System.Threading;
using System.Globalization;

namespace Foundation.Threading
{
	/// <summary>Provides static methods and properties to control the behavior of <see cref="Thread"/>.</summary>
	public static class CustomizedThread
	{
		#region Property

		private static SynchronizationContext synchronizationContext;

		/// <summary>Gets or sets a <see cref="SynchronizationContext"/> for a thread created by using the static methods of the CustomizedThread class.</summary>
		public static SynchronizationContext SynchronizationContext
		{
			get { return synchronizationContext; }
			set { synchronizationContext = value; }
		}

		private static CultureInfo preferredCulture;

		/// <summary>Gets or sets a value that indicates a culture related to the current thread created by using the customized one.</summary>
		public static CultureInfo PreferredCulture
		{
			get { return preferredCulture; }
			set { preferredCulture = value; }
		}

		private static CultureInfo preferredUICulture;

		/// <summary>Gets or sets a value that indicates the current culture used by the Resource Manager to lookup culture-specific resources at run time related to the current thread created by using this customized one.</summary>
		public static CultureInfo PreferredUICulture
		{
			get { return preferredUICulture; }
			set { preferredUICulture = value; }
		}

		#endregion

		#region Method

		/// <summary>Creates a new <see cref="Thread"/> instance and the thread uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the methods to be invoked when this thread begins executing.</param>
		/// <returns>A newly created <see cref="Thread"/> instance that uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</returns>
		public static Thread Create(ThreadStart start)
		{
			// The delegator installs the synchronization context on the new thread before running
			// start.
			Thread thread = new Thread(new ThreadStartDelegator(start));
			ApplyPreferredCultures(thread);
			return thread;
		}

		/// <summary>Creates a new <see cref="Thread"/> instance and the thread uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</summary>
		/// <param name="start">A <see cref="ThreadStart"/> delegate that represents the methods to be invoked when this thread begins executing.</param>
		/// <param name="maxStackSize">The maximum stack size, in bytes, to be used by the thread. If value is 0, the default stack size is used.</param>
		/// <returns>A newly created <see cref="Thread"/> instance that uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</returns>
		public static Thread Create(ThreadStart start, int maxStackSize)
		{
			Thread thread = new Thread(new ThreadStartDelegator(start), maxStackSize);
			ApplyPreferredCultures(thread);
			return thread;
		}

		/// <summary>Creates a new <see cref="Thread"/> instance and the thread uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</summary>
		/// <param name="start">A <see cref="ParameterizedThreadStart"/> delegate that represents the methods to be invoked when this thread begins executing.</param>
		/// <returns>A newly created <see cref="Thread"/> instance that uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</returns>
		public static Thread Create(ParameterizedThreadStart start)
		{
			Thread thread = new Thread(new ParameterizedThreadStartDelegator(start));
			ApplyPreferredCultures(thread);
			return thread;
		}

		/// <summary>Creates a new <see cref="Thread"/> instance and the thread uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</summary>
		/// <param name="start">A <see cref="ParameterizedThreadStart"/> delegate that represents the methods to be invoked when this thread begins executing.</param>
		/// <param name="maxStackSize">The maximum stack size, in bytes, to be used by the thread. If value is 0, the default stack size is used.</param>
		/// <returns>A newly created <see cref="Thread"/> instance that uses your <see cref="SynchronizationContext"/> and <see cref="PreferredCulture"/>.</returns>
		public static Thread Create(ParameterizedThreadStart start, int maxStackSize)
		{
			Thread thread = new Thread(new ParameterizedThreadStartDelegator(start), maxStackSize);
			ApplyPreferredCultures(thread);
			return thread;
		}

		/// <summary>Sets <see cref="PreferredCulture"/> and <see cref="PreferredUICulture"/> to a thread.</summary>
		/// <param name="wantsCulture">A <see cref="Thread"/> object that wants preferred cultures if it uses your <see cref="PreferredCulture"/> and your <see cref="PreferredUICulture"/>.</param>
		public static void ApplyPreferredCultures(Thread wantsCulture)
		{
			// Cultures are applied only when set; a null preferred culture leaves the thread with
			// its default.
			if (PreferredCulture != null)
				wantsCulture.CurrentCulture = PreferredCulture;

			if (PreferredUICulture != null)
				wantsCulture.CurrentUICulture = PreferredUICulture;
		}

		/// <summary>Sets a <see cref="SynchronizationContext"/> to a thread.</summary>
		public static void ApplySynchronizationContext()
		{
			// An existing context on the thread is kept; the shared one is used only when none is
			// present.
			if (SynchronizationContext.Current == null)
			{
				// The first thread that needs a context creates it lazily, and all later threads
				// share that same instance.
				if (SynchronizationContext == null) SynchronizationContext = new SynchronizationContext();
				
				SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
			}
		}

		#endregion
	}
}
