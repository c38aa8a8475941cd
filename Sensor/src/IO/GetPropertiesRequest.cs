/*
 * Request for command 2 that lists the property keys to fetch. Its payload is a 16-bit key count
 * followed by each key as a 16-bit value, in list order. ForProperties builds a request in one
 * call, and GetPropertiesResponse.Matches later compares these keys with the keys in the reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sensor.Core;
using Sensor.Properties;

namespace Sensor.IO
{
    public class GetPropertiesRequest : Request
    {
        public static readonly short GetPropertiesCommand = 2;

        private System.Collections.Generic.IList<short> keys;

        public static GetPropertiesRequest ForProperties(DomainID domain, params short[] propertyKeys) {
            var request = new GetPropertiesRequest(domain);
            // Keys are added in argument order, and duplicates are kept.
            Array.ForEach(propertyKeys, request.Keys.Add);
            return request;
        }

        public GetPropertiesRequest(DomainID domain)
            : base(domain, GetPropertiesCommand) {
            this.keys = new System.Collections.Generic.List<short>();
        }

        public System.Collections.Generic.IList<short> Keys => this.keys;

        protected override void WriteData(BinaryWriter writer) {
            // The count is written as 16 bits to match the ReadInt16 in ReadData.
            writer.Write((short) this.keys.Count);
            foreach (var key in this.keys) {
                writer.Write(key);
            }
        }

        protected override void ReadData(BinaryReader reader) {
            // The list is cleared first, so reading replaces the keys instead of appending to
            // them.
            this.keys.Clear();
            var count = reader.ReadInt16();
            // A negative count stops the read with an InvalidDataException.
            if (count < 0) {
                throw new InvalidDataException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resources.ErrorPropertyCountCanNotBeNegative,
                        count));
            }

            // The loop reads exactly count keys; a count of 3 reads three shorts.
            while (count-- > 0) {
                var key = reader.ReadInt16();
                this.keys.Add(key);
            }
        }
    }
}
