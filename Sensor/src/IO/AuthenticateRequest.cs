namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// The Authenticate request.
    /// </summary>
    public class AuthenticateRequest : Request
    {
        /// <summary>
        /// The Authenticate command code.
        /// </summary>
        public static readonly short AuthenticateCommand = 227;

        /// <summary>
        /// Wire layout of the payload: int16 user id, then a presence byte, then an optional int16
        /// length and that many hash bytes.
        /// </summary>
        private short userID;
        private byte[] hash;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public AuthenticateRequest(DomainID domain)
            : base(domain, AuthenticateCommand)
        {
        }

        /// <summary>
        /// Gets or sets the user ID to set the levels for.
        /// </summary>
        public short UserID
        {
            get { return this.userID; }
            set { this.userID = value; }
        }

        /// <summary>
        /// Gets or sets the password hash (NULL if there is no password).
        /// </summary>
        public byte[] Hash
        {
            get { return this.hash; }
            set { this.hash = value; }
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

            this.userID = reader.ReadInt16();
            // A zero presence byte means no password and nothing else follows. Any nonzero byte
            // means a length-prefixed hash.
            if (reader.ReadByte() == 0)
            {
                this.hash = null;
            }
            else
            {
                // ReadBytes throws on a negative length. It returns fewer bytes if the stream ends
                // early, so a truncated message yields a shorter hash without an error.
                short length = reader.ReadInt16();
                this.hash = reader.ReadBytes(length);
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

            // Field order must match ReadData exactly, because the receiver has no tags to
            // resynchronise on.
            writer.Write(this.userID);
            if (this.hash == null)
            {
                // No password.
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                // The length goes out as int16. A hash longer than 32767 bytes would wrap to a
                // negative prefix, so hashes must stay well below that.
                writer.Write((short)this.hash.Length);
                writer.Write(this.hash);
            }
        }
    }
}
