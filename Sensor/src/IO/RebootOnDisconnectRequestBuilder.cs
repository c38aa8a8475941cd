/*
 * Builder for command 0xE0 that pairs a RebootOnDisconnectRequest for the domain with a
 * RebootOnDisconnectResponse for a reply status.
 */
namespace Sensor.IO
{
    public class RebootOnDisconnectRequestBuilder : RequestBuilder
    {
        public RebootOnDisconnectRequestBuilder()
            : base(RebootOnDisconnectRequest.RebootOnDisconnectCommand) {}

        public override Request Build(DomainID domain) => new RebootOnDisconnectRequest(domain);

        public override Response BuildResponse(short status) => new RebootOnDisconnectResponse(status);
    }
}
