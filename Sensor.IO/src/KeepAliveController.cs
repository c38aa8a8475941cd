/*
 * Raises SendKeepAlive at a fixed interval while Enabled is true, using a thread-pool timer that
 * is created stopped. Enabling starts the timer with IdleTimeout as both the first delay and the
 * period, and disabling stops it. RestartIdleTimer pushes the next tick to a full interval from
 * now. Disposing the component also disposes the timer.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Sensor.IO
{
    public class KeepAliveController : System.ComponentModel.Component
    {
        #region public members
        /// <summary>
        /// Handlers run on a thread-pool thread from the timer callback, not on the thread that
        /// enabled the controller.
        /// </summary>
        public event EventHandler SendKeepAlive;
        #endregion

        #region protected members
        /// <summary>
        /// Milliseconds, as passed to Timer.Change: 15000 means a keep-alive every 15 seconds.
        /// </summary>
        public const int DefaultIdleTimeout = 15000;

        private int idleTimeout;
        private System.Threading.Timer idleTimer;
        private bool enabled;
        #endregion

        #region startup

        public KeepAliveController() : this(null) { }

        public KeepAliveController( System.ComponentModel.IContainer container )
		{          
            if (container != null)
                container.Add(this);

			InitializeComponent();
            
            // Both Infinite values keep the timer from firing until Enabled is set.
            idleTimer = new System.Threading.Timer(KeepAliveIdleTimerElapsed, this, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            idleTimeout = DefaultIdleTimeout;
            // Starts disabled, matching the designer default declared for Enabled.
            enabled = false;
		}
        #endregion

        #region properties
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Legt fest, in welchem zeitlichen Abstand die KeepAlives gesendet werden.")]
        [System.ComponentModel.DefaultValue(DefaultIdleTimeout)]
		public int IdleTimeout
		{
			get { return idleTimeout; }
            // A new value takes effect only at the next RestartIdleTimer call or at enabling; a
            // running timer keeps its old period.
            set { idleTimeout = value; }
        }

        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Legt fest, ob KeepAlives gesendet werden.")]
        [System.ComponentModel.DefaultValue(false)]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Setting the current value again neither traces nor touches the timer.
                if (enabled == value) return;
                enabled = value;

                if (enabled)
                    ControlTrace.Source.TraceEvent(TraceEventType.Information, 49, "Start KeepAlives.");
                else
                    ControlTrace.Source.TraceEvent(TraceEventType.Information, 50, "Stop KeepAlives.");


                if (enabled)
                    RestartIdleTimer();
                else
                    stopIdleTimer();
            }
        }
        #endregion properties

        #region members
        /// <summary>
        /// This also restarts the timer when the controller is disabled; those ticks reach
        /// KeepAliveIdleTimerElapsed but are dropped by its Enabled check.
        /// </summary>
        public void RestartIdleTimer()
        { 
                idleTimer.Change(IdleTimeout, IdleTimeout);

        }
        protected void stopIdleTimer()
        {
            idleTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        protected void KeepAliveIdleTimerElapsed(object state)
		{
            // A tick that was already queued when Enabled was turned off is dropped here.
            if (!Enabled)
                return;

            OnSendKeepAlive(EventArgs.Empty);
		}

        protected virtual void OnSendKeepAlive(EventArgs args)
		{
			if ( SendKeepAlive != null)  SendKeepAlive(this, args);
		}

        #endregion members

        #region dispose handling (generated)

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null) 
                components.Dispose();
            // Only an explicit Dispose disposes the timer; a call with false leaves it alone.
            if (disposing)
                idleTimer.Dispose();
            
            base.Dispose( disposing );
        }
        #endregion dispose handling (generated)
    }//class
}
