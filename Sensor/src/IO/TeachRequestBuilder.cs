/*
 * Ties the teach command code to its request, created for a domain, and its response, created for
 * a status code.
 */
namespace Sensor.IO
{
    public class TeachRequestBuilder : RequestBuilder
    {
        public TeachRequestBuilder()
            : base(TeachRequest.TeachCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new TeachRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new TeachResponse(status);
        }
    }
}
