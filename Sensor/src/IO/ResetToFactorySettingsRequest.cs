/*
 * Request that carries no payload: only the common header with its command code is sent, and
 * reading consumes nothing beyond that header.
 */
using System;

namespace Sensor.IO
{
    public class ResetToFactorySettingsRequest : Request
    {
        /// <summary>
        /// Command code under which RequestFactory registers this request's builder.
        /// </summary>
        public static readonly short ResetToFactorySettingsCommand = 0xE7;

        public ResetToFactorySettingsRequest(DomainID domain)
            : base(domain, ResetToFactorySettingsRequest.ResetToFactorySettingsCommand)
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
