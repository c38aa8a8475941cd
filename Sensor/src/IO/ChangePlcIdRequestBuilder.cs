namespace Sensor.IO
{
    /// <summary>
    /// This is the builder that creates instances of a change PLC Id request and response.
    /// </summary>
    public class ChangePlcIdRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePlcIdRequestBuilder"/> class.
        /// </summary>
        public ChangePlcIdRequestBuilder()
            : base(ChangePlcIdRequest.ChangePlcIdCommand)
        {
        }

        /// <summary>
        /// Builds a request for a change PLC Id command.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        /// <returns>A change PLC Id request.</returns>
        public override Request Build(DomainID domain)
        {
            // ProgramID and PlcID start at 0 until the caller assigns them.
            return new ChangePlcIdRequest(domain);
        }

        /// <summary>
        /// Builds a change PLC Id response.
        /// </summary>
        /// <param name="status">The status for the response.</param>
        /// <returns>A change PLC Id response.</returns>
        public override Response BuildResponse(short status)
        {
            // Pairs command 54 with ChangePlcIdResponse.
            return new ChangePlcIdResponse(status);
        }
    }
}
