namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Request to change the PLC ID.
    /// </summary>
    public class ChangePlcIdRequest : Request
    {
        /// <summary>
        /// The change PLC ID command.
        /// </summary>
        public static readonly short ChangePlcIdCommand = 54;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePlcIdRequest"/> class.
        /// </summary>
        /// <param name="domain">Initial domain value.</param>
        public ChangePlcIdRequest(DomainID domain)
            : base(domain, ChangePlcIdCommand)
        {
        }

        /// <summary>
        /// Gets or sets the program ID.
        /// </summary>
        public short ProgramID { get; set; }

        /// <summary>
        /// Gets or sets the PLC ID.
        /// </summary>
        public short PlcID { get; set; }

        /// <summary>
        /// Writes the data out to a binary writer.
        /// </summary>
        /// <param name="writer">The binary writer.</param>
        protected override void WriteData(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // Payload is the int16 program id followed by the int16 PLC id, in that order.
            writer.Write(ProgramID);
            writer.Write(PlcID);
        }
    }
}
