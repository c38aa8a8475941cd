namespace Sensor.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Sensor.Properties;

    /// <summary>
    /// Response to a determine parameters request.
    /// </summary>
    public class DetermineParametersResponse : Response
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
        /// Never null: the constructor creates it and the setter rejects null.
        /// </summary>
        private IList<short> affected;

        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineParametersResponse"/> class.
        /// </summary> 
        public DetermineParametersResponse()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineParametersResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public DetermineParametersResponse(short status)
            : base(status, DetermineParametersRequest.DetermineParametersCommand)
        {
            this.errorCode = DetermineParametersResponse.Success;
            this.affected = new List<short>();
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
        /// Gets or sets the affected property keys.
        /// </summary>
        public IList<short> Affected
        {
            get
            {
                return this.affected;
            }

            set
            {
                // Rejecting null keeps ReadData and WriteData free to use Affected without checks.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.affected = value;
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

            this.ErrorCode = reader.ReadInt16();
            if (this.ErrorCode != DetermineParametersResponse.Success)
            {
                return;
            }

            // The body is an int16 count followed by that many int16 property keys.
            short propertyCount = reader.ReadInt16();
            // A negative count is invalid data. A count of zero simply leaves the list unchanged.
            if (propertyCount < 0)
            {
                throw new InvalidDataException(Resources.ErrorPropertyCountCanNotBeNegative);
            }

            // Keys are appended to the existing list, not replacing it, so reading twice into one
            // instance accumulates both sets.
            for (int i = 0; i < propertyCount; ++i)
            {
                short propertyCode = reader.ReadInt16();
                this.Affected.Add(propertyCode);
            }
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
            if (this.ErrorCode != DetermineParametersResponse.Success)
            {
                return;
            }

            // The count is written as int16, so more than 32767 keys would wrap to a negative
            // value that ReadData rejects.
            writer.Write((short)this.Affected.Count);
            foreach (short propertyCode in this.Affected)
            {
                writer.Write(propertyCode);
            }
        }
    }
}
