/*
 * Ties the save-program command code to its request, created for a domain, and its response,
 * created for a status code.
 */
namespace Sensor.IO
{
    public class SaveProgramRequestBuilder : RequestBuilder
    {
        public SaveProgramRequestBuilder()
            : base(SaveProgramRequest.SaveProgramCommand)
        {
        }

        public override Request Build(DomainID domain)
        {
            return new SaveProgramRequest(domain);
        }

        public override Response BuildResponse(short status)
        {
            return new SaveProgramResponse(status);
        }
    }
}
