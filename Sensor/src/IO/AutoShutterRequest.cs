namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// The auto shutter request.
    /// </summary>
    public class AutoShutterRequest : Request
    {
        /// <summary>
        /// The auto shutter command.
        /// </summary>
        public static readonly short AutoShutterCommand = 18;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoShutterRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public AutoShutterRequest(DomainID domain)
            : base(domain, AutoShutterCommand)
        {
        }

        /// <summary>
        /// Reads the data in from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        protected override void ReadData(BinaryReader reader)
        {
            // The request carries no payload, so reading consumes nothing beyond the null check.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }

        /// <summary>
        /// Writes the data out to a binary writer.
        /// </summary>
        /// <param name="writer">The binary writer.</param>
        protected override void WriteData(BinaryWriter writer)
        {
            // Writes no bytes; the command code alone triggers the auto shutter.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
        }
    }
}
