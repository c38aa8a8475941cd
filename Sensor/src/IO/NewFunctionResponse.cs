/*
 * Holds the reply to the new function command, which is a 16-bit error code followed, only when
 * the code is Success (0), by the 16-bit id of the created function. ReadData and WriteData keep
 * this conditional layout, so a function id is never sent with an error. Only the constructor
 * taking a status exists, so every instance needs one.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class NewFunctionResponse : Response
    {
        public static readonly short Success = 0;

        private short errorCode;

        private short functionID;

        public NewFunctionResponse(short status)
            : base(status, NewFunctionRequest.NewFunctionCommand) {
            this.errorCode = Success;
            // A fresh instance has code Success and id NoDomain, so it reads as a success that has
            // no function id until ReadData or the setters fill it.
            this.functionID = DomainID.NoDomain;
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        public short FunctionID {
            get => this.functionID;
            set => this.functionID = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // The function id is read only on success. On an error it is reset to NoDomain.
            this.ErrorCode = reader.ReadInt16();
            if (this.ErrorCode == Success) {
                this.FunctionID = reader.ReadInt16();
            }
            else {
                this.FunctionID = DomainID.NoDomain;
            }
        }

        /// <summary>
        /// Writes the id only on success, matching the layout that ReadData reads.
        /// </summary>
        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ErrorCode);
            if (this.ErrorCode == Success) {
                writer.Write(this.FunctionID);
            }
        }
    }
}
