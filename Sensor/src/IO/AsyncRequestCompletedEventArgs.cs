namespace Sensor.IO
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// EventArgs class for the Request.BeginGetResponse method.
    /// </summary>
    public class AsyncRequestCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Kept private so that callers only reach it through the Response property, which checks
        /// for an error or cancellation first.
        /// </summary>
        private Response response;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncRequestCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="requestResponse">The response.</param>
        /// <param name="error">Any error that occurred.</param>
        /// <param name="cancelled">Flag to tell whether the message has been cancelled.</param>
        /// <param name="userState">Whatever the useer sent in initially.</param>
        public AsyncRequestCompletedEventArgs(Response requestResponse, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this.response = requestResponse;
        }

        /// <summary>
        /// Gets the response to the request.
        /// </summary>
        public Response Response
        {
            get
            {
                // Throws the stored error, or an InvalidOperationException if the operation was
                // cancelled, before the response can be read. A failed request therefore never
                // hands back a partial response.
                this.RaiseExceptionIfNecessary();
                return this.response;
            }
        }
    }
}
