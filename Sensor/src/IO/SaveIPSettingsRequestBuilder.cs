/*
 * Ties the save-IP-settings command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class SaveIPSettingsRequestBuilder : RequestBuilder
    {
        public SaveIPSettingsRequestBuilder()
            : base(SaveIPSettingsRequest.SaveIPSettingsCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new SaveIPSettingsRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new SaveIPSettingsResponse(status);
        }
    }
}
