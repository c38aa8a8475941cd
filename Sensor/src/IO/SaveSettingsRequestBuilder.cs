/*
 * Ties the save-settings command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class SaveSettingsRequestBuilder : RequestBuilder
    {
        public SaveSettingsRequestBuilder()
            : base(SaveSettingsRequest.SaveSettingsCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new SaveSettingsRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new SaveSettingsResponse(status);
        }
    }
}
