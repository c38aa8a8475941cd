namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a determine preview request and response.
    /// </summary>
    public class DeterminePreviewRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeterminePreviewRequestBuilder"/> class.
        /// </summary>
        public DeterminePreviewRequestBuilder()
            : base(DeterminePreviewRequest.DeterminePreviewCommand)
        {
        }

        /// <summary>
        /// Builds a request for a determine preview command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A determine preview request.</returns>
        public override Request Build(DomainID domain)
        {
            // The preview request has no fields, so only the domain is used.
            return new DeterminePreviewRequest(domain);
        }

        /// <summary>
        /// Builds a determine preview response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A determine preview response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 37 with DeterminePreviewResponse.
            return new DeterminePreviewResponse(status);
        }
    }
}
