/*
 * Builder for command 32 that pairs a NewFunctionRequest for the domain with a NewFunctionResponse
 * for a reply status.
 */
namespace Sensor.IO
{
    public class NewFunctionRequestBuilder : RequestBuilder
    {
        public NewFunctionRequestBuilder()
            : base(NewFunctionRequest.NewFunctionCommand) {}

        public override Request Build(DomainID domain) => new NewFunctionRequest(domain);

        public override Response BuildResponse(short status) => new NewFunctionResponse(status);
    }
}
