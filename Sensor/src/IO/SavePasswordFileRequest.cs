/*
 * Request that carries no payload: only the common header with its command code is sent, and
 * reading consumes nothing beyond that header.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class SavePasswordFileRequest : Request
    {
        /// <summary>
        /// Command code under which RequestFactory registers this request's builder.
        /// </summary>
        public static readonly short SavePasswordFileCommand = 0xE5;

        public SavePasswordFileRequest(DomainID domain)
            : base(domain, SavePasswordFileCommand)
        {
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }


        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
        }
    }
}
