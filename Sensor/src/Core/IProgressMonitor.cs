using System;

namespace Sensor.Core
{
    /// <summary>
    /// The interface of a progress monitor. Progress monitor reports progress, errors, messages, it also
    /// can be used to cancel an operation.
    /// </summary>
    public interface IProgressMonitor
    {
        /// <summary>
        /// Informs a monitor that an operation is beginning.
        /// This operation also marks the start of a new task.
        /// </summary>
        /// <param name="name">The task's name.</param>
        /// <param name="totalWork">Total amount of work to be completed.</param>
        void BeginTask(string name, int totalWork);

        /// <summary>
        /// Informs a monitor that an operation is complete.
        /// This operation also marks the end of a new task.
        /// </summary>
        void EndTask();

        /// <summary>
        /// Reports the progress of the operation.
        /// </summary>
        /// <param name="completedWork">The number of work units that have been completed
        /// since the last notification.</param>
        void ReportProgress(int completedWork);


        /// <summary>
        /// Reports an error.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="reason">The input exception that might serve as a source of this problem.</param>
        void ReportError(string message, Exception reason);

        /// <summary>
        /// Reports a warning.
        /// </summary>
        /// <param name="message">The warning message.</param>
        /// <param name="reason">The input exception that might serve as a source of this problem.</param>
        void ReportWarning(string message, Exception reason);

        /// <summary>
        /// Called by the background thread to see if a monitor is requesting cancellation.
        /// </summary>
        /// <value><c>true</c> if this instance is cancel requested; otherwise, <c>false</c>.</value>
        bool IsCancelRequested { get; }

        /// <summary>
        /// Occurs when the monitor receives a cancellation request.
        /// </summary>
        event EventHandler CancelRequested;
    }
}
