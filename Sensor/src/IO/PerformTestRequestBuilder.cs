/*
 * Builder for command 16 that pairs a PerformTestRequest for the domain with a PerformTestResponse
 * for a reply status.
 */
namespace Sensor.IO
{
    public class PerformTestRequestBuilder : RequestBuilder
    {
        public PerformTestRequestBuilder()
            : base(PerformTestRequest.PerformTestCommand) {}

        public override Request Build(DomainID domain) => new PerformTestRequest(domain);

        public override Response BuildResponse(short status) => new PerformTestResponse(status);
    }
}
