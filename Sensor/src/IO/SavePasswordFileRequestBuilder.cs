/*
 * Ties the save-password-file command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class SavePasswordFileRequestBuilder : RequestBuilder
    {
        public SavePasswordFileRequestBuilder()
            : base(SavePasswordFileRequest.SavePasswordFileCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new SavePasswordFileRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new SavePasswordFileResponse(status);
        }
    }
}
