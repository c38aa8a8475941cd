/*
 * Request for command 0xE2 with no payload. ReadData and WriteData only reject a null reader or
 * writer and move no bytes.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class GetAuthChallengeRequest : Request
    {
        public static readonly short GetAuthChallengeCommand = 0xE2;

        public GetAuthChallengeRequest(DomainID domain)
            : base(domain, GetAuthChallengeCommand) {}

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }
        }
    }
}
