namespace Sensor.IO
{
    using System.IO;

    /// <summary>
    /// The connect request.
    /// </summary>
    public class ConnectRequest : Request
    {
        /// <summary>
        /// The connect command.
        /// </summary>
        public static readonly short ConnectCommand = unchecked((short)0xfd);

        /// <summary>
        /// The lowest protocol version this request builder supports.
        /// </summary>
        public static int MinimumProtocolVersion = 0xf;

        /// <summary>
        /// The maximum protocol version we support. Allows the send/receive of
        /// the product line id.
        /// </summary>
        public static int MaximumProtocolVersion = 0x10;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectRequest"/> class.
        /// </summary>
        public ConnectRequest()
            : base(DomainID.Root, ConnectCommand)
        {
        }

        /// <summary>
        /// Writes the data out to a binary writer.
        /// </summary>
        /// <param name="writer">The binary writer.</param>
        protected override void WriteData(BinaryWriter writer)
        {
            // Sends only the highest version this side supports, as an int32. The sensor picks the
            // version and returns it in ConnectResponse.
            writer.Write(ConnectRequest.MaximumProtocolVersion);
        }
    }
}
