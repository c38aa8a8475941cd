/*
 * Disconnect request with command 254; it always targets the root domain and has no payload.
 */
using System.IO;

namespace Sensor.IO
{
    public class DisconnectRequest : Request
    {
        public static readonly short DisconnectCommand = 254;

        public DisconnectRequest()
            : base(DomainID.Root, DisconnectCommand) {}

        protected override void WriteData(BinaryWriter writer) {}
    }
}
