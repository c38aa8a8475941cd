/*
 * Builder for command 0x30 that pairs a NewProgramRequest for the domain with a NewProgramResponse
 * for a reply status.
 */
namespace Sensor.IO
{
    public class NewProgramRequestBuilder : RequestBuilder
    {
        public NewProgramRequestBuilder()
            : base(NewProgramRequest.NewProgramCommand) {}

        public override Request Build(DomainID domain) => new NewProgramRequest(domain);

        public override Response BuildResponse(short status) => new NewProgramResponse(status);
    }
}
