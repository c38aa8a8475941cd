/*
 * Builder for command 52 that pairs a DownloadProgramRequest for the domain with a
 * DownloadProgramResponse for a reply status.
 */
namespace Sensor.IO
{
    public class DownloadProgramRequestBuilder : RequestBuilder
    {
        public DownloadProgramRequestBuilder()
            : base(DownloadProgramRequest.DownloadProgramCommand) {}

        public override Request Build(DomainID domain) => new DownloadProgramRequest(domain);

        public override Response BuildResponse(short status) => new DownloadProgramResponse(status);
    }
}
