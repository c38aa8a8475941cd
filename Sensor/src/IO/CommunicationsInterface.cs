namespace Sensor.IO
{
    using System;

    /// <summary>
    /// Controls the communication interface mode.
    /// </summary>
    public enum CommunicationsMode
    {
        /// <summary>
        /// The communication interface is in disconnected mode.
        /// </summary>
        Disconnected,

        /// <summary>
        /// The communication interface is in Master mode.
        /// </summary>
        Master,

        /// <summary>
        /// The communication interface is in Slave mode.
        /// </summary>
        Slave
    }

    /// <summary>
    /// Defines a contract for communication interface objects.
    /// </summary>
    /// <remarks>
    /// Users submit <see cref="Request"/> objects via the <b>Execute</b> method, which returns
    /// a <see cref="Response"/> object, or via the <b>ExecuteAsync</b> method, whose response is reported
    /// through the <see cref="ExecuteCompleted"/> event.
    /// <see cref="CommunicationsMode"/>
    /// </remarks>
    public interface ICommunicationsInterface
    {
        /// <summary>
        /// Occurs when the connection state for this interface has changed.
        /// </summary>
        event EventHandler ModeChange;

        /// <summary>
        /// Occurs when the connected device tries to send this interface a request.
        /// </summary>
        event RequestEventHandler RemoteRequest;

        /// <summary>
        /// Occurs when a request submitted with <see cref="ExecuteAsync(Request, object)"/>
        /// is completed.
        /// </summary>
        event AsyncRequestCompletedEventHandler ExecuteCompleted;

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value><c>true</c> if this instance is ready to send commands; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Retrieves the value that determines if master access is currently allowed.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Retrieves or sets the <see cref="MasterLock"/> value to control Master mode access.
        /// </summary>
        bool MasterLock { get; set; }
        
        /// <summary>
        /// Gets the connection mode for the current connection.
        /// </summary>
        /// <value>One of <see cref="CommunicationsMode"/>.</value>
        CommunicationsMode Mode { get; }

        /// <summary>
        /// Sends the specified request and returns a response.
        /// </summary>
        /// <param name="command">Request to be sent to the device.</param>
        /// <returns>The <see cref="Response"/> from the device.</returns>
        Response Execute(Request command);

        /// <summary>
        /// Sends the specified request asynchronously.
        /// The response to the request will be returned in the <see cref="ExecuteCompleted"/> handler.
        /// </summary>
        /// <param name="request">The <see cref="Request"/> to send to the device.</param>
        /// <param name="userState">User state information that will be returned by the ExecuteCompleted
        /// event handler.</param>
        void ExecuteAsync(Request request, object userState);

        /// <summary>
        /// Opens this instance.
        /// </summary>
        void Open();

        /// <summary>
        /// Close this instance.
        /// </summary>
        void Close();
    }

    /// <summary>
    /// Called back when the device is attempting to send a remote request to this interface.
    /// </summary>
    public delegate void RequestEventHandler(object sender, RequestEventArgs eventArgs);
}
