namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to a capture request.
    /// </summary>
    public class CaptureResponse : Response
    {
        /// <summary>
        /// The constant representing success.
        /// </summary>
        public static readonly short Success;
        
        /// <summary>
        /// Zero means success, because Success is never assigned and defaults to 0.
        /// </summary>
        private short errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureResponse"/> class.
        /// </summary> 
        public CaptureResponse()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CaptureResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public CaptureResponse(short status)
            : base(status, CaptureRequest.CaptureCommand)
        {
            // Defaults to success until ReadData overwrites it.
            this.errorCode = CaptureResponse.Success;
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

            // The reply is a single int16 error code with no image data in this message.
            this.ErrorCode = reader.ReadInt16();
        }
    }
}
