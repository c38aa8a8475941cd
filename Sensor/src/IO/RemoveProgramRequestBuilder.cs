/*
 * Ties the remove-program command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class RemoveProgramRequestBuilder : RequestBuilder
    {
        public RemoveProgramRequestBuilder()
            : base(RemoveProgramRequest.RemoveProgramCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new RemoveProgramRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new RemoveProgramResponse(status);
        }
    }
}
