/*
 * Response that reports a fatal error. It is tagged with the command of the request that caused
 * it, or with the fake command -1 when none is known. Its header holds only the status, and it
 * carries no payload in either direction.
 */
using System.IO;

namespace Sensor.IO
{
    public class FatalErrorResponse : Response
    {
        public static readonly short FatalErrorFakeCommand = -1;

        public FatalErrorResponse(short status)
            : this(status, FatalErrorFakeCommand) {}

        public FatalErrorResponse(short status, Request originatingRequest)
            : this(status, originatingRequest != null ? originatingRequest.Command : FatalErrorFakeCommand) {}

        public FatalErrorResponse(short status, short originatingCommand)
            : base(status, originatingCommand) {}

        protected override void WriteHeader(BinaryWriter writer) {
            // Only the status is written, so the header has nothing else to read back.
            writer.Write(this.Status);
        }

        protected override void ReadData(BinaryReader reader) {}

        protected override void WriteData(BinaryWriter writer) {}
    }
}
