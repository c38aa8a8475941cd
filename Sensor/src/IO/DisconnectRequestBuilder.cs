/*
 * Builder for command 254 that ignores the domain given to it, because DisconnectRequest always
 * uses the root.
 */
namespace Sensor.IO
{
    public class DisconnectRequestBuilder : RequestBuilder
    {
        public DisconnectRequestBuilder()
            : base(DisconnectRequest.DisconnectCommand) {}

        public override Request Build(DomainID domain) => new DisconnectRequest();

        public override Response BuildResponse(short status) => new DisconnectResponse(status);
    }
}
