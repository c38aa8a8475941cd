namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of an auto shutter request and response.
    /// </summary>
    public class AutoShutterRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoShutterRequestBuilder"/> class.
        /// </summary>
        public AutoShutterRequestBuilder()
            : base(AutoShutterRequest.AutoShutterCommand)
        {
        }

        /// <summary>
        /// Builds a request for an auto shutter command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>An auto shutter request.</returns>
        public override Request Build(DomainID domain)
        {
            // The request has no settable fields, so the domain is the only input.
            return new AutoShutterRequest(domain);
        }

        /// <summary>
        /// Builds an auto shutter response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>An auto shutter response.</returns>
        public override Response BuildResponse(short status)
        {
            // Maps replies to command 18 onto AutoShutterResponse.
            return new AutoShutterResponse(status);
        }
    }
}
