/*
 * Ties the set-properties command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class SetPropertiesRequestBuilder : RequestBuilder
    {
        public SetPropertiesRequestBuilder() : base(SetPropertiesRequest.SetPropertiesCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new SetPropertiesRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new SetPropertiesResponse(status);
        }
    }
}
