namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to a determine histogram request.
    /// </summary>
    public class DetermineHistogramResponse : Response
    {
        /// <summary>
        /// The constant representing success.
        /// </summary>
        public static readonly short Success;
        
        /// <summary>
        /// Zero means success, because Success defaults to 0.
        /// </summary>
        private short errorCode;
        /// <summary>
        /// Holds 256 int32 counts, one per bin, after a successful read.
        /// </summary>
        private int[] pixels;

        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineHistogramResponse"/> class.
        /// </summary> 
        public DetermineHistogramResponse()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineHistogramResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public DetermineHistogramResponse(short status)
            : base(status, DetermineHistogramRequest.DetermineHistogramCommand)
        {
            this.errorCode = DetermineHistogramResponse.Success;
            // Starts empty so that Pixels is never null before a reply arrives.
            this.pixels = new int[0];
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
        /// Gets or sets the pixels.
        /// </summary>
        public int[] Pixels
        {
            get { return this.pixels; }
            set { this.pixels = value; }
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

            this.ErrorCode = reader.ReadInt16();
            // On failure, the reply ends after the error code and Pixels keeps its previous value.
            if (this.ErrorCode != DetermineHistogramResponse.Success)
            {
                return;
            }

            // A second int16 flag follows. Only 0 means the 256 counts come next.
            short ok = reader.ReadInt16();
            if (ok == 0)
            {
                // Always exactly 256 bins of int32, so a successful body is 2 + 256 × 4 = 1026
                // bytes after the error code.
                pixels = new int[256];
                for (int i = 0; i < 256; ++i)
                {
                    pixels[i] = reader.ReadInt32();
                }

                return;
            }

            // A nonzero flag sets Status to 0x201 and reads no bins, so Pixels stays as it was.
            this.Status = 0x201;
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

            writer.Write(this.ErrorCode);
            // Mirrors ReadData: the error code is the only field on failure.
            if (this.ErrorCode != DetermineHistogramResponse.Success)
            {
                return;
            }

            // Writes the 0 flag that ReadData requires before the bins.
            writer.Write((short)0);
            // Pixels must hold at least 256 entries, or indexing throws. Entries past 256 are not
            // written.
            for (int i = 0; i < 256; ++i)
            {
                writer.Write(pixels[i]);
            }
        }
    }
}
