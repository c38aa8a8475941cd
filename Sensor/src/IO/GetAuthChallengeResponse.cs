/*
 * Carries the reply to the auth challenge command as a 16-bit error code and, only when that code
 * is Success (0), a 16-bit length followed by that many challenge bytes. ReadData and WriteData
 * use this same layout in the same order. On a non-zero code both stop right after the code, so
 * reading leaves Challenge at its earlier value, which is the empty array after construction.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class GetAuthChallengeResponse : Response
    {
        public static readonly short Success = 0;

        private short errorCode;

        /// <summary>
        /// Starts empty instead of null, so Length is safe before any read.
        /// </summary>
        private byte[] challenge;

        public GetAuthChallengeResponse()
            : this(0) {}

        public GetAuthChallengeResponse(short status)
            : base(status, GetAuthChallengeRequest.GetAuthChallengeCommand) {
            this.errorCode = Success;

            this.challenge = new byte[0];
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        public byte[] Challenge {
            get => this.challenge;
            set => this.challenge = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            this.ErrorCode = reader.ReadInt16();
            if (this.ErrorCode != Success) {
                return;
            }

            // The length is a 16-bit value read directly after the error code.
            var size = reader.ReadInt16();
            // A negative length makes ReadBytes throw. Near the end of the stream ReadBytes
            // returns fewer bytes than asked, so Challenge.Length can be smaller than size.
            this.challenge = reader.ReadBytes(size);
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ErrorCode);
            if (this.ErrorCode != Success) {
                return;
            }

            // The length is written as 16 bits before the bytes, which is the order ReadData
            // expects.
            writer.Write((short) this.challenge.Length);
            writer.Write(this.challenge);
        }
    }
}
