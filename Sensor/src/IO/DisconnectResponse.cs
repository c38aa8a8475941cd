/*
 * Reply to the disconnect command whose only payload is a 16-bit error code. The code starts at
 * Success, and ReadData replaces it with the value from the stream.
 */
using System.IO;

namespace Sensor.IO
{
    public class DisconnectResponse : Response
    {
        public static readonly short Success = 0;

        private short errorCode;

        public DisconnectResponse()
            : this(0) {}

        public DisconnectResponse(short status)
            : base(status, DisconnectRequest.DisconnectCommand) {
            this.errorCode = Success;
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        protected override void ReadData(BinaryReader reader) {
            // The whole payload is this one short.
            this.ErrorCode = reader.ReadInt16();
        }
    }
}
