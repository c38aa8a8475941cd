namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of an Authenticate request and response.
    /// </summary>
    public class AuthenticateRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateRequestBuilder"/> class.
        /// </summary>
        public AuthenticateRequestBuilder()
            : base(AuthenticateRequest.AuthenticateCommand)
        {
        }

        /// <summary>
        /// Builds a request for an Authenticate command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>An Authenticate request.</returns>
        public override Request Build(DomainID domain)
        {
            // The domain is passed through unchanged. The user id and hash start at their defaults
            // (0 and null) until the caller sets them.
            return new AuthenticateRequest(domain);
        }

        /// <summary>
        /// Builds an Authenticate response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>An Authenticate response.</returns>
        public override Response BuildResponse(short status)
        {
            // The builder pairs command 227 with its response type, so a reply with this command
            // code is parsed as an AuthenticateResponse.
            return new AuthenticateResponse(status);
        }
    }
}
