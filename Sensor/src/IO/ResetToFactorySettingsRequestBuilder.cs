/*
 * Ties the reset-to-factory-settings command code to its request, created for a domain, and its
 * response, created for a status code.
 */
namespace Sensor.IO
{
    public class ResetToFactorySettingsRequestBuilder : RequestBuilder
    {
        public ResetToFactorySettingsRequestBuilder()
            : base(ResetToFactorySettingsRequest.ResetToFactorySettingsCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new ResetToFactorySettingsRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new ResetToFactorySettingsResponse(status);
        }
    }
}
