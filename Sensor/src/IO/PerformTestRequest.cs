/*
 * Request for command 16 with no payload. ReadData and WriteData only reject a null reader or
 * writer and move no bytes.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class PerformTestRequest : Request
    {
        public static readonly short PerformTestCommand = 16;

        public PerformTestRequest(DomainID domain)
            : base(domain, PerformTestCommand) {}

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
