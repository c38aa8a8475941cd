namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a capture request and response.
    /// </summary>
    public class CaptureRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureRequestBuilder"/> class.
        /// </summary>
        public CaptureRequestBuilder()
            : base(CaptureRequest.CaptureCommand)
        {
        }

        /// <summary>
        /// Builds a request for a capture command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A capture request.</returns>
        public override Request Build(DomainID domain)
        {
            // The domain is the only input, because the capture request has no fields.
            return new CaptureRequest(domain);
        }

        /// <summary>
        /// Builds a capture response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A capture response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 17 with CaptureResponse.
            return new CaptureResponse(status);
        }
    }
}
