namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a change user name request and response.
    /// </summary>
    public class ChangeUserNameRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeUserNameRequestBuilder"/> class.
        /// </summary>
        public ChangeUserNameRequestBuilder()
            : base(ChangeUserNameRequest.ChangeUserNameCommand)
        {
        }

        /// <summary>
        /// Builds a request for a change user name command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A change user name request.</returns>
        public override Request Build(DomainID domain)
        {
            // The name starts as null, so the caller must set NewUserName before the request is
            // written.
            return new ChangeUserNameRequest(domain);
        }

        /// <summary>
        /// Builds a change user name response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A change user name response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 232 with ChangeUserNameResponse.
            return new ChangeUserNameResponse(status);
        }
    }
}
