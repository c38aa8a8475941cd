namespace Sensor.IO
{
    using System.IO;

    /// <summary>
    /// The capture request.
    /// </summary>
    public class CaptureRequest : Request
    {
        /// <summary>
        /// The capture command.
        /// </summary>
        public static readonly short CaptureCommand = 17;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public CaptureRequest(DomainID domain)
            : base(domain, CaptureCommand)
        {
        }

        /// <summary>
        /// The capture command has no payload, so nothing is written.
        /// </summary>
        protected override void WriteData(BinaryWriter writer)
        {
        }
    }
}
