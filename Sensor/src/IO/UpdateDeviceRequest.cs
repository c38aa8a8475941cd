/*
 * Request that sends an update image: after the header, the payload is the byte count as a 64-bit
 * length followed by the raw bytes.
 */
using System;
using System.IO;
using Foundation.IO;
using Foundation.IO.Ports;
using Sensor.IO.Properties;
using Sensor.Features.Settings;

namespace Sensor.IO
{
    public class UpdateDeviceRequest : Request
    {
        public static readonly short UpdateDeviceCommand = 230;

        /// <summary>
        /// Must be set before writing, because WriteData takes its length from it.
        /// </summary>
        private byte[] updateFile;

        public byte[] UpdateFile
        {
            get { return updateFile; }
            set { updateFile = value; }
        }

        public UpdateDeviceRequest(DomainID domain) : base(domain, UpdateDeviceCommand)
        {
        }


        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            
            throw new NotImplementedException("Jonas says, he never update the UI!");
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // GetLongLength(0) writes an Int64: for a 1,000-byte file, 8 bytes of length come
            // first, then the 1,000 bytes.
            writer.Write(updateFile.GetLongLength(0));
            writer.Write(updateFile);
        }

    }
}
