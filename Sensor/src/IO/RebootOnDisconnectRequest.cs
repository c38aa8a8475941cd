/*
 * Request for command 0xE0 with no payload. ReadData and WriteData only reject a null reader or
 * writer and move no bytes.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class RebootOnDisconnectRequest : Request
    {
        public static readonly short RebootOnDisconnectCommand = 0xE0;

        public RebootOnDisconnectRequest(DomainID domain)
            : base(domain, RebootOnDisconnectCommand) {}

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
