/*
 * Builder for command 33 that pairs a RemoveFunctionRequest for the domain with a
 * RemoveFunctionResponse for a reply status.
 */
namespace Sensor.IO
{
    public class RemoveFunctionRequestBuilder : RequestBuilder
    {
        public RemoveFunctionRequestBuilder()
            : base(RemoveFunctionRequest.RemoveFunctionCommand) {}

        public override Request Build(DomainID domain) => new RemoveFunctionRequest(domain);

        public override Response BuildResponse(short status) => new RemoveFunctionResponse(status);
    }
}
