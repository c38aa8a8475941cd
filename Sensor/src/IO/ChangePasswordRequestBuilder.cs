namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a change password request and response.
    /// </summary>
    public class ChangePasswordRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordRequestBuilder"/> class.
        /// </summary>
        public ChangePasswordRequestBuilder()
            : base(ChangePasswordRequest.ChangePasswordCommand)
        {
        }

        /// <summary>
        /// Builds a request for a change password command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A change password request.</returns>
        public override Request Build(DomainID domain)
        {
            // The user id and both hashes default to 0 and null until the caller sets them.
            return new ChangePasswordRequest(domain);
        }

        /// <summary>
        /// Builds a change password response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A change password response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 228 with ChangePasswordResponse.
            return new ChangePasswordResponse(status);
        }
    }
}
