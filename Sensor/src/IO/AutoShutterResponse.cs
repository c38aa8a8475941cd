namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to an auto shutter request.
    /// </summary>
    public class AutoShutterResponse : Response
    {
        /// <summary>
        /// The constant representing success.
        /// </summary>
        public static readonly short Success;

        /// <summary>
        /// Success is a static readonly short that is never assigned, so it is 0. An error code of
        /// 0 therefore means success.
        /// </summary>
        private short errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoShutterResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public AutoShutterResponse(short status)
            : base(status, AutoShutterRequest.AutoShutterCommand)
        {
            // Defaults to success (0) until a reply is read.
            this.errorCode = AutoShutterResponse.Success;
        }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public short ErrorCode
        {
            get
            {
                return this.errorCode;
            }

            set
            {
                this.errorCode = value;
            }
        }

        /// <summary>
        /// Reads the data in from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        protected override void ReadData(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The whole payload is one int16 error code. Nothing further is read even on failure.
            this.ErrorCode = reader.ReadInt16();
        }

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

            // Writes the same single int16 that ReadData expects.
            writer.Write(this.ErrorCode);
        }
    }
}
