/*
 * Builder for the load program command that pairs a LoadProgramRequest for the domain with a
 * LoadProgramResponse for a reply status.
 */
namespace Sensor.IO
{
    public class LoadProgramRequestBuilder : RequestBuilder
    {
        public LoadProgramRequestBuilder()
            : base(LoadProgramRequest.LoadProgramCommand) {}

        public override Request Build(DomainID domain) => new LoadProgramRequest(domain);

        public override Response BuildResponse(short status) => new LoadProgramResponse(status);
    }
}
