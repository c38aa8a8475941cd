/*
 * Response to the remove-function command: a reply with status NoError carries one 16-bit error
 * code, which is both its only read and its only written payload.
 */
using System;
using Foundation;
using System.IO;

namespace Sensor.IO
{
    public class RemoveFunctionResponse : Response
    {
        /// <summary>
        /// Value the error code keeps until a payload has been read.
        /// </summary>
        public static readonly short Success = 0;

        private short errorCode;

        public RemoveFunctionResponse(short status)
            : base(status, RemoveFunctionRequest.RemoveFunctionCommand)
        {
            errorCode = Success;
        }

        public short ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Runs only when Response.ReadThrough saw status NoError; otherwise ErrorCode stays at
            // Success.
            this.ErrorCode = reader.ReadInt16();
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            writer.Write(ErrorCode);
        }
    }
}
