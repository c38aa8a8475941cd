namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// The determine parameters request.
    /// </summary>
    public class DetermineParametersRequest : Request
    {
        /// <summary>
        /// The determine parameters command.
        /// </summary>
        public static readonly short DetermineParametersCommand = 35;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineParametersRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public DetermineParametersRequest(DomainID domain)
            : base(domain, DetermineParametersCommand)
        {
        }

        /// <summary>
        /// Reads the data in from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        protected override void ReadData(BinaryReader reader)
        {
            // The request has no payload, so nothing is read.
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
            // Writes no bytes; the command code alone asks for the parameter search.
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
        }
    }
}
