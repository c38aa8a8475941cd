/*
 * Ties the upload-program command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class UploadProgramRequestBuilder : RequestBuilder
    {
        public UploadProgramRequestBuilder()
            : base(UploadProgramRequest.UploadProgramCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new UploadProgramRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new UploadProgramResponse(status);
        }
    }
}
