/*
 * Ties the update-device command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class UpdateDeviceRequestBuilder : RequestBuilder
    {
        public UpdateDeviceRequestBuilder()
            : base(UpdateDeviceRequest.UpdateDeviceCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new UpdateDeviceRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new UpdateDeviceResponse(status);
        }
    }
}
