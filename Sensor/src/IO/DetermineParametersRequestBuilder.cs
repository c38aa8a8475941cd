namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a determine parameters request and response.
    /// </summary>
    public class DetermineParametersRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineParametersRequestBuilder"/> class.
        /// </summary>
        public DetermineParametersRequestBuilder()
            : base(DetermineParametersRequest.DetermineParametersCommand)
        {
        }

        /// <summary>
        /// Builds a request for a determine parameters command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A determine parameters request.</returns>
        public override Request Build(DomainID domain)
        {
            // Only the domain is needed, because the request carries no fields.
            return new DetermineParametersRequest(domain);
        }

        /// <summary>
        /// Builds a determine parameters response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A determine parameters response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 35 with DetermineParametersResponse.
            return new DetermineParametersResponse(status);
        }
    }
}
