using System;

namespace Sensor.Core
{
    /// <summary>
    /// The interface of a monitorable class. 
    /// </summary>
    public interface IMonitorable
    {
        /// <summary>
        /// Occurs when an instance of a monitorable has been completed.
        /// </summary>
        event EventHandler Completed;

        /// <summary>
        /// Gets or sets the progress monitor.
        /// </summary>
        IProgressMonitor ProgressMonitor { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance can be cancelled.
        /// </summary>
        /// <value><c>true</c> if this instance can be cancelled; otherwise, <c>false</c>.</value>
        bool CanCancel { get; }

        /// <summary>
        /// Gets a value indicating whether there is a request to cancel this instance.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if there is request to cancel; otherwise, <c>false</c>.
        /// </value>
        bool CancelPending { get; }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Waits this instance until it is completed.
        /// </summary>
        /// <returns><c>true</c> if this instance has been completed successfully; otherwise, <c>false</c>
        /// if it has been cancelled</returns>
        bool WaitForCompletion();
        
        /// <summary>
        /// Gets a value indicating whether this instance is complete.
        /// </summary>
        /// <value><c>true</c> if this instance is complete; otherwise, <c>false</c>.</value>
        bool IsComplete { get; }
    }
}
