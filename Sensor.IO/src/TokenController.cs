/*
 * Decides when a locally held token should be handed on, and raises ReleaseToken to do so. The
 * owner reports token movements through TokenHasArrived and TokenWasReleased, while HeartBeat and
 * a one-shot idle timer record reasons to release. ReleaseTokenIfNeccessary raises the event once,
 * guarded by inRelease, when the token is present, not locked and the controller is enabled. Each
 * arrival, release or Reset clears these flags, and Reset also restarts the idle timer.
 */
using System;
using System.Threading;
using System.Diagnostics;
using Sensor.IO;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Sensor.IO
{
	public class TokenController : Component
	{
		/// <summary>
		/// Milliseconds, as passed to Timer.Change for the one-shot idle timer.
		/// </summary>
		public const int DefaultIdleTimeout = 50;
		private bool tokenAvailable;
		private bool tokenLocked;
		private bool heartBeatReceived;
		private bool idleTimeoutElapsed;
		private bool inRelease;
		private bool enabled;
		private readonly object releaseLock = new object();

		private int idleTimeout;
		private System.Threading.Timer idleTimer;

		private IContainer components = null;

		public TokenController()
			: this((IContainer)null)
		{
		}

		public TokenController(IContainer container)
		{
			if (container != null) {
				container.Add(this);
			}

			InitializeComponent();

			tokenLocked = false;
			tokenAvailable = true;
			heartBeatReceived = false;
			idleTimeoutElapsed = false;
			inRelease = false;
			enabled = true;
			// Created stopped, with an infinite due time; it first runs once RestartIdletimer is
			// called from Reset, from the Enabled setter or from TokenHasArrived.
			idleTimer = new Timer(new TimerCallback(this.TokenIdleTimerElapsed), this, Timeout.Infinite, Timeout.Infinite);
			idleTimeout = DefaultIdleTimeout;
		}

		// Controls how often the token is released when waiting.

		[Category("Behavior"),
		Description("Controls how often the token is released when idling."),
		DefaultValue(DefaultIdleTimeout)]
		public int IdleTimeout
		{
			get { return idleTimeout; }
			// A new value only takes effect at the next RestartIdletimer; a timer already running
			// keeps its old due time.
			set { idleTimeout = value; }
		}

		[Category("Behavior"),
		Description("Controls if the controller acts upon Token state changes."),
		DefaultValue(true)]
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				// Reset clears pending reasons and restarts the timer even when disabling, but the
				// heartbeat and timer handlers return early while disabled.
				Reset();
			}
		}

		[Browsable(false)]
		public bool TokenAvailable
		{
			get { return tokenAvailable; }
		}

		// Controls if the token will be locked when available.

		[Category("Behavior"),
		Description("Indicates if the token will be locked when available."),
		DefaultValue(false)]
		public bool TokenLocked
		{
			get { return tokenLocked; }
			set
			{
				if (tokenLocked == value) return;

				tokenLocked = value;

				if (tokenLocked) {
					ControlTrace.Source.TraceEvent(TraceEventType.Information, (int)ControlTrace.SourceEvent.LogTokenControlLock, "Locking token.");
				}
				else {
					ControlTrace.Source.TraceEvent(TraceEventType.Information, (int)ControlTrace.SourceEvent.LogTokenControlUnlock, "Unlocking token.");
				}

				// Unlocking can release at once if a heartbeat or idle timeout was recorded while
				// locked, since those flags stay set until the token moves or Reset runs.
				ReleaseTokenIfNeccessary();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool NeedsRelease
		{
			// Token held, unlocked and a heartbeat seen gives true; the same state with
			// TokenLocked true gives false, whatever the other flags say.
			get { return TokenAvailable && !TokenLocked && (HeartBeatReceived || IdleTimeoutElapsed); }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool IdleTimeoutElapsed
		{
			get { return idleTimeoutElapsed; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool HeartBeatReceived
		{
			get { return heartBeatReceived; }
		}

		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public bool InRelease
		{
			get { return inRelease; }
		}

		public event System.EventHandler ReleaseToken;

		public void Reset()
		{
			Reset(TokenAvailable);
		}

		// In the event of an error, resume normal operation.
		public void Reset(bool tokenAvailable)
		{
			// Clearing inRelease allows a new ReleaseToken even when an earlier one was raised and
			// the token never left.
			this.tokenAvailable = tokenAvailable;
			this.inRelease = false;
			this.idleTimeoutElapsed = false;
			this.heartBeatReceived = false;
			RestartIdletimer();
			ControlTrace.Source.TraceEvent(TraceEventType.Verbose, (int)ControlTrace.SourceEvent.LogTokenControlReset, "Token behavior reset. Token available: {0}", tokenAvailable);
		}

		public virtual void TokenHasArrived()
		{
			// An arrival while the token is already held leaves all flags and the timer untouched
			// and only traces an error.
			if (!this.TokenAvailable) {
				tokenAvailable = true;
				this.heartBeatReceived = false;
				this.idleTimeoutElapsed = false;
				this.inRelease = false;

				if (Enabled) {
					RestartIdletimer();
				}
			}
			else {
				ControlTrace.Source.TraceEvent(TraceEventType.Error, (int)ControlTrace.SourceEvent.TokenLost, "Token arrived while it is here already.");
			}
		}

		public virtual void TokenWasReleased()
		{
			if (TokenAvailable) {
				// The idle timer is not stopped here, so it may still fire, and
				// TokenIdleTimerElapsed then ignores it because the token is gone.
				tokenAvailable = false;
				this.inRelease = false;
				this.idleTimeoutElapsed = false;
				this.heartBeatReceived = false;
				return;
			}
			ControlTrace.Source.TraceEvent(TraceEventType.Warning, (int)ControlTrace.SourceEvent.TokenDestroyed, "Token was released without having one.");
		}

		public void HeartBeat()
		{
			if (!Enabled) return;

			// Without the token, the heartbeat is only traced and not stored, so it cannot cause a
			// release later.
			if (TokenAvailable) {
				this.heartBeatReceived = true;
				ReleaseTokenIfNeccessary();
				return;
			}
			ControlTrace.Source.TraceEvent(TraceEventType.Warning, (int)ControlTrace.SourceEvent.MissedKeepAlive, "Got Token heartbeat signal without having a token.");
		}

		/// <summary>
		/// Runs on a thread pool thread, concurrently with the other members; the flags are not
		/// locked, apart from the release check.
		/// </summary>
		protected void TokenIdleTimerElapsed(object state)
		{
			// The timer is one-shot, so after it fires it stays idle until RestartIdletimer runs
			// again; a locked token is then released only by unlocking or by a heartbeat.
			if (!Enabled) return;

			if (TokenAvailable) {
				// Release it...
				this.idleTimeoutElapsed = true;
				ReleaseTokenIfNeccessary();
			}
		}

		protected virtual void ReleaseTokenIfNeccessary()
		{
			bool release;
			// Testing and setting inRelease under one lock lets only one of the timer thread and
			// the calling thread raise the event; the handler itself runs outside the lock.
			lock (releaseLock) {
				release = ReleaseToken != null && NeedsRelease && !InRelease && Enabled;
				if (release) {
					inRelease = true;
				}
			}
			if (release) {
				OnReleaseToken(EventArgs.Empty);
				ControlTrace.Source.TraceEvent(TraceEventType.Verbose, (int)ControlTrace.SourceEvent.LogTokenControlMarked, "Marked token for release.");
			}
		}

		protected virtual void RestartIdletimer()
		{
			// Due after IdleTimeout milliseconds, with no period, so it fires once.
			idleTimer.Change(IdleTimeout, Timeout.Infinite);
			idleTimeoutElapsed = false;
		}

		protected virtual void OnReleaseToken(EventArgs args)
		{
			// Set again here so that a derived class calling this directly still blocks further
			// releases until the token moves or Reset runs.
			inRelease = true;
			if (ReleaseToken != null) {
				ReleaseToken(this, args);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
