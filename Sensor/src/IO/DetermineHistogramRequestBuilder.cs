namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a determine histogram request and response.
    /// </summary>
    public class DetermineHistogramRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineHistogramRequestBuilder"/> class.
        /// </summary>
        public DetermineHistogramRequestBuilder()
            : base(DetermineHistogramRequest.DetermineHistogramCommand)
        {
        }

        /// <summary>
        /// Builds a request for a determine histogram command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A determine histogram request.</returns>
        public override Request Build(DomainID domain)
        {
            // The histogram request has no fields, so only the domain is needed.
            return new DetermineHistogramRequest(domain);
        }

        /// <summary>
        /// Builds a determine histogram response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A determine histogram response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 36 with DetermineHistogramResponse.
            return new DetermineHistogramResponse(status);
        }
    }
}
