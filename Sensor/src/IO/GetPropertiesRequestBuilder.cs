/*
 * Builder for command 2 that pairs a GetPropertiesRequest for the domain with a
 * GetPropertiesResponse for a reply status.
 */
namespace Sensor.IO
{
    public class GetPropertiesRequestBuilder : RequestBuilder
    {
        public GetPropertiesRequestBuilder()
            : base(GetPropertiesRequest.GetPropertiesCommand) {}

        public override Request Build(DomainID domain) => new GetPropertiesRequest(domain);

        public override Response BuildResponse(short status) => new GetPropertiesResponse(status);
    }
}
