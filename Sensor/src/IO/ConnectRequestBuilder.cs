namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a connect request and response.
    /// </summary>
    public class ConnectRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectRequestBuilder"/> class.
        /// </summary>
        public ConnectRequestBuilder()
            : base(ConnectRequest.ConnectCommand)
        {
        }

        /// <summary>
        /// Builds a request for a connect command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A connect request.</returns>
        public override Request Build(DomainID domain)
        {
            // The domain argument is ignored, because a connect request always targets
            // DomainID.Root.
            return new ConnectRequest();
        }

        /// <summary>
        /// Builds a connect response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A connect response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 0xfd (253) with ConnectResponse.
            return new ConnectResponse(status);
        }
    }
}
