/*
 * Builder for command 0xE2 that pairs a GetAuthChallengeRequest for the domain with a
 * GetAuthChallengeResponse for a reply status.
 */
namespace Sensor.IO
{
    public class GetAuthChallengeRequestBuilder : RequestBuilder
    {
        public GetAuthChallengeRequestBuilder()
            : base(GetAuthChallengeRequest.GetAuthChallengeCommand) {}

        public override Request Build(DomainID domain) => new GetAuthChallengeRequest(domain);

        public override Response BuildResponse(short status) => new GetAuthChallengeResponse(status);
    }
}
